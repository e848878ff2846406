/*
 * Shows the inventory's itemselectforChange with its name and effect text, picking Vietnamese or
 * default strings by system language, then shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the inventory's chosen weapon and its effect (1 to 6, 0 none).
/// </summary>
public class AddEffectItemPanel : MonoBehaviour
{
    public Text nameText;
    public Text effectText;

    public void Display()
    {
        Item item = MenuController.mc.InventoryPanel.itemselectforChange;
        nameText.text = item.name;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            // Effect n reads entry n-1, so effect 1 shows EFFECTNAMEVN[0]; an effect of zero or
            // less falls back to SPECIALABIVN[0].
            effectText.text = item.effect > 0 ? DataString.EFFECTNAMEVN[item.effect - 1] : DataString.SPECIALABIVN[0];
        }
        else
        {
            effectText.text = item.effect > 0 ? DataString.EFFECTNAME[item.effect - 1] : DataString.SPECIALABI[0];
        }
        gameObject.SetActive(true);
    }
}
