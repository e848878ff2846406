using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One raid shop slot, the entry index of list indexlist in WaveController.allitemInShopRaid. Its
/// coinprice is paid in raid points.
/// </summary>
public class ItemBouderInRaidShop : MonoBehaviour
{
    public Text damageText;
    public Text hpText;
    public Text crithitText;
    public Text critrateText;
    public Image displayImg;
    public int index;
    public int indexlist;
    private Item item;
    public Text priceText;
    public Text nameText;

    void Start()
    {
        ItemInShop iis = WaveController.allitemInShopRaid[indexlist].alliteminShops[index];
        damageText.gameObject.SetActive(iis.type <= 4);
        hpText.gameObject.SetActive(iis.type == 5);
        if (iis.type <= 4)
        {
            damageText.text = iis.damages[0] + "-" + iis.damages[1];
        }
        else if (iis.type == 5)
        {
            hpText.text = iis.hps[0] + "-" + iis.hps[1];
        }
        crithitText.text = RangeText(iis.crithits);
        critrateText.text = RangeText(iis.critrates);
        priceText.text = string.Empty + iis.coinprice;
        displayImg.sprite = WaveController.wc.itemSprites[iis.type].itemSprite[iis.indexSprite];
    }

    string RangeText(List<int> range)
    {
        if (range.Count > 0)
        {
            return range[0] + "-" + range[1] + "(%)";
        }
        return "0%";
    }

    /// <summary>
    /// A new level 1 item with stats rolled in the lower half of each range, as the coin shop makes
    /// them.
    /// </summary>
    void Createitem()
    {
        ItemInShop iis = WaveController.allitemInShopRaid[indexlist].alliteminShops[index];
        item = new Item();
        item.type = iis.type;
        item.level = 1;
        item.rare = iis.rare;
        item.indexSprite = iis.indexSprite;
        item.pricesell = Random.Range(50, 100);
        item.name = nameText.text;
        for (int i = 0; i < WaveController.wc.priceUpgradeWeaponArmor.Count; i++)
        {
            item.priceUpgrade[i] = WaveController.wc.priceUpgradeWeaponArmor[i];
        }
        if (item.type <= 4)
        {
            item.damage = Random.Range(iis.damages[0], (iis.damages[0] + iis.damages[1]) / 2);
            item.speed = iis.speed;
            item.combo = 3;
            if (item.rare == 3)
            {
                item.effect = Random.Range(1, 7);
            }
        }
        else if (item.type == 5)
        {
            item.HP = Random.Range(iis.hps[0], (iis.hps[0] + iis.hps[1]) / 2);
        }
        else if (item.type == 6)
        {
            item.speed = iis.speed;
        }
        if (iis.crithits.Count > 0)
        {
            item.crithit = Random.Range(iis.crithits[0], (iis.crithits[0] + iis.crithits[1]) / 2);
        }
        if (iis.critrates.Count > 0)
        {
            item.critrate = Random.Range(iis.critrates[0], (iis.critrates[0] + iis.critrates[1]) / 2);
        }
        MenuController.mc.damagenewItemText.gameObject.SetActive(item.type <= 4);
        MenuController.mc.hpnewItemText.gameObject.SetActive(item.type == 5);
        MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
        MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        WaveController.items.Add(item);
        MenuController.mc.DisplayResources();
        MenuController.mc.DisplayInfoNewItem(string.Empty + item.name, string.Empty + item.damage, string.Empty + item.HP, string.Empty + item.crithit, string.Empty + item.critrate, displayImg.sprite);
        MenuController.mc.DoDailyQuest(1, 1);
        if (item.rare == 3)
        {
            MenuController.mc.DoDailyQuest(4, 1);
            MenuController.mc.DoArchivment(5, 1);
        }
        else if (item.rare == 2)
        {
            MenuController.mc.DoDailyQuest(5, 1);
            MenuController.mc.DoArchivment(10, 1);
        }
        else if (item.rare == 1)
        {
            MenuController.mc.DoArchivment(15, 1);
        }
    }

    /// <summary>
    /// Stores this slot as the raid shop's choice; the confirm dialog then calls BuyItem on it.
    /// </summary>
    public void BtnShowConfirm()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.shop = 1;
        MenuController.mc.ShopRaidPanel.ibis = this;
        MenuController.mc.confirmbuyNewitem.SetActive(true);
    }

    public void BuyItem()
    {
        if (!MenuController.mc.warningCanvas.activeSelf)
        {
            if (DataString.raidpoint >= WaveController.allitemInShopRaid[indexlist].alliteminShops[index].coinprice)
            {
                if (WaveController.items.Count < DataString.numberslotUnblock)
                {
                    DataString.raidpoint -= WaveController.allitemInShopRaid[indexlist].alliteminShops[index].coinprice;
                    Createitem();
                }
                else
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.WARNINGSLOTVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.WARNINGSLOT);
                    }
                }
            }
            else
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.NOTENOUGHVN);
                }
                else
                {
                    MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.NOTENOUGH);
                }
            }
        }
    }
}
