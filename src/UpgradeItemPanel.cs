using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the inventory's chosen item and the level it would upgrade to.
/// </summary>
public class UpgradeItemPanel : MonoBehaviour
{
    public Text nameText;
    public Text levelText;

    public void Display()
    {
        Item item = MenuController.mc.InventoryPanel.itemselectforChange;
        nameText.text = item.name;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            levelText.text = DataString.NEXTLEVELVN + " " + (item.level + 1);
        }
        else
        {
            levelText.text = DataString.NEXTLEVEL + " " + (item.level + 1);
        }
        gameObject.SetActive(true);
    }
}
