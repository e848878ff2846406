/*
 * Shows one active skill's level and lock state. Selecting it makes this entry the skill panel's
 * current one, then that panel redraws its info.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One active skill of the current character, WaveController.activeSkills[index].
/// </summary>
public class ActiveSkillBouder : MonoBehaviour
{
    public int index;
    public Image displayImg;
    public Text levelText;
    public GameObject lockObj;

    public void Display()
    {
        levelText.text = "Lv." + WaveController.activeSkills[index].level;
        // The skill is locked only when levelunlock is strictly above the character's level, so
        // unlock 5 at level 5 shows as unlocked.
        lockObj.SetActive(WaveController.activeSkills[index].levelunlock > WaveController.charinfos[DataString.currentChar].level);
    }

    public void BtnSelect()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.asbcurrent = this;
        MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.DisplayInfo();
    }
}
