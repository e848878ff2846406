using UnityEngine;

/// <summary>
/// The player. Its object is on the "Character" layer, which the enemies' sight lines look for.
/// The stats come from the current hero and its equipment, as the inventory shows them.
/// </summary>
public class CharControl : MonoBehaviour {
    public static CharControl _char;
    // The damage of the last hit, worked out by the enemy that took it.
    public float dameChar;
    public float currentHealth;
    public float critRate;
    public float critHit;
    // Factors on the player's damage. 1 leaves the damage as it is.
    public float dameinvisible = 1;
    public float damebuff_Char = 1;
    public float creaseDameItemSp = 1;
    // 1, 2 or 3: which hero is played, for the hit sounds.
    public int typeChar;

    void Awake()
    {
        _char = this;
    }

    void Start()
    {
        CharInfo info = WaveController.charinfos[DataString.currentChar];
        // Same sums as InventoryController.DisplayDetail: half of slot 1's HP, and crit shares of
        // 50% from the weapon and 20% each from slots 1 and 2.
        currentHealth = info.hp + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].HP / 2;
        critHit = info.crithit + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].crithit * 50 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].crithit * 20 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].crithit * 20 / 100;
        critRate = info.critrate + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].critrate * 50 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].critrate * 20 / 100 + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].critrate * 20 / 100;
        typeChar = DataString.currentChar + 1;
    }
}
