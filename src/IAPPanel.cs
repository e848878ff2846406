/*
 * Runs a tabbed shop panel. ChangeTab shows one tab, gives its button the highlighted sprite and
 * the others the normal one from the English or Vietnamese lists, and records the tab in type.
 * BtnConfirm(0) then acts on that type using the price and amount in bouderIap: tab 0 swaps
 * diamonds for coins at once, tabs 2 and 3 check diamonds and a free inventory slot before opening
 * CheckMaterialAndGemPanel, and any other tab does nothing. Any other argument just closes the
 * confirm panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class IAPPanel : MonoBehaviour {
  
    public List<Sprite> highlightBtn;
    public List<Sprite> normalBtn;
    public List<Sprite> highlightVN;
    public List<Sprite> normalVN;
    /// <summary>
    /// TabIAP, btnTab and the four sprite lists are read by the same index, so btnTab and each
    /// sprite list need at least as many entries as TabIAP.
    /// </summary>
    public List<GameObject> TabIAP;
    public List<Image> btnTab;

    public GameObject confirmPanel;
    public BouderIAP bouderIap;
    /// <summary>
    /// Tab index set by ChangeTab and read by BtnConfirm, so it keeps the last tab opened.
    /// </summary>
    public int type;
    public GameObject WarningInventoryPanel;
    public Item itemtemp;
    Item itemnew;
    public int numberadd;
    public int numberaddtemp;
    public GameObject BtnBuy1, BtnBuy2;
    public void ChangeTab(int i)
    {
        // An index at or past TabIAP.Count throws here, before anything changes.
        TabIAP[i].SetActive(true);
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        type = i;
        if(Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            btnTab[i].sprite = highlightVN[i];
        }
        else
        {
            btnTab[i].sprite = highlightBtn[i];
        }
        for (int a = 0; a < TabIAP.Count; a++)
        {
            if (a != i)
            {
                TabIAP[a].SetActive(false);
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    btnTab[a].sprite = normalVN[a];
                }
                else
                {
                    btnTab[a].sprite = normalBtn[a];
                }
            }
        }
        MenuController.mc.BtnExitInventory();
        gameObject.SetActive(true);
    }

    public void BtnShowInventory()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // Swaps to the inventory. The tabs keep their active state, and ChangeTab resets them when
        // the shop is reopened.
        MenuController.mc.InventoryPanel.gameObject.SetActive(true);
        WarningInventoryPanel.SetActive(false);
        gameObject.SetActive(false);
        confirmPanel.SetActive(false);
    }
 
    public void BtnExit()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // Every tab is turned off so that no tab stays active when the panel is reopened;
        // confirmPanel is left as it is.
        for (int a = 0; a < TabIAP.Count; a++)
        {
            TabIAP[a].SetActive(false);
        }
        gameObject.SetActive(false);
    }
    public void BtnConfirm(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            // While a warning is on screen, the confirm press is ignored and the confirm panel
            // stays open.
            if (!MenuController.mc.warningCanvas.gameObject.activeSelf)
            {
                switch (type)
                {
                    case 0:
                        // Example: with 50 diamonds and a price of 50 the check passes, diamond
                        // drops to 0 and coin grows by numberrecive. With 49 diamonds it shows
                        // NOTENOUGH and nothing changes.
                        if (DataString.diamond >= bouderIap.price)
                        {
                            DataString.coin += bouderIap.numberrecive;
                            DataString.diamond -= bouderIap.price;
                            MenuController.mc.DisplayResources();
                            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                            }
                            else
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                            }
                            confirmPanel.SetActive(false);
                        }
                        else
                        {
                            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                            {
                                // This failure text is placed at the confirm panel, while the
                                // other messages use this panel's position.
                                MenuController.mc.DisplayWarningText(confirmPanel.transform.position, DataString.NOTENOUGHVN);
                            }
                            else
                            {
                                MenuController.mc.DisplayWarningText(confirmPanel.transform.position, DataString.NOTENOUGH);
                            }
                        }
                        break;
                    case 2:
                        // No diamonds are spent here. This branch only checks the price and a free
                        // slot, then hands over to CheckMaterialAndGemPanel with itemtempcalculate
                        // cleared.
                        if (DataString.diamond >= bouderIap.price)
                        {
                            // A slot is free while the item count is below numberslotUnblock; with
                            // 20 items and 20 unlocked slots, the inventory-full message shows.
                            if (WaveController.items.Count < DataString.numberslotUnblock)
                            {
                                MenuController.itemtempcalculate = null;
                                confirmPanel.SetActive(false);

                                MenuController.mc.CheckMaterialAndGemPanel.SetActive(true);
                            }
                            else
                            {
                                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                                {
                                    MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOTVN);
                                }
                                else
                                {
                                    MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOT);
                                }
                            }
                        }
                        else
                        {
                            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGHVN);
                            }
                            else
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                            }
                        }
                        break;
                    case 3:
                        // Same checks and hand-off as tab 2.
                        if (DataString.diamond >= bouderIap.price)
                        {
                            if (WaveController.items.Count < DataString.numberslotUnblock)
                            {
                                MenuController.itemtempcalculate = null;
                                confirmPanel.SetActive(false);

                                MenuController.mc.CheckMaterialAndGemPanel.SetActive(true);
                            }
                            else
                            {
                                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                                {
                                    MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOTVN);
                                }
                                else
                                {
                                    MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOT);
                                }
                            }
                        }
                        else
                        {
                            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGHVN);
                            }
                            else
                            {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                            }
                        }
                        break;
                }
            }
        }
        else{confirmPanel.SetActive(false);}
    }
}
