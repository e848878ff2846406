using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack of the IAP panel: price in diamonds for numberrecive coins (tab 0) or numberrecive
/// items of typeitem and indexSprite (tabs 2 and 3).
/// </summary>
public class BouderIAP : MonoBehaviour
{
    public int price;
    public int numberrecive;
    public int typeitem;
    public int indexSprite;
    public Text priceText;
    public Text numberText;

    void Start()
    {
        priceText.text = string.Empty + price;
        numberText.text = string.Empty + numberrecive;
    }

    /// <summary>
    /// Makes this pack the one IAPPanel.BtnConfirm and MenuController.CheckMaterialAndGem use, then
    /// asks for confirmation.
    /// </summary>
    public void BtnSelect()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.iapPanel.bouderIap = this;
        MenuController.typetemp = typeitem;
        MenuController.indexspritetemp = indexSprite;
        MenuController.numberaddtemp = numberrecive;
        MenuController.mc.iapPanel.confirmPanel.SetActive(true);
    }
}
