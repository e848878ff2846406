/*
 * Shows one shop catalogue entry, WaveController.allitemInShop[indexlist].alliteminShops[index],
 * and sells it. Start fills the stat texts for the entry's type, picks a sprite index from its
 * rarity and the text in nameText, and writes that index back into the shared catalogue entry. It
 * then shows the prices and locks the entry while its levelunlock exceeds DataString.missionpass.
 * BtnShowConfirm records the payment choice and this component on MenuController and opens the
 * confirm panel. BuyItem checks the lock, the balance and the free slots, deducts currency and
 * calls Createitem, which rolls random stats, adds the item to WaveController.items and reports it
 * to MenuController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBouderInShop : MonoBehaviour
{
    /// <summary>
    /// Stat labels; Start activates only the ones that fit the entry's type, and the others keep
    /// whatever state they had.
    /// </summary>
    public Text damageText;
    public Text hpText;
    public Text crithitText;
    public Text critrateText;
    /// <summary>
    /// Activated and deactivated by the visibility callbacks at the end of the class.
    /// </summary>
    public GameObject Table;
    /// <summary>
    /// Set from the sprite tables in Start, and Createitem passes it to the new-item info display.
    /// </summary>
    public Image displayImg;
    //the index from list
    public int index;
    /// <summary>
    /// Chooses which catalogue list to read; it must be set together with index before Start runs,
    /// or every lookup here indexes the wrong entry or throws.
    /// </summary>
    public int indexlist;
    /// <summary>
    /// Holds the item built by the most recent Createitem call; each purchase replaces it with a
    /// new instance.
    /// </summary>
    private Item item;
    //information display to the item
    public Text infoText;
    public Text coinText;
    public Text levelunlockText;
    public Text diamondText;
    public Text nameText;
    /// <summary>
    /// Its active state is the lock flag: Start sets it from the mission check, and BuyItem reads
    /// it back for coin purchases.
    /// </summary>
    public GameObject lockObj;
    /// <summary>
    /// Shown only while the entry is locked, because diamond purchases skip the lock check in
    /// BuyItem.
    /// </summary>
    public GameObject btnbuybydiamond;
    /// <summary>
    /// Scratch strings for the crit ranges built in Start.
    /// </summary>
    private string crithittemp;
    private string critratetemp;
    /// <summary>
    /// Runs once when the component starts, so indexlist, index and nameText must already be set; a
    /// later change to them does not refresh the display.
    /// </summary>
    void Start()
    {
        // The unlock label uses the Vietnamese wording only when the device language is
        // Vietnamese, and English otherwise.
        if(Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            levelunlockText.text = "QUA NHIỆM VỤ "+ WaveController.allitemInShop[indexlist].alliteminShops[index].levelunlock;
        }
        else
        {
            levelunlockText.text = "PASS MISSION " + WaveController.allitemInShop[indexlist].alliteminShops[index].levelunlock;
        }
        // Types up to 4 show a damage range. For example, damages {10, 20} shows "10-20", and
        // crithits {5, 15} shows "5-15(%)".
        if(WaveController.allitemInShop[indexlist].alliteminShops[index].type<=4)
        {
            crithittemp = critratetemp = string.Empty;
            // An empty crit list shows "0%". A non-empty list must hold at least two values,
            // because both [0] and [1] are read.
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count > 0)
            {
                crithittemp = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1] +"(%)";
            }
            else
            {
                crithittemp = "0%";
            }
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count > 0)
            {
                critratetemp = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1] +"(%)";
            }
            else
            {
                critratetemp = "0%";
            }
            // damages has no count check, so these types need at least two damage values.
            damageText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].damages[1];
            crithitText.text = crithittemp;
            critrateText.text = critratetemp;
            damageText.gameObject.SetActive(true);
            hpText.gameObject.SetActive(false);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        }
        else if(WaveController.allitemInShop[indexlist].alliteminShops[index].type == 5)
        {
            // Type 5 shows an HP range and reads crithits and critrates without count checks, so
            // all three lists must hold two values each for this type.
            hpText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].hps[1];
            crithitText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1] + "(%)";
            critrateText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1] + "(%)";
            damageText.gameObject.SetActive(false);
            hpText.gameObject.SetActive(true);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        }
        else if(WaveController.allitemInShop[indexlist].alliteminShops[index].type == 6)
        {
            // Type 6 shows only the crit ranges, with the same empty-list fallback as the first
            // branch. Types above 6 match no branch and leave every stat text unchanged.
            crithittemp = critratetemp = string.Empty;
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count > 0)
            {
                crithittemp = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1] + "(%)";
            }
            else
            {
                crithittemp = "0%";
            }
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count > 0)
            {
                critratetemp = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1] + "(%)"; ;
            }
            else
            {
                critratetemp = "0%";
            }
            crithitText.text = crithittemp;
            critrateText.text = critratetemp;
            damageText.gameObject.SetActive(false);
            hpText.gameObject.SetActive(false);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        }
        // The sprite index is group*3 + (rare-1), with the groups in the order tested below. For
        // example, rare 2 with a name containing DataString.FIRE gives 1*3 + 1 = 4. The first name
        // match wins. If no name matches, or rare is outside 1 to 3, indexSprite keeps its
        // previous value.
        switch (WaveController.allitemInShop[indexlist].alliteminShops[index].rare)
        {
            case 1:
                // The match depends on the text already in nameText, because nameText.text is
                // searched for the DataString names.
                if (nameText.text.Contains(DataString.FRONZE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 0;
                }
                else if (nameText.text.Contains(DataString.FIRE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 3;
                }
                else if (nameText.text.Contains(DataString.FALLEN))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 6;
                }
                else if (nameText.text.Contains(DataString.DARKNESS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 9;
                }
                else if (nameText.text.Contains(DataString.UNDEAD))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 12;
                }
                else if (nameText.text.Contains(DataString.RAGNAROK))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 15;
                }
                else if (nameText.text.Contains(DataString.INTERNAL))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 18;
                }
                else if (nameText.text.Contains(DataString.CHAOS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 21;
                }
                break;
            case 2:
                if (nameText.text.Contains(DataString.FRONZE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 1;
                }
                else if (nameText.text.Contains(DataString.FIRE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 4;
                }
                else if (nameText.text.Contains(DataString.FALLEN))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 7;
                }
                else if (nameText.text.Contains(DataString.DARKNESS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 10;
                }
                else if (nameText.text.Contains(DataString.UNDEAD))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 13;
                }
                else if (nameText.text.Contains(DataString.RAGNAROK))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 16;
                }
                else if (nameText.text.Contains(DataString.INTERNAL))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 19;
                }
                else if (nameText.text.Contains(DataString.CHAOS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 22;
                }
                break;

            case 3:
                if (nameText.text.Contains(DataString.FRONZE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 2;
                }
                else if (nameText.text.Contains(DataString.FIRE))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 5;
                }
                else if (nameText.text.Contains(DataString.FALLEN))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 8;
                }
                else if (nameText.text.Contains(DataString.DARKNESS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 11;
                }
                else if (nameText.text.Contains(DataString.UNDEAD))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 14;
                }
                else if (nameText.text.Contains(DataString.RAGNAROK))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 17;
                }
                else if (nameText.text.Contains(DataString.INTERNAL))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 20;
                }
                else if (nameText.text.Contains(DataString.CHAOS))
                {
                    WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 23;
                }
                break;
        }
        // Prices are turned into strings by concatenating them onto an empty string.
        coinText.text = string.Empty + WaveController.allitemInShop[indexlist].alliteminShops[index].coinprice;
        diamondText.text = string.Empty + WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice;
        // The entry is unlocked once the passed-mission count reaches levelunlock. For example,
        // levelunlock 5 is unlocked at missionpass 5 but locked at 4.
        if (WaveController.allitemInShop[indexlist].alliteminShops[index].levelunlock <= DataString.missionpass)
        {
            lockObj.SetActive(false);
            btnbuybydiamond.SetActive(false);
        }
        else
        {
            lockObj.SetActive(true);
            btnbuybydiamond.SetActive(true);
        }
        // The first index of itemSprites is the item type and the second is the indexSprite chosen
        // above, so both tables must be large enough for every catalogue entry.
        displayImg.sprite = WaveController.wc.itemSprites[WaveController.allitemInShop[indexlist].alliteminShops[index].type].itemSprite[WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite];
    }

    /// <summary>
    /// Builds the purchased item from the catalogue entry. It relies on Start having already set
    /// indexSprite and displayImg, and it is called only from BuyItem after the currency has been
    /// deducted.
    /// </summary>
    void Createitem()
    {
        item = new Item();
        item.type = WaveController.allitemInShop[indexlist].alliteminShops[index].type;
        item.level = 1;
        item.rare = WaveController.allitemInShop[indexlist].alliteminShops[index].rare;
        item.indexSprite = WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite;
        // A literal integer range, so the sell price is 50 to 99.
        item.pricesell = Random.Range(50, 100);
        // The item's name is copied from the displayed label, not from the catalogue.
        item.name = nameText.text;
        // Copies every shared upgrade price in order, so item.priceUpgrade must hold at least as
        // many elements as priceUpgradeWeaponArmor.
        for (int i = 0; i < WaveController.wc.priceUpgradeWeaponArmor.Count; i++)
        {
            item.priceUpgrade[i] = WaveController.wc.priceUpgradeWeaponArmor[i];
        }
        if (item.type <= 4)
        {
            // Stats are rolled only from the lower half of the catalogue range. The upper bound is
            // the midpoint: for example, damages {10, 20} rolls between 10 and (10+20)/2 = 15.
            item.damage = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].damages[1])/2);
            // Only types up to 4 get combo 3 and a speed from the catalogue. Type 6 copies speed
            // as well, and type 5 leaves it at the Item default.
            item.speed = WaveController.allitemInShop[indexlist].alliteminShops[index].speed;
            item.combo = 3;
            // An empty crit list leaves the Item default in place, unlike the "0%" text Start
            // shows for the same case.
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count > 0)
            {
                item.crithit = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
            }
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count > 0)
            {
                item.critrate = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
            }
            // Only rarity 3 gets an effect. With integer bounds this yields 1 to 6.
            if (item.rare==3)
            {
                item.effect = Random.Range(1, 7);
            }
            // Sets MenuController's new-item stat labels to match the visibility Start used for
            // the same type.
            MenuController.mc.damagenewItemText.gameObject.SetActive(true);
            MenuController.mc.hpnewItemText.gameObject.SetActive(false);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        }
        else if (item.type == 5)
        {
            // The HP roll reads hps[0] and hps[1] and uses the same lower-half range as damage.
            item.HP = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].hps[1])/2);
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count > 0)
            {
                item.crithit = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
            }
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count > 0)
            {
                item.critrate = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
            }
            MenuController.mc.damagenewItemText.gameObject.SetActive(false);
            MenuController.mc.hpnewItemText.gameObject.SetActive(true);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        }
        else if (item.type == 6)
        {
            item.speed = WaveController.allitemInShop[indexlist].alliteminShops[index].speed;
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count > 0)
            {
                item.crithit = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
            }
            if (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count > 0)
            {
                item.critrate = Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0], (WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0] + WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
            }
            MenuController.mc.damagenewItemText.gameObject.SetActive(false);
            MenuController.mc.hpnewItemText.gameObject.SetActive(false);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        }
        // The item is added to the inventory before the resource display refreshes, so the
        // refreshed view reflects the purchase. Types above 6 are still added, with only the
        // common fields set.
        WaveController.items.Add(item);
        MenuController.mc.DisplayResources();
        // Every stat is sent as a string even when it was never set for this type, so the hidden
        // labels receive the Item defaults.
        MenuController.mc.DisplayInfoNewItem(string.Empty + item.name, string.Empty + item.damage, string.Empty + item.HP, string.Empty + item.crithit, string.Empty + item.critrate, displayImg.sprite);
        // Every purchase reports quest 1; the rarity then decides which further quest and
        // achievement ids receive a count of 1.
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
    /// Stores the payment choice i (BuyItem treats 0 as coins and any other value as diamonds),
    /// sets MenuController.shop to 0, and registers this component as ShopPanel.ibis before showing
    /// the confirm panel.
    /// </summary>
    public void BtnShowConfirm(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.buybycoinordiamond = i;
        MenuController.shop = 0;
        MenuController.mc.ShopPanel.ibis = this;
        MenuController.mc.confirmbuyNewitem.SetActive(true);
    }
    /// <summary>
    /// Nothing happens while the warning canvas is active, so a warning must be dismissed before
    /// another purchase attempt has any effect.
    /// </summary>
    public void BuyItem(int i)
    {
        if (!MenuController.mc.warningCanvas.activeSelf)
        {
            // The coin path checks, in order, the lock, the coin balance and the free slots. Only
            // the first failing check shows its warning, and currency is spent only when all three
            // pass.
            if (i == 0)
            {
                if (lockObj.activeSelf == false)
                {
                    //coin is enough
                    if (DataString.coin >= WaveController.allitemInShop[indexlist].alliteminShops[index].coinprice)
                    {
                        //inventory have free position
                        if (WaveController.items.Count < DataString.numberslotUnblock)
                        {
                            //remove coin from character
                            DataString.coin -= WaveController.allitemInShop[indexlist].alliteminShops[index].coinprice;
                            //do daily quest
                            MenuController.mc.DoDailyQuest(2, WaveController.allitemInShop[indexlist].alliteminShops[index].coinprice);
                            //create new item
                            Createitem();
                        }
                        else
                        {
                            // Each warning is shown at the confirm panel's position, in Vietnamese
                            // or English depending on the device language.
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
                        if(Application.systemLanguage == SystemLanguage.Vietnamese)
                        {
                            MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.NOTENOUGHVN);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.NOTENOUGH);
                        }
                        
                    }
                }
                else
                {
                    if(Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.UNLOCKWARNINGVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, DataString.UNLOCKWARNING);
                    }
                    
                }
            }
            else
            {
                //diamond is enough
                if (DataString.diamond >= WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice)
                {
                    //inventory have free position
                    if (WaveController.items.Count < DataString.numberslotUnblock)
                    {
                        //remove diamond from character
                        DataString.diamond -= WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice;
                        //create new item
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
    /// <summary>
    /// Unity calls this when a renderer on this object becomes visible to any camera, so Table is
    /// active only while the entry can be seen.
    /// </summary>
    public void OnBecameVisible()
    {
        Table.SetActive(true);
    }
    /// <summary>
    /// Unity calls this once the renderer is no longer visible to any camera, and Table is hidden
    /// again.
    /// </summary>
    public void OnBecameInvisible()
    {
        Table.SetActive(false);
    }
}
