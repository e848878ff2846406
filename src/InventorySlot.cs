using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One inventory slot; it shows WaveController.items[index] when haveitem is 1.
/// </summary>
public class InventorySlot : MonoBehaviour
{
    public int index;
    public int haveitem;
    public GameObject lockObj;
    public Image itemImg;
    public Text numberText;

    /// <summary>
    /// A locked slot asks to unlock more slots; an open one becomes the current slot.
    /// </summary>
    public void BtnSelect()
    {
        InventoryController ic = MenuController.mc.InventoryPanel;
        if (!ic.addeffectItemPanel.gameObject.activeSelf && !ic.upgradeItemPanel.gameObject.activeSelf)
        {
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
            if (lockObj.activeSelf)
            {
                ic.unlockconfirmPanel.SetActive(true);
            }
            else
            {
                ic.currentSlot = index;
                ic.selectObj.transform.position = transform.position;
                ic.selectObj.transform.parent = transform;
                ic.selectObj.SetActive(true);
                ic.selectObjItemSelected.SetActive(false);
                if (haveitem == 1)
                {
                    ic.itemselectforChange = WaveController.items[index];
                }
                else
                {
                    ic.itemselectforChange = null;
                }
            }
        }
    }
}
