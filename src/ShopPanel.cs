/*
 * Drives the shop screen: Display switches between shop tabs, a character view with stats, skills
 * and unlock buttons, and a row of weapon sub-tabs. InitAll builds one item cell per entry in the
 * three WaveController.allitemInShop lists and places each cell in a GridShop container. The
 * fields currentChar and minindex link the character methods. DisplayInfoChar derives minindex
 * from currentChar, and ClickSkill reads minindex, so a skill click is only correct after the
 * character view has been drawn for that character. Each label and button sprite has a Vietnamese
 * variant, picked when Application.systemLanguage is Vietnamese and otherwise falling back to
 * English.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopPanel : MonoBehaviour
{
    /// <summary>
    /// Weapon sub-tab buttons, indexed by sub-tab number minus one, because weapon sub-tabs are
    /// numbered 1 to 5.
    /// </summary>
    public List<Image> TabWeapon;
    public List<Sprite> weaponhighlightBtn,
        weaponnormalBtn;
    public List<Sprite> highlightBtn, normalBtn;

    /// <summary>
    /// Vietnamese tab sprites, indexed by tab in the same way as highlightBtn and normalBtn.
    /// </summary>
    public List<Sprite> hightlightVN, normalVN;

    public GameObject selectcharObj;
    public List<GameObject> levelbouders;
    /// <summary>
    /// Offset of the current character's block in WaveController.activeSkills; each character owns
    /// five consecutive entries.
    /// </summary>
    int minindex;
    /// <summary>
    /// Character being viewed in the panel, which can differ from DataString.currentChar, the one
    /// actually selected for play.
    /// </summary>
    int currentChar;
    int currentskill;
    public List<GameObject> chars;
    public List<Image> skillImgs;
    public List<Text> lvTextskills;
    public List<GameObject> lockskills;
    public Image specialabiImg;
    public Text infoText;
    public Text damageText, hpText, crithitText,
        critrateText;
    public Text coinunlockText, diamondunlockText, lockCharText,
        nameCharText;
    public Image btnSelect;
    public GameObject btnUnlockDiamond, btnUnlockCoin;
    public GameObject lockcharBouder;

    public List<GameObject> TabShop;
    /// <summary>
    /// Containers for item cells: entries 1 to 5 hold weapons by kind, 6 holds armor and 7 holds
    /// jewelry.
    /// </summary>
    public List<RectTransform> GridShop;
    /// <summary>
    /// Scroll views: entry 0 scrolls the character list, 1 to 5 are the weapon sub-tabs and 6 to 8
    /// are reset when any other tab opens.
    /// </summary>
    public List<ScrollRect> srs;
    public List<Image> btnTab;
    public List<GameObject> charbouders;

    public ItemBouderInShop ibis;
    /// <summary>
    /// Holds only the most recently instantiated cell while the Init methods fill it in.
    /// </summary>
    ItemBouderInShop _ibis;
    int currenttabweapon;
    /// <summary>
    /// Shows tab i and hides every other tab, so highlightBtn, normalBtn and the VN lists need at
    /// least TabShop.Count entries. For example, Display(2) activates TabShop[2], highlights
    /// btnTab[2], resets the other buttons and scrolls views 6, 7 and 8 back to the start.
    /// </summary>
    public void Display(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        TabShop[i].SetActive(true);
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            btnTab[i].sprite = hightlightVN[i];
        }
        else
        {
            btnTab[i].sprite = highlightBtn[i];
        }


        for (int a = 0; a < TabShop.Count; a++)
        {
            if (a != i)
            {
                TabShop[a].SetActive(false);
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

        // The panel object itself is activated after the tabs are set, so opening the shop and
        // switching tabs go through the same call.
        gameObject.SetActive(true);
        if (i == 0)
        {
            // The view always opens on the character currently in play, so the button shows its
            // already-selected sprite.
            currentChar = DataString.currentChar;
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                btnSelect.sprite = WaveController.wc.selectedVN;
            }
            else
            {
                btnSelect.sprite = WaveController.wc.selectedSp;
            }




            DisplayInfoChar();
            srs[0].horizontalNormalizedPosition = 0f;
        }
        else if (i == 1)
        {
            currenttabweapon = 1;

            // Opening the weapon tab always starts on sub-tab 1, the first weapon grid.
            ChangeTabWeapon(1);
        }
        else
        {
            srs[6].horizontalNormalizedPosition = 0f;
            srs[7].horizontalNormalizedPosition = 0f;
            srs[8].horizontalNormalizedPosition = 0f;
        }
    }

    /// <summary>
    /// Expects i from 1 to 5: it shows scroll view i and highlights TabWeapon[i - 1]. For example,
    /// i = 3 shows srs[3], highlights TabWeapon[2], and hides srs 1, 2, 4 and 5 with normal
    /// sprites.
    /// </summary>
    public void ChangeTabWeapon(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        currenttabweapon = i;
        srs[i].gameObject.SetActive(true);
        TabWeapon[i - 1].sprite = weaponhighlightBtn[i - 1];
        for (int a = 1; a < 6; a++)
        {
            if (a != i)
            {
                srs[a].gameObject.SetActive(false);
                TabWeapon[a - 1].sprite = weaponnormalBtn[a - 1];
            }
        }
        srs[i].horizontalNormalizedPosition = 0f;
    }

    /// <summary>
    /// Fills the shared skill popup owned by MenuController for skill slot i of the viewed
    /// character. The skill index is minindex + i, so for character 2, slot 3 reads
    /// activeSkills[13].
    /// </summary>
    public void ClickSkill(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.nameskillInInfoPanelSkill.text = WaveController.activeSkills[minindex + i].name;
        MenuController.mc.avatarSkill.sprite = skillImgs[i].sprite;
        MenuController.mc.skillInfoText.text = WaveController.activeSkills[minindex + i].des;
        // A skill is locked while its unlock level is above the character's level; only then is
        // the unlock label and frame shown.
        if (WaveController.activeSkills[minindex + i].levelunlock > WaveController.charinfos[currentChar].level)
        {

            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MenuController.mc.levelunlockInInfoPanelSkill.text = "Cấp độ mở:"
                + WaveController.activeSkills[minindex + i].levelunlock;
            }
            else
            {
                MenuController.mc.levelunlockInInfoPanelSkill.text = "Level unlock:"
                 + WaveController.activeSkills[minindex + i].levelunlock;
            }
            MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(true);
        }
        else
        {
            MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(false);
        }
        MenuController.mc.skillinfoPanel.SetActive(true);
    }
    /// <summary>
    /// The special-ability text is picked from the DataString arrays by currentChar, and the unlock
    /// frame is always hidden because this ability has no level requirement here.
    /// </summary>
    public void ClickSpecial()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.nameskillInInfoPanelSkill.text = "Speacial Ability";
        MenuController.mc.avatarSkill.sprite = specialabiImg.sprite;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            MenuController.mc.skillInfoText.text = DataString.SPECIALABIVN[currentChar];
        }
        else
        {
            MenuController.mc.skillInfoText.text = DataString.SPECIALABI[currentChar];
        }
        MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(false);
        MenuController.mc.skillinfoPanel.SetActive(true);
    }

    public void CloseSkillInfo()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.skillinfoPanel.SetActive(false);
    }
    /// <summary>
    /// Makes one cell per weapon entry, with index as its position in the list and indexlist 0
    /// marking the weapon list. The first kind whose name fragment appears in the item name decides
    /// the grid. A name matching none of the five keeps the cell without a grid parent.
    /// </summary>
    void InitWeapon()
    {

        for (int a = 0; a < WaveController.allitemInShop[0].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 0;
            _ibis.nameText.text = WaveController.allitemInShop[0].alliteminShops[a].name;
            if (_ibis.nameText.text.Contains(DataString.FIST))
            {
                _ibis.transform.parent = GridShop[1].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.SPEAR))
            {
                _ibis.transform.parent = GridShop[2].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.SWORD))
            {
                _ibis.transform.parent = GridShop[3].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.HAMMER))
            {
                _ibis.transform.parent = GridShop[4].transform;
            }
            else if (_ibis.nameText.text.Contains(DataString.DB))
            {
                _ibis.transform.parent = GridShop[5].transform;
            }
            // Setting transform.parent keeps the world transform, so the local scale is reset to 1
            // to undo any scaling by the grid.
            _ibis.transform.localScale = new Vector2(1, 1);

            // Cells whose names match these fragments are still created and indexed but start
            // hidden.
            if (_ibis.nameText.text.Contains(DataString.HAMMER)
                || _ibis.nameText.text.Contains(DataString.DB)
                || _ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Builds cells for the armor list, with indexlist 1, all placed in GridShop[6]. Names
    /// containing CHAOS or INTERNAL start hidden.
    /// </summary>
    void InitArmor()
    {

        for (int a = 0; a < WaveController.allitemInShop[1].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 1;
            _ibis.nameText.text = WaveController.allitemInShop[1].alliteminShops[a].name;
            _ibis.transform.parent = GridShop[6].transform;
            _ibis.transform.localScale = new Vector2(1, 1);
            if (_ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds cells for the jewelry list, with indexlist 2, all placed in GridShop[7], using the
    /// same hiding rule as armor.
    /// </summary>
    void InitJewelry()
    {

        for (int a = 0; a < WaveController.allitemInShop[2].alliteminShops.Count; a++)
        {
            _ibis = Instantiate(ibis);
            _ibis.index = a;
            _ibis.indexlist = 2;
            _ibis.nameText.text = WaveController.allitemInShop[2].alliteminShops[a].name;
            _ibis.transform.parent = GridShop[7].transform;
            _ibis.transform.localScale = new Vector2(1, 1);
            if (_ibis.nameText.text.Contains(DataString.CHAOS)
                || _ibis.nameText.text.Contains(DataString.INTERNAL))
            {
                _ibis.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each call instantiates a full new set of cells without clearing the grids, so it is meant to
    /// run once per panel.
    /// </summary>
    public void InitAll()
    {
        InitJewelry();
        InitArmor();
        InitWeapon();
    }



    /// <summary>
    /// Redraws the whole character view for currentChar: description, prices, mission requirement,
    /// stats, five skill slots, character highlight and the buttons that match the character's
    /// unlock state.
    /// </summary>
    public void DisplayInfoChar()
    {
        // The switch maps characters 0 to 4 to offsets 0, 5, 10, 15 and 20. Any other value leaves
        // minindex as it was.
        switch (currentChar)
        {
            case 0:
                minindex = 0;
                break;
            case 1:
                minindex = 5;
                break;
            case 2:
                minindex = 10;
                break;
            case 3:
                minindex = 15;
                break;
            case 4:
                minindex = 20;
                break;

        }
        infoText.text = WaveController.charinfos[currentChar].des;
        coinunlockText.text = string.Empty + WaveController.charinfos[currentChar].coinprice;
        diamondunlockText.text = string.Empty + WaveController.charinfos[currentChar].diamondprice;

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            lockCharText.text = "QUA NHIỆM VỤ " + WaveController.charinfos[currentChar].levelunlock;
        }
        else
        {
            lockCharText.text = "PASS MISSION " + WaveController.charinfos[currentChar].levelunlock;
        }

        // The (int) casts show the stats as whole numbers, and the crit values get a percent sign.
        damageText.text = string.Empty + (int)WaveController.charinfos[currentChar].damage;
        hpText.text = string.Empty + (int)WaveController.charinfos[currentChar].hp;
        crithitText.text = string.Empty + (int)WaveController.charinfos[currentChar].crithit + "%";
        critrateText.text = string.Empty + (int)WaveController.charinfos[currentChar].critrate + "%";

        #region Display Skill
        // Slot a shows the character's sprite a and the skill at minindex + a. For example, with
        // character level 4, a skill whose unlock level is 5 shows its lock overlay and hides its
        // level frame.
        for (int a = 0; a < skillImgs.Count; a++)
        {
            skillImgs[a].sprite = WaveController.wc.activeSkillSps[currentChar].itemSprite[a];

            lvTextskills[a].text = "Lv." + WaveController.activeSkills[minindex + a].level;

            if (WaveController.activeSkills[minindex + a].levelunlock <= WaveController.charinfos[currentChar].level)
            {
                lockskills[a].SetActive(false);
                levelbouders[a].SetActive(true);
            }
            else
            {
                lockskills[a].SetActive(true);
                levelbouders[a].SetActive(false);
            }
        }


        #endregion
        // The viewed character's frame is enlarged to 1.2 and takes the selection marker at its
        // centre. Other frames return to scale 1 and their character models are hidden. The loop
        // indexes charbouders with the chars indices, so both lists must be the same length.
        chars[currentChar].SetActive(true);

        charbouders[currentChar ].transform.localScale = new Vector3(1.2f, 1.2f, 1);
        selectcharObj.transform.parent = charbouders[currentChar].transform;
        selectcharObj.transform.localPosition = Vector3.zero;
        for (int a = 0; a < chars.Count; a++)
        {
            if(a != currentChar)
            {
                charbouders[a].transform.localScale = new Vector3(1f, 1f, 1);
                chars[a].SetActive(false);
            }
        }

        // unlock works as a state code: 1 means owned, 0 means for sale, and -1 means not yet
        // available. Any other value leaves the buttons as they were.
        if (WaveController.charinfos[currentChar].unlock == 1)
        {
            btnSelect.gameObject.SetActive(true);
            btnUnlockCoin.SetActive(false);
            btnUnlockDiamond.SetActive(false);
            lockcharBouder.SetActive(false);
            nameCharText.text = WaveController.charinfos[currentChar].name + " Lv."
                +    WaveController.charinfos[currentChar].level;

        }
        else if (WaveController.charinfos[currentChar].unlock == 0)
        {
            btnSelect.gameObject.SetActive(false);

            // Once the required mission is passed, only the coin button is offered. Before that,
            // the coin button, the diamond button and the lock frame are all shown.
            if (WaveController.charinfos[currentChar].levelunlock <= DataString.missionpass)
            {
                btnUnlockCoin.SetActive(true);
                btnUnlockDiamond.SetActive(false);
                lockcharBouder.SetActive(false);
            }
            else
            {
                btnUnlockCoin.SetActive(true);
                btnUnlockDiamond.SetActive(true);
                lockcharBouder.SetActive(true);
            }
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                nameCharText.text = WaveController.charinfos[currentChar].name + " Chưa sở hữu";
            }
            else
            {
                nameCharText.text = WaveController.charinfos[currentChar].name + " Not Owner";
            }
        }
        else if (WaveController.charinfos[currentChar].unlock == -1)
        {
            btnUnlockCoin.SetActive(false);
            btnUnlockDiamond.SetActive(false);
            btnSelect.gameObject.SetActive(false);
            lockcharBouder.SetActive(false);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                // The description set earlier is overwritten for characters that are not yet
                // available.
                infoText.text = "Sắp có";
                nameCharText.text = WaveController.charinfos[currentChar].name + " SẮP CÓ";
            }
            else
            {
                infoText.text = "Coming soon";
                nameCharText.text = WaveController.charinfos[currentChar].name + " Comming Soon";

            }
        }

        specialabiImg.sprite = WaveController.wc.specialSps[currentChar];
    }
    /// <summary>
    /// Views character i without selecting it. The button sprite reads selected only when i is the
    /// character already in play.
    /// </summary>
    public void ClickChar(int i)
    {

        currentChar = i;
        if (currentChar == DataString.currentChar)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                btnSelect.sprite = WaveController.wc.selectedVN;
            }
            else
            {
                btnSelect.sprite = WaveController.wc.selectedSp;
            }
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                btnSelect.sprite = WaveController.wc.selectVN;
            }
            else
            {
                btnSelect.sprite = WaveController.wc.selectSp;
            }
        }
        DisplayInfoChar();
    }
    /// <summary>
    /// Makes the viewed character the one in play. This panel shows the select button only for
    /// owned characters, and the menu is then asked to refresh its own character display.
    /// </summary>
    public void SelectChar()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        DataString.currentChar = currentChar;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            btnSelect.sprite = WaveController.wc.selectedVN;
        }
        else
        {
            btnSelect.sprite = WaveController.wc.selectedSp;
        }
        MenuController.mc.DisplayInfoChar();
    }
    /// <summary>
    /// Buys the viewed character: i = 0 pays in coin, and any other i pays in diamond. The whole
    /// call is ignored while the warning canvas is showing.
    /// </summary>
    public void Unlock(int i)
    {
        if (!MenuController.mc.warningCanvas.activeSelf)
        {
            if (i == 0)
            {
                // A coin purchase needs the mission requirement. For example, with 500 coin and a
                // price of 300, 300 is spent, 200 is left, and daily quest 2 advances by 300.
                if (WaveController.charinfos[currentChar].levelunlock <= DataString.missionpass)
                {
                    if (DataString.coin >= WaveController.charinfos[currentChar].coinprice)
                    {
                        DataString.coin -= WaveController.charinfos[currentChar].coinprice;
                        MenuController.mc.DoDailyQuest(2, WaveController.charinfos[currentChar].coinprice);
                        WaveController.charinfos[currentChar].unlock = 1;
                        MenuController.mc.DisplayResources();
                        btnUnlockCoin.SetActive(false);
                        lockcharBouder.SetActive(false);
                        btnSelect.gameObject.SetActive(true);
                        if (Application.systemLanguage == SystemLanguage.Vietnamese)
                        {
                            // Buying does not select the character, so the button shows the select
                            // sprite and not the selected one.
                            btnSelect.sprite = WaveController.wc.selectVN;
                        }
                        else
                        {
                            btnSelect.sprite = WaveController.wc.selectSp;
                        }

                        if (Application.systemLanguage == SystemLanguage.Vietnamese)
                        {
                            MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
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
                }
                else
                {
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.UNLOCKWARNINGVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.UNLOCKWARNING);
                    }
                }
            }
            else
            {
                // A diamond purchase skips the mission requirement and the daily quest, and hides
                // both unlock buttons.
                if (DataString.diamond >= WaveController.charinfos[currentChar].diamondprice)
                {
                    DataString.diamond -= WaveController.charinfos[currentChar].diamondprice;
                    WaveController.charinfos[currentChar].unlock = 1;
                    MenuController.mc.DisplayResources();
                    btnUnlockCoin.SetActive(false);
                    btnUnlockDiamond.SetActive(false);
                    lockcharBouder.SetActive(false);
                    btnSelect.gameObject.SetActive(true);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        btnSelect.sprite = WaveController.wc.selectVN;
                    }
                    else
                    {
                        btnSelect.sprite = WaveController.wc.selectSp;
                    }
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESSVN);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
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
            }
        }       
    }
}
