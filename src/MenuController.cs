/*
 * Drives the main menu: it switches panels on button presses, shows the world map and the selected
 * character, and applies settings, daily quests, daily gifts and achievements to the static state
 * held in DataString and WaveController. Awake publishes the instance in mc. Start rebuilds the
 * menu and goes straight to the world map when the static outfromgameplay is 1. The start button
 * runs the Delaybtnstart coroutine, which draws the map and character and runs the daily resets
 * once the daily timer has run out. Update replays the road effect, handles Escape, and while
 * CheckMaterialAndGemPanel is open calls CheckMaterialAndGem each frame to place a pending
 * material grant into inventory stacks of at most 50.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Collections.Generic;

/// <summary>
/// There is one instance per menu scene, and most public fields are inspector references. The
/// static fields keep the mode, mission and map choices across scene loads, because static fields
/// are not reset when the scene changes.
/// </summary>
public class MenuController : MonoBehaviour
{
    //for test Enemy
    public GameObject TableTestE;
    /// <summary>
    /// There are six rows, one per wave of mission 0. Each holds '@'-separated unit ids, which
    /// SaveMission pairs by position with the counts in numbereIF.
    /// </summary>
    public List<InputField> nameeIF;
    public List<InputField> numbereIF;
    /// <summary>
    /// These hold the split results of the six name fields and six number fields; only SaveMission
    /// reads them.
    /// </summary>
    private string[] _nameTemp1;
    private string[] _nameTemp2;
    private string[] _nameTemp3;
    private string[] _nameTemp4;
    private string[] _nameTemp5;
    private string[] _nameTemp6;
    private string[] _numberTemp1;
    private string[] _numberTemp2;
    private string[] _numberTemp3;
    private string[] _numberTemp4;
    private string[] _numberTemp5;
    private string[] _numberTemp6;

    /// <summary>
    /// There is one field per entry in WaveController.enemys, and SaveE reads it at the same index.
    /// Each of these lists must be at least as long as the enemy list.
    /// </summary>
    public List<InputField> HPIF;
    public List<InputField> DamageIF;
    public List<InputField> LevelIF;

    /// <summary>
    /// Awake sets this to the live instance, so other scripts and CheckMaterialAndGem can reach the
    /// menu through MenuController.mc.
    /// </summary>
    public static MenuController mc;
    
    /// <summary>
    /// The campaign mission index is static, so it survives the trip into gameplay and back. Start
    /// advances it after a campaign win, and BtnShowSelectMap maps it to a map in blocks of ten.
    /// </summary>
    public static int currentMission=0;

    public static int mode; //1 campain, 2:survivalMode, 3:raidMode, 4:DungeonChallenger
    /// <summary>
    /// Start reads the raid values 19, 39, 59 and 79 to choose the map after a raid win.
    /// BtnDungeonChallenger sets currentDungeonChallenger to the first dungeon slot.
    /// </summary>
    public static int currentMissionRaid;
    public static int currentDungeonChallenger;
    /// <summary>
    /// Start reads these flags once. outfromgameplay equal to 1 skips the start screen, and
    /// nextmapforwin equal to 1 also moves the map on; Start then resets nextmapforwin to 0.
    /// </summary>
    public static int nextmapforwin = 0;
    public static int outfromgameplay = 0;
    public List<GameObject> tutImgs;
    public int currentPageStory = 0;
    public int currentImgStory = 0;
    /// <summary>
    /// When this is 3 or more on the return from gameplay, Start sets it back to 0 and opens the
    /// rate panel.
    /// </summary>
    public int winrate = 0;

    public RewardBasedVideoAd rewardBasedVideo;
    public AdRequest request;

    public GameObject ratePanel;

    public Sprite bossSp;
    public List<Sprite> bgSprite;
    public Image bg;
    public AudioSource bgmusic;
    public Text mapnameText;
    public ParticleSystem effectroadworldmap;
    public static int videocoinordiamond = 0;
    public Button btnget2Diamond;
    public GameObject selectmissionEffect;
    public Sprite missionunlockSp;
    public Sprite missionpassSp;
    public Sprite missionminibossunlockSp;
    public Sprite misionminibosspassSp;

    public ScrollRect srdailyquest;
    public GameObject dailyquestPanel;
    public GameObject warningdailyquest;
    public List<Sprite> highlightbtns;
    public List<Sprite> disablebtns;
    public List<Sprite> highlightbtnsVNI;
    public List<Sprite> disablebtnsVNI;
    public Button btnStart, btnQuit, btnshare, btnrate;
    public GameObject InfoNewitem;
    public GameObject confirmbuyNewitem;
    public GameObject effectbtn;
    public Image itemnewImg;
    public Text damagenewItemText, hpnewItemText, crithitnewItemText, critratenewItemText, nameitemnewText;
    /// <summary>
    /// BtnBuyNewItem passes this value unchanged to the regular shop's BuyItem; the raid shop path
    /// does not use it.
    /// </summary>
    public static int buybycoinordiamond = 0;
    /// <summary>
    /// A value of 0 sends BtnBuyNewItem to the regular shop and 1 to the raid shop. Any other value
    /// buys nothing, but the confirm box still closes.
    /// </summary>
    public static int shop = 0;

    public Text skillInfoText;
    public Text levelunlockInInfoPanelSkill;
    public Text nameskillInInfoPanelSkill;
    public GameObject skillinfoPanel;
    public GameObject unlockbouderInInfoPanelSkill;
    public Image avatarSkill;
    public List<GameObject> charAvatars;
    /// <summary>
    /// This indexes maps, bgSprite and DataString.NAMEMAP. BtnChangeMap keeps it within 0 to
    /// maps.Count - 1 by wrapping around.
    /// </summary>
    public int currentMap=0;

    public Image filllevel;
    public Text levelText;
    public Text nameCharTopText;

    public Image specialCharImg;
    public List<Image> skillCharImgs;

    public List<GameObject> chars;
    private int minactiveskill;

    public Text coinText;
    public Text diamondText;
    public Text warningText;

    public Text levelcharText;
    public Text damageCharText;
    public Text crithitCharText;
    public Text critrateCharText;
    public Text hpCharText;
    public Text infoCharText;
    public Text nameCharText;


    public GameObject worldMapPanel;
    public GameObject startPanel;
    public GameObject warningCanvas;
    public GameObject settingPanel;
    public GameObject warningArchivment;
    public GameObject warningDailygift;
    public GameObject loadingPanel;
    public GameObject warningNumberSlotInventory;

    public GameObject selectMapPanel;
    public ShopPanel ShopPanel;
    public ShopRaidPanel ShopRaidPanel;
    public DailyGiftPanel dailyGiftPanel;
    public InventoryController InventoryPanel;
    public MissionInfoPanel missioninfoPanel;
    public ArchivmentPanel archivmentPanel;
    public IAPPanel iapPanel;

    public AsyncOperation async;
    public List<GameObject> maps;
    public List<Sprite> resourcessp;
    public Sprite onsp, offsp;
    public Image btnsound, btnmusic;
    /// <summary>
    /// This is the index of the visible tutorial image. ShowTut resets it to 0 and NextTut wraps
    /// it.
    /// </summary>
    private int currentTut;

    public void ShowTut()
    {
        currentTut = 0;
        ShowCurrentTut();
    }

    /// <summary>
    /// Turns on the current image and its second child first, then turns off every other image, so
    /// only the current image stays visible. tutImgs must not be empty, and each image needs at
    /// least two children.
    /// </summary>
    private void ShowCurrentTut()
    {
        tutImgs[currentTut].SetActive(true);
        tutImgs[currentTut].transform.GetChild(1).gameObject.SetActive(true);
        for (int i = 0; i < tutImgs.Count; i++)
        {
            if (currentTut != i)
            {
                tutImgs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves forward one image and wraps to 0 after the last one; with three images the index goes
    /// 0, 1, 2, 0.
    /// </summary>
    public void NextTut()
    {
        if (currentTut < tutImgs.Count - 1)
        {
            currentTut++;
        }
        else
        {
            currentTut = 0;
        }
        ShowCurrentTut();
    }

    private List<Item> itemrecivelst;
    private int numbertemp;
    private int typeresources;
    private int indexMaterial;
    private bool checkAddItem;
    private Item itemtemp;
    private int temp;

    /// <summary>
    /// Sets mode 4 and fills the mission panel's three dungeon slots with ids for the current pair
    /// of maps. It opens the challenge at the first slot only when the gating mission is unlocked.
    /// </summary>
    public void BtnDungeonChallenger()
    {
        mode = 4;
        // The first pair has no unlock check.
        if(currentMap == 0 || currentMap == 1)
        {
            // Each pair of maps moves the ids up by 20: maps 0 and 1 give 5, 10, 15, maps 2 and 3
            // give 25, 30, 35, and so on up to 65, 70, 75 for maps 6 and 7. A currentMap outside 0
            // to 7 only sets the mode and shows nothing.
            missioninfoPanel.listdungeon[0] = 5;
            missioninfoPanel.listdungeon[1] = 10;
            missioninfoPanel.listdungeon[2] = 15;
            currentDungeonChallenger = missioninfoPanel.listdungeon[0];
            missioninfoPanel.DisplayDungeonChallenger();
        }
        else if(currentMap == 2 || currentMap == 3)
        {
            missioninfoPanel.listdungeon[0] = 25;
            missioninfoPanel.listdungeon[1] = 30;
            missioninfoPanel.listdungeon[2] = 35;
            // Mission 20 gates maps 2 and 3, and missions 40 and 60 gate the later pairs. An
            // unlock of 1 opens the challenge, 0 shows a locked message and -1 shows the
            // coming-soon text. The slots are overwritten even when the challenge stays closed.
            if (WaveController.missions[20].unlock == 1)
            {
                currentDungeonChallenger = missioninfoPanel.listdungeon[0];
                missioninfoPanel.DisplayDungeonChallenger();
            }
            else if (WaveController.missions[20].unlock == 0)
            {
                DisplayWarningText(this.transform.position, "Locked");
            }
            else if (WaveController.missions[20].unlock == -1)
            {
                // Vietnamese system languages get the VN variant of a message, and every other
                // language gets the English one.
                if(Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOONVN);
                }
                else
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOON);
                }
            }
        }
        else if (currentMap == 4 || currentMap == 5)
        {
            missioninfoPanel.listdungeon[0] = 45;
            missioninfoPanel.listdungeon[1] = 50;
            missioninfoPanel.listdungeon[2] = 55;
            if (WaveController.missions[40].unlock == 1)
            {
                currentDungeonChallenger = missioninfoPanel.listdungeon[0];
                missioninfoPanel.DisplayDungeonChallenger();
            }
            else if (WaveController.missions[40].unlock == 0)
            {
                if(Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    DisplayWarningText(this.transform.position, "ĐÃ KHÓA");
                }
                else
                {
                    DisplayWarningText(this.transform.position, "Locked");
                }
                
            }
            else if (WaveController.missions[40].unlock == -1)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOONVN);
                }
                else
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOON);
                }
            }
        }
        else if (currentMap == 6 || currentMap == 7)
        {
            missioninfoPanel.listdungeon[0] = 65;
            missioninfoPanel.listdungeon[1] = 70;
            missioninfoPanel.listdungeon[2] = 75;
            if (WaveController.missions[60].unlock == 1)
            {
                currentDungeonChallenger = missioninfoPanel.listdungeon[0];
                missioninfoPanel.DisplayDungeonChallenger();
            }
            else if (WaveController.missions[60].unlock == 0)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    DisplayWarningText(this.transform.position, "Đã khóa");
                }
                else
                {
                    DisplayWarningText(this.transform.position, "Locked");
                }
            }
            else if (WaveController.missions[60].unlock == -1)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOONVN);
                }
                else
                {
                    DisplayWarningText(this.transform.position, DataString.COMMINGSOON);
                }
            }
        }
    }

    public void ExitRate()
    {
        ratePanel.SetActive(false);
    }

    /// <summary>
    /// Pays the 2-diamond bonus once. Setting totaldailyquestdone to -1 marks it as claimed, and
    /// BtnDailyQuest treats -1 as disabled until ResetDailyQuest puts the count back to 0.
    /// </summary>
    public void BtnGet2Diamond()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        DataString.diamond += 2;
        DataString.totaldailyquestdone = -1;
        btnget2Diamond.interactable = false;
        DisplayResources();
    }

    /// <summary>
    /// A value of 0 opens the quest panel scrolled to the top; any other value closes it.
    /// </summary>
    public void BtnDailyQuest(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            // Because && binds tighter than ||, the claim button is off for counts 0 to 4 and for
            // the claimed marker -1, and on for 5 or more. Other negative values leave it as it
            // was. With 5 quests done it turns on; after a claim the count reads -1 and the button
            // stays off.
            if(DataString.totaldailyquestdone < 5 && DataString.totaldailyquestdone >= 0 || DataString.totaldailyquestdone == -1)
            {
                btnget2Diamond.interactable = false;
            }
            else if(DataString.totaldailyquestdone >= 5)
            {
                btnget2Diamond.interactable = true;
            }
            dailyquestPanel.SetActive(true);
            srdailyquest.verticalNormalizedPosition = 1;
        }
        else
        {
            dailyquestPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the badge when any quest has reached its total but still has done equal to 0. The loop
    /// stops at the first such quest.
    /// </summary>
    public void CheckWarningDailyQuest()
    {
        warningdailyquest.SetActive(false);
        for (int i = 0; i < WaveController.dqtemps.Count; i++)
        {
            if (WaveController.dqtemps[i].current >= WaveController.dqtemps[i].total && WaveController.dqtemps[i].done == 0)
            {
                warningdailyquest.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Confirms the purchase that was prepared through the chosen shop's ibis reference, then
    /// closes the confirm box.
    /// </summary>
    public void BtnBuyNewItem()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(shop == 0)
        {
            ShopPanel.ibis.BuyItem(buybycoinordiamond);
        }
        else if(shop == 1)
        {
            ShopRaidPanel.ibis.BuyItem();
        }
        confirmbuyNewitem.SetActive(false);
    }

    public void CloseConfirm()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        confirmbuyNewitem.SetActive(false);
    }

    /// <summary>
    /// Fills the new-item popup with strings the caller has already formatted, then shows it.
    /// </summary>
    public void DisplayInfoNewItem(string _name, string _damage, string _hp, string _crithit, string _critrate, Sprite _sprite)
    {
        nameitemnewText.text = _name;
        damagenewItemText.text = _damage;
        hpnewItemText.text = _hp;
        crithitnewItemText.text = _crithit;
        critratenewItemText.text = _critrate;
        itemnewImg.sprite = _sprite;
        InfoNewitem.SetActive(true);
    }

    public void BtnOknewItem()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        InfoNewitem.SetActive(false);
    }

    /// <summary>
    /// Copies the test table into WaveController.enemys row by row. An empty field keeps the stored
    /// value. int.Parse throws on non-numeric text, which stops the loop and leaves the later rows
    /// unchanged.
    /// </summary>
    public void SaveE()
    {
        for(int i =0;i< WaveController.enemys.Count; i++)
        {
            if (!string.IsNullOrEmpty(HPIF[i].text))
            {
                WaveController.enemys[i].HP = int.Parse(HPIF[i].text);
            }

            if (!string.IsNullOrEmpty(DamageIF[i].text))
            {
                WaveController.enemys[i].damage = int.Parse(DamageIF[i].text);
            }

            if (!string.IsNullOrEmpty(LevelIF[i].text))
            {
                WaveController.enemys[i].level = int.Parse(LevelIF[i].text);
            }

            
        }

        // The log reads enemies 0 and 2, so this line needs at least three enemies.
        Debug.Log(WaveController.enemys[0].HP + ":" + WaveController.enemys[2].damage + ":" + WaveController.enemys[0].level);

        DisplayWarningText(this.gameObject.transform.position, "Success");
    }

    /// <summary>
    /// Builds waves 0 to 5 of mission 0 from the test fields. It refuses when wave 0 already holds
    /// units, so ClearAll must run first or the lists would be appended to twice.
    /// </summary>
    public void SaveMission()
    {
        if(WaveController.missions[0].waves[0].nameUnit.Count > 0)
        {
            DisplayWarningText(this.gameObject.transform.position, "Clear di da~");
            return;
        }

        // Each field is split on '@'. A count field of "3@2@" gives the tokens "3", "2" and "".
        // With names "1@4@", the wave gets counts 3 and 2 paired with unit ids 1 and 4, and the
        // empty trailing token is skipped.
        _nameTemp1 = nameeIF[0].text.Split('@');
        _nameTemp2 = nameeIF[1].text.Split('@');
        _nameTemp3 = nameeIF[2].text.Split('@');
        _nameTemp4 = nameeIF[3].text.Split('@');
        _nameTemp5 = nameeIF[4].text.Split('@');
        _nameTemp6 = nameeIF[5].text.Split('@');

        _numberTemp1 = numbereIF[0].text.Split('@');
        _numberTemp2 = numbereIF[1].text.Split('@');
        _numberTemp3 = numbereIF[2].text.Split('@');
        _numberTemp4 = numbereIF[3].text.Split('@');
        _numberTemp5 = numbereIF[4].text.Split('@');
        _numberTemp6 = numbereIF[5].text.Split('@');

        
        // The number token decides whether a pair is added. The name field therefore needs a token
        // at every index that has a count, or the index runs past the end of its array.
        for (int i = 0; i < _numberTemp1.Length; i++ )
        {
            if (!string.IsNullOrEmpty(_numberTemp1[i]))
            {
                WaveController.missions[0].waves[0].numberUnit.Add(int.Parse(_numberTemp1[i]));
                WaveController.missions[0].waves[0].nameUnit.Add(int.Parse(_nameTemp1[i]));
            }
        }

        for (int i = 0; i < _numberTemp2.Length; i++ )
        {
            if (!string.IsNullOrEmpty(_numberTemp2[i]))
            {
                WaveController.missions[0].waves[1].numberUnit.Add(int.Parse(_numberTemp2[i]));
                WaveController.missions[0].waves[1].nameUnit.Add(int.Parse(_nameTemp2[i]));
            }
        }

        for (int i = 0; i < _numberTemp3.Length; i++)
        {
            if (!string.IsNullOrEmpty(_numberTemp3[i]))
            {
                WaveController.missions[0].waves[2].numberUnit.Add(int.Parse(_numberTemp3[i]));
                WaveController.missions[0].waves[2].nameUnit.Add(int.Parse(_nameTemp3[i]));
            }
        }

        for (int i = 0; i < _numberTemp4.Length; i++)
        {
            if (!string.IsNullOrEmpty(_numberTemp4[i]))
            {
                WaveController.missions[0].waves[3].numberUnit.Add(int.Parse(_numberTemp4[i]));
                WaveController.missions[0].waves[3].nameUnit.Add(int.Parse(_nameTemp4[i]));
            }
        }

        for (int i = 0; i < _numberTemp5.Length; i++)
        {
            if (!string.IsNullOrEmpty(_numberTemp5[i]))
            {
                WaveController.missions[0].waves[4].numberUnit.Add(int.Parse(_numberTemp5[i]));
                WaveController.missions[0].waves[4].nameUnit.Add(int.Parse(_nameTemp5[i]));
            }
        }

        // wave6UnitCount sums the counts in wave 6 only, for the log below.
        int wave6UnitCount = 0;
        for (int i = 0; i < _numberTemp6.Length; i++)
        {
            if (!string.IsNullOrEmpty(_numberTemp6[i]))
            {
                WaveController.missions[0].waves[5].numberUnit.Add(int.Parse(_numberTemp6[i]));
                WaveController.missions[0].waves[5].nameUnit.Add(int.Parse(_nameTemp6[i]));
                wave6UnitCount += int.Parse(_numberTemp6[i]);
            }
        }

        DisplayWarningText(this.gameObject.transform.position, "Success");
        Debug.Log(WaveController.missions[0].waves[5].nameUnit.Count + ":" + wave6UnitCount);
    }

    /// <summary>
    /// Replaces mission 0's waves with six empty Wave objects, one for each input row that
    /// SaveMission writes. This also clears the wave-0 units that SaveMission checks before
    /// writing.
    /// </summary>
    public void ClearAll()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        WaveController.missions[0].waves.Clear();
        for (int j = 0; j < 6; j++)
        {
            WaveController.missions[0].waves.Add(new Wave());
        }
    }

    public void BtnTestShowTestE(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(i == 0)
        {
            TableTestE.SetActive(true);
        }
        else
        {
            TableTestE.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the shared warning canvas to pos with z set to 0 and shows it. There is a single text
    /// field, so a new message replaces any earlier one.
    /// </summary>
    public void DisplayWarningText(Vector3 pos,string content)
    {
        warningText.text = content;
        warningCanvas.gameObject.transform.position = new Vector3(pos.x, pos.y, 0);
        warningCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// mode becomes 2 only after the survival panel call has returned.
    /// </summary>
    public void BtnSurvivalMode()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        missioninfoPanel.DisplaySurvivalMode();
        mode = 2;
    }

    /// <summary>
    /// A value of 1 closes the map picker. Any other value selects the map that holds
    /// currentMission, in blocks of ten: mission 34 gives map 3, and 0 to 9 or negative values give
    /// map 0. Missions above 79 leave currentMap unchanged.
    /// </summary>
    public void BtnShowSelectMap(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(i == 1)
        {
            selectMapPanel.SetActive(false);
        }
        else
        {
            if (currentMission <= 9)
            {
                currentMap = 0;
            }
            else if (currentMission > 9 && currentMission <= 19)
            {
                currentMap = 1;
            }
            else if (currentMission > 19 && currentMission <= 29)
            {
                currentMap = 2;
            }
            else if (currentMission > 29 && currentMission <= 39)
            {
                currentMap = 3;
            }
            else if (currentMission > 39 && currentMission <= 49)
            {
                currentMap = 4;
            }
            else if (currentMission > 49 && currentMission <= 59)
            {
                currentMap = 5;
            }
            else if (currentMission > 59 && currentMission <= 69)
            {
                currentMap = 6;
            }
            else if (currentMission > 69 && currentMission <= 79)
            {
                currentMap = 7;
            }
            DisplayMap();
            selectMapPanel.SetActive(true);
        }

    }

    /// <summary>
    /// A value of 0 opens the settings panel and any other value closes it; the daily gift and
    /// achievement buttons below follow the same pattern.
    /// </summary>
    public void BtnSetting(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(i == 0)
        {
            settingPanel.SetActive(true);
        }
        else
        {
            settingPanel.SetActive(false);
        }
    }

    public void BtnDailyGift(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(i == 0)
        {
            dailyGiftPanel.gameObject.SetActive(true);
        }
        else
        {
            dailyGiftPanel.gameObject.SetActive(false);
        }
    }

    public void BtnArchivment(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if(i == 0)
        {
            archivmentPanel.gameObject.SetActive(true);
            // The achievement list is scrolled back to the top each time it opens.
            archivmentPanel.sr.verticalNormalizedPosition = 1;
        }
        else
        {
            archivmentPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the map picker and the mission panel before asking the shop to show tab 0.
    /// </summary>
    public void BtnShowShop()
    {
        selectMapPanel.SetActive(false);
        missioninfoPanel.gameObject.SetActive(false);
        ShopPanel.Display(0);
    }

    /// <summary>
    /// Closes the map picker and mission panel so they are not left open under the inventory.
    /// </summary>
    public void BtnShowInventory()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        selectMapPanel.SetActive(false);
        missioninfoPanel.gameObject.SetActive(false);
        InventoryPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes both the regular shop and the raid shop, whichever of them is open.
    /// </summary>
    public void BtnExitShop()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        ShopPanel.gameObject.SetActive(false);
        ShopRaidPanel.gameObject.SetActive(false);
    }

    public void BtnExitInventory()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        InventoryPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the start screen behind the loading panel and passes the rest to Delaybtnstart, which
    /// removes the loading panel two seconds later.
    /// </summary>
    public void BtnStart()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        effectbtn.SetActive(false);
        startPanel.SetActive(false);
        loadingPanel.SetActive(true);
        StartCoroutine(Delaybtnstart());
    }

    /// <summary>
    /// Highlights one start-screen button: 0 is Start, 2 is Quit, 3 is Rate and 4 is Share. The
    /// chosen button gets its highlight sprite, the others get their disabled sprites, and
    /// effectbtn moves onto it. A value of 1 dims all four without moving the effect. The sprite
    /// lists are read at 0, 2, 3 and 4, so each needs at least five entries.
    /// </summary>
    public void EffectBtn(int i)
    {
        // Vietnamese uses the VNI sprite lists and every other language uses the default lists.
        // Both branches turn effectbtn on at the end, even for a value outside 0 to 4, which
        // changes no sprite.
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            switch (i)
            {
                case 0:
                    effectbtn.transform.position = btnStart.transform.position;
                    btnStart.image.sprite = highlightbtnsVNI[0];
                    btnQuit.image.sprite = disablebtnsVNI[2];
                    btnrate.image.sprite = disablebtnsVNI[3];
                    btnshare.image.sprite = disablebtnsVNI[4];
                    break;
                case 1:
                    btnStart.image.sprite = disablebtnsVNI[0];
                    btnQuit.image.sprite = disablebtnsVNI[2];
                    btnrate.image.sprite = disablebtnsVNI[3];
                    btnshare.image.sprite = disablebtnsVNI[4];
                    break;
                case 2:
                    effectbtn.transform.position = btnQuit.transform.position;
                    btnQuit.image.sprite = highlightbtnsVNI[2];
                    btnStart.image.sprite = disablebtnsVNI[0];
                    btnrate.image.sprite = disablebtnsVNI[3];
                    btnshare.image.sprite = disablebtnsVNI[4];
                    break;
                case 3:
                    effectbtn.transform.position = btnrate.transform.position;
                    btnQuit.image.sprite = disablebtnsVNI[2];
                    btnStart.image.sprite = disablebtnsVNI[0];
                    btnrate.image.sprite = highlightbtnsVNI[3];
                    btnshare.image.sprite = disablebtnsVNI[4];
                    break;
                case 4:
                    effectbtn.transform.position = btnshare.transform.position;
                    btnQuit.image.sprite = disablebtnsVNI[2];
                    btnStart.image.sprite = disablebtnsVNI[0];
                    btnrate.image.sprite = disablebtnsVNI[3];
                    btnshare.image.sprite = highlightbtnsVNI[4];
                    break;
        }
            effectbtn.SetActive(true);
        }
        else
        {
            switch (i)
            {
                case 0:
                    effectbtn.transform.position = btnStart.transform.position;
                    btnStart.image.sprite = highlightbtns[0];
                    btnQuit.image.sprite = disablebtns[2];
                    btnrate.image.sprite = disablebtns[3];
                    btnshare.image.sprite = disablebtns[4];
                    break;
                case 1:
                    btnStart.image.sprite = disablebtns[0];
                    btnQuit.image.sprite = disablebtns[2];
                    btnrate.image.sprite = disablebtns[3];
                    btnshare.image.sprite = disablebtns[4];
                    break;
                case 2:
                    effectbtn.transform.position = btnQuit.transform.position;
                    btnQuit.image.sprite = highlightbtns[2];
                    btnStart.image.sprite = disablebtns[0];
                    btnrate.image.sprite = disablebtns[3];
                    btnshare.image.sprite = disablebtns[4];
                    break;
                case 3:
                    effectbtn.transform.position = btnrate.transform.position;
                    btnQuit.image.sprite = disablebtns[2];
                    btnStart.image.sprite = disablebtns[0];
                    btnrate.image.sprite = highlightbtns[3];
                    btnshare.image.sprite = disablebtns[4];
                    break;
                case 4:
                    effectbtn.transform.position = btnshare.transform.position;
                    btnQuit.image.sprite = disablebtns[2];
                    btnStart.image.sprite = disablebtns[0];
                    btnrate.image.sprite = disablebtns[3];
                    btnshare.image.sprite = highlightbtns[4];
                    break;
            }
            effectbtn.SetActive(true);
        }
    }

    /// <summary>
    /// Starts a new quest day. The completed count goes back to 0, which also makes the 2-diamond
    /// bonus claimable again later, and WaveController draws a new set of quests.
    /// </summary>
    private void ResetDailyQuest()
    {
        DataString.totaldailyquestdone = 0;
        WaveController.wc.RandomDailyQuest();
    }

    /// <summary>
    /// Acts only when currentday is 29: it clears every gift's done flag and restarts the cycle at
    /// day 1. On other days nothing changes here.
    /// </summary>
    private void ResetDailyGift()
    {
        if (DataString.currentday == 29)
        {
            for (int i = 0; i < WaveController.dailygifts.Count; i++)
            {
                WaveController.dailygifts[i].done = 0;
            }
            DataString.currentday = 1;
        }
    }

    /// <summary>
    /// Waits 0.5 s while the loading panel shows, builds the world map and character view, then
    /// waits 1.5 s more before hiding the loading panel.
    /// </summary>
    IEnumerator Delaybtnstart()
    {
        yield return new WaitForSeconds(0.5f);
        DisplayMap();
        worldMapPanel.SetActive(true);
        DisplayInfoChar();
        yield return new WaitForSeconds(1.5f);
        loadingPanel.SetActive(false);
        // When the daily timer reports no seconds left, the gift becomes claimable, the gift cycle
        // and quests are reset, and the gift panel opens with its badge.
        if (DateTimeUtils.GetInstance().GetDurationSeconds(DataString.TIMEDAILY) <= 0)
        {
            DataString.cantakedailygift = 1;
            ResetDailyGift();
            ResetDailyQuest();
            warningDailygift.SetActive(true);
            dailyGiftPanel.gameObject.SetActive(true);
        }
    }

    public void BtnOpenIAP(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        iapPanel.ChangeTab(i);
    }

    /// <summary>
    /// A value of 0 steps forward and any other value steps back, wrapping at both ends. With 8
    /// maps, stepping forward from 7 gives 0 and stepping back from 0 gives 7.
    /// </summary>
    public void BtnChangeMap(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            if (currentMap < maps.Count - 1)
            {
                currentMap = currentMap + 1;
            }
            else if(currentMap == maps.Count -1)
            {
                currentMap = 0;
            }
        }
        else
        {
            if (currentMap > 0)
            {
                currentMap = currentMap - 1;
            }
            else if(currentMap == 0)
            {
                currentMap = maps.Count-1;
            }
        }
        DisplayMap();
    }

    /// <summary>
    /// Sets the background, map object and map name from currentMap. The current map is turned on
    /// before the others are turned off. bgSprite and NAMEMAP must be at least as long as maps.
    /// </summary>
    private void DisplayMap()
    {
        bg.sprite = bgSprite[currentMap];
        maps[currentMap].SetActive(true);
        mapnameText.text = DataString.NAMEMAP[currentMap];
        for (int i = 0; i < maps.Count; i++)
        {
            if (i != currentMap)
            {
                maps[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws the coin, diamond and raid point counts from DataString, including the raid shop's
    /// label. Callers run it after changing any of these values.
    /// </summary>
    public void DisplayResources()
    {
        coinText.text = "" + DataString.coin;
        diamondText.text = "" + DataString.diamond;
        ShopRaidPanel.raidpointText.text = "" + DataString.raidpoint;
    }

    public void Quit()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        DialogTHoatGame.instance.Open();
    }

    /// <summary>
    /// Runs each frame: it restarts the road particle on the map picker once it has finished,
    /// drives the pending material grant while its panel is open, and handles Escape.
    /// </summary>
    void Update()
    {
        if(selectMapPanel.activeSelf && !effectroadworldmap.IsAlive(true))
        {
            effectroadworldmap.Play();
        }
        // A grant can take several frames. Each call either picks a stack, fills a stack or adds a
        // new one, and the panel stays open until the grant closes it.
        if (CheckMaterialAndGemPanel.activeSelf)
        {
            CheckMaterialAndGem(CheckMaterialAndGemPanel);
        }
        // When none of the listed panels is open, only the bare world map is showing, and Escape
        // returns to the start screen. Otherwise Escape only works on the start screen while
        // nothing is loading, where it opens the quit dialog. With a panel open over the map,
        // Escape is ignored.
        if (!startPanel.activeSelf && !settingPanel.activeSelf && !missioninfoPanel.gameObject.activeSelf && !InventoryPanel.gameObject.activeSelf
           && !dailyGiftPanel.gameObject.activeSelf && !archivmentPanel.gameObject.activeSelf && !iapPanel.gameObject.activeSelf && !selectMapPanel.gameObject.activeSelf &&
            !ShopPanel.gameObject.activeSelf && !missioninfoPanel.gameObject.activeSelf && !dailyquestPanel.gameObject.activeSelf && !loadingPanel.activeSelf && !skillinfoPanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                startPanel.SetActive(true);
                worldMapPanel.SetActive(false);
            }
        }
        else
        {
            if (startPanel.activeSelf && !loadingPanel.activeSelf)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    DialogTHoatGame.instance.Open();
                }
            }
        }
    }

    /// <summary>
    /// While this panel is active, Update calls CheckMaterialAndGem with it every frame.
    /// </summary>
    public GameObject CheckMaterialAndGemPanel;
    /// <summary>
    /// These static fields describe a pending grant. typetemp and indexspritetemp pick the
    /// resource, numberaddtemp is the amount still to add, and itemtempcalculate is the stack being
    /// filled, kept between frames.
    /// </summary>
    public static Item itemtempcalculate = null;
    public static int typetemp = 0, indexspritetemp = 0, numberaddtemp = 0;
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so Start stores a value from 0 to 99.
    /// </summary>
    private int ranads;
    /// <summary>
    /// This is the first index in WaveController.activeSkills for the current character, with five
    /// skills per character. ClickSkill adds the slot index to it.
    /// </summary>
    private int minindex;
    private float timedelayshowstory = 1f;

    /// <summary>
    /// Places numberaddtemp units of the resource chosen by typetemp and indexspritetemp into
    /// inventory stacks capped at 50, one step per call. Type 7 is split by indexSprite 0, 1 and 2
    /// into the bronze, silver and gold counters; type 8 adds to scroll and type 9 to gem. In the
    /// MainMenu scene, a step that finishes the grant also subtracts iapPanel.bouderIap.price
    /// diamonds and shows the success message.
    /// </summary>
    public void CheckMaterialAndGem(GameObject panel)
    {
        if (WaveController.items.Count > 0)
        {
            // When no stack has been chosen yet, the scan takes the first stack of the same type
            // and sprite that holds fewer than 50 and stops there; filling that stack waits for
            // the next call. A new stack is built only when the last entry also fails to match.
            if (itemtempcalculate == null)
            {
                for (int i = 0; i < WaveController.items.Count; i++)
                {
                    if (WaveController.items[i].type == typetemp && WaveController.items[i].indexSprite == indexspritetemp && WaveController.items[i].number < 50)
                    {
                        itemtempcalculate = WaveController.items[i];
                        Debug.Log("tim thay");
                        break;
                    }
                    else
                    {
                        if (i == WaveController.items.Count - 1)
                        {
                            // The new stack takes the whole remaining amount as its count. Its
                            // sell price depends on the type: 10, 15 or 20 for indexSprite 0, 1 or
                            // 2 of type 7, 15 for type 8 and 20 for type 9. Any other type keeps
                            // the Item default.
                            itemtempcalculate = new Item();
                            itemtempcalculate.type = typetemp;
                            itemtempcalculate.number = numberaddtemp;
                            itemtempcalculate.indexSprite = indexspritetemp;
                            if (itemtempcalculate.type == 7)
                            {
                                if (itemtempcalculate.indexSprite == 0)
                                {
                                    itemtempcalculate.pricesell = 10;
                                }
                                else if (itemtempcalculate.indexSprite == 1)
                                {
                                    itemtempcalculate.pricesell = 15;
                                }
                                else if (itemtempcalculate.indexSprite == 2)
                                {
                                    itemtempcalculate.pricesell = 20;
                                }
                            }
                            else if (itemtempcalculate.type == 8)
                            {
                                itemtempcalculate.pricesell = 15;
                            }
                            else if (itemtempcalculate.type == 9)
                            {
                                itemtempcalculate.pricesell = 20;
                            }

                            // The stack and its counters are added only while a slot is free. When
                            // the slots are full, the unsaved stack is let go and the panel closed,
                            // so nothing is credited or charged for it.
                            if (WaveController.items.Count < DataString.numberslotUnblock)
                            {
                                WaveController.items.Add(itemtempcalculate);
                                if (itemtempcalculate.type == 7)
                                {
                                    if (itemtempcalculate.indexSprite == 0)
                                    {
                                        DataString.bronze += numberaddtemp;
                                    }
                                    else if (itemtempcalculate.indexSprite == 1)
                                    {
                                        DataString.silver += numberaddtemp;
                                    }
                                    else if (itemtempcalculate.indexSprite == 2)
                                    {
                                        DataString.gold += numberaddtemp;
                                    }
                                }
                                else if (itemtempcalculate.type == 8)
                                {
                                    DataString.scroll += numberaddtemp;
                                }
                                else if (itemtempcalculate.type == 9)
                                {
                                    DataString.gem += numberaddtemp;
                                }
                                // The whole amount has been placed, so it is cleared before the
                                // diamond charge and the panel close.
                                numberaddtemp = 0;
                                if (Application.loadedLevelName == "MainMenu")
                                {
                                    DataString.diamond -= iapPanel.bouderIap.price;
                                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                                    {
                                        mc.DisplayWarningText(this.transform.position, DataString.SUCCESSVN);
                                    }
                                    else
                                    {
                                        mc.DisplayWarningText(this.transform.position, DataString.SUCCESS);
                                    }
                                    DisplayResources();
                                }
                                panel.SetActive(false);
                            }
                            else
                            {
                                itemtempcalculate = null;
                                panel.SetActive(false);
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // Tops up the chosen stack. While numberaddtemp is 0 or less nothing happens, and
                // the panel stays open.
                if (itemtempcalculate != null && numberaddtemp > 0)
                {
                    // Overflow case: the stack is filled to 50 and only the part that fit is
                    // credited. With 45 in the stack and 12 to add, 5 are credited and 7 remain.
                    // The stack is then released, so the next call scans again, skips the full
                    // stack, and finds or creates another stack for the 7.
                    if (itemtempcalculate.number + numberaddtemp > 50)
                    {
                        int added = 50 - itemtempcalculate.number;
                        numberaddtemp -= (50 - itemtempcalculate.number);
                        itemtempcalculate.number = 50;
                        if (itemtempcalculate.type == 7)
                        {
                            if (itemtempcalculate.indexSprite == 0)
                            {
                                DataString.bronze += added;
                            }
                            else if (itemtempcalculate.indexSprite == 1)
                            {
                                DataString.silver += added;
                            }
                            else if (itemtempcalculate.indexSprite == 2)
                            {
                                DataString.gold += added;
                            }
                        }
                        else if (itemtempcalculate.type == 8)
                        {
                            DataString.scroll += added;
                        }
                        else if (itemtempcalculate.type == 9)
                        {
                            DataString.gem += added;
                        }
                        Debug.Log("+ them");
                        if (numberaddtemp <= 0)
                        {
                            if (Application.loadedLevelName == "MainMenu")
                            {
                                DataString.diamond -= iapPanel.bouderIap.price;
                                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                                {
                                    mc.DisplayWarningText(this.transform.position, DataString.SUCCESSVN);
                                }
                                else
                                {
                                    mc.DisplayWarningText(this.transform.position, DataString.SUCCESS);
                                }
                                DisplayResources();
                            }
                            panel.SetActive(false);
                        }
                        // Releasing the stack here is what makes the next frame start a fresh scan
                        // for the remainder.
                        itemtempcalculate = null;

                    }
                    else
                    {
                        // The whole amount fits in one step. It is credited in full, the MainMenu
                        // charge and message follow, and both the amount and the chosen stack are
                        // cleared before the panel closes.
                        itemtempcalculate.number += numberaddtemp;
                        if (itemtempcalculate.type == 7)
                        {
                            if (itemtempcalculate.indexSprite == 0)
                            {
                                DataString.bronze += numberaddtemp;
                            }
                            else if (itemtempcalculate.indexSprite == 1)
                            {
                                DataString.silver += numberaddtemp;
                            }
                            else if (itemtempcalculate.indexSprite == 2)
                            {
                                DataString.gold += numberaddtemp;
                            }
                        }
                        else if (itemtempcalculate.type == 8)
                        {
                            DataString.scroll += numberaddtemp;
                        }
                        else if (itemtempcalculate.type == 9)
                        {
                            DataString.gem += numberaddtemp;
                        }
                        numberaddtemp = 0;
                        Debug.Log("+ them");
                        if (Application.loadedLevelName == "MainMenu")
                        {
                            DataString.diamond -= iapPanel.bouderIap.price;
                            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                            {
                                mc.DisplayWarningText(this.transform.position, DataString.SUCCESSVN);
                            }
                            else
                            {
                                mc.DisplayWarningText(this.transform.position, DataString.SUCCESS);
                            }
                            DisplayResources();
                        }
                        panel.SetActive(false);
                        itemtempcalculate = null;

                    }
                }
            }

        }
        else
        {
            // With an empty inventory, a new stack is built the same way as at the end of a failed
            // scan, and it is added if a slot is free.
            itemtempcalculate = new Item();
            itemtempcalculate.type = typetemp;
            itemtempcalculate.number = numberaddtemp;
            itemtempcalculate.indexSprite = indexspritetemp;
            if (itemtempcalculate.type == 7)
            {
                if (itemtempcalculate.indexSprite == 0)
                {
                    itemtempcalculate.pricesell = 10;
                }
                else if (itemtempcalculate.indexSprite == 1)
                {
                    itemtempcalculate.pricesell = 15;
                }
                else if (itemtempcalculate.indexSprite == 2)
                {
                    itemtempcalculate.pricesell = 20;
                }
            }
            else if (itemtempcalculate.type == 8)
            {
                itemtempcalculate.pricesell = 15;
            }
            else if (itemtempcalculate.type == 9)
            {
                itemtempcalculate.pricesell = 20;
            }

            if (WaveController.items.Count < DataString.numberslotUnblock)
            {
                WaveController.items.Add(itemtempcalculate);
                if (itemtempcalculate.type == 7)
                {
                    if (itemtempcalculate.indexSprite == 0)
                    {
                        DataString.bronze += numberaddtemp;

                    }
                    else if (itemtempcalculate.indexSprite == 1)
                    {
                        DataString.silver += numberaddtemp;
                    }
                    else if (itemtempcalculate.indexSprite == 2)
                    {
                        DataString.gold += numberaddtemp;
                    }
                }
                else if (itemtempcalculate.type == 8)
                {
                    DataString.scroll += numberaddtemp;
                }
                else if (itemtempcalculate.type == 9)
                {
                    DataString.gem += numberaddtemp;
                }
                Debug.Log("tao moi khi ko co gì");
            }
            if (Application.loadedLevelName == "MainMenu")
            {
                DataString.diamond -= iapPanel.bouderIap.price;
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    mc.DisplayWarningText(this.transform.position, DataString.SUCCESSVN);
                }
                else
                {
                    mc.DisplayWarningText(this.transform.position, DataString.SUCCESS);
                }
                DisplayResources();
            }
            panel.SetActive(false);
            Debug.Log("th 2");
        }
    }


    /// <summary>
    /// Publishes the instance before any Start method runs, so Start methods in other scripts can
    /// already use mc.
    /// </summary>
    void Awake()
    {
        mc = this;
    }

    /// <summary>
    /// Rebuilds the menu when the scene loads. The return-from-gameplay block runs only when
    /// outfromgameplay is 1, while the init calls below run every time.
    /// </summary>
    void Start()
    {
        if(outfromgameplay == 1)
        {
            if (nextmapforwin == 1)
            {
                // After a campaign win, the next mission is selected and its map worked out in
                // blocks of ten; for example, finishing mission 19 moves to mission 20 on map 2.
                // The mission panel opens only when that mission's unlock is 1, and
                // WaveController.missions must have an entry at the new index.
                if (mode == 1)
                {
                    currentMission++;
                    if (currentMission <= 9)
                    {
                        currentMap = 0;
                    }
                    else if (currentMission > 9 && currentMission <= 19)
                    {
                        currentMap = 1;
                    }
                    else if (currentMission > 19 && currentMission <= 29)
                    {
                        currentMap = 2;
                    }
                    else if (currentMission > 29 && currentMission <= 39)
                    {
                        currentMap = 3;
                    }
                    else if (currentMission > 39 && currentMission <= 49)
                    {
                        currentMap = 4;
                    }
                    else if (currentMission > 49 && currentMission <= 59)
                    {
                        currentMap = 5;
                    }
                    else if (currentMission > 59 && currentMission <= 69)
                    {
                        currentMap = 6;
                    }
                    else if (currentMission > 69 && currentMission <= 79)
                    {
                        currentMap = 7;
                    }
                    if (WaveController.missions[currentMission].unlock == 1)
                    {
                        missioninfoPanel.DisplayCampainMode();
                    }
                }
                else if(mode == 3)
                {
                    // After a raid win, raids 19, 39, 59 and 79 pick the odd maps 1, 3, 5 and 7.
                    // Any other raid leaves currentMap unchanged.
                    if (currentMissionRaid == 19)
                    {
                        currentMap = 1;
                    }
                    else if (currentMissionRaid == 39)
                    {
                        currentMap = 3;
                    }
                    else if (currentMissionRaid == 59)
                    {
                        currentMap = 5;
                    }
                    else if (currentMissionRaid == 79)
                    {
                        currentMap = 7;
                    }
                }
                DisplayMap();
                nextmapforwin = 0;
                startPanel.SetActive(false);
                selectMapPanel.SetActive(true);
                worldMapPanel.SetActive(true);
            }
            else
            {
                // Without the win flag, the world map opens with the map picker closed.
                startPanel.SetActive(false);
                worldMapPanel.SetActive(true);
                selectMapPanel.SetActive(false);
            }

            if (winrate >= 3)
            {
                winrate = 0;
                ratePanel.SetActive(true);
            }
        }

        // The gift is not claimable when the scene starts; Delaybtnstart sets this to 1 once the
        // daily timer has run out.
        DataString.cantakedailygift = 0;
        ShopPanel.InitAll();
        ShopRaidPanel.InitAll();
        archivmentPanel.InitArchivment();
        dailyGiftPanel.InitDailyGift();
        DisplaySetting();
        DisplayInfoChar();
        ranads = Random.Range(0, 100);
    }

    /// <summary>
    /// Shows child 0 of the current character model when the rare value of its first selected item
    /// is 2 or more, and hides it otherwise.
    /// </summary>
    public void CheckEffectItem()
    {
        if(WaveController.liecs[DataString.currentChar].itemSelectedChar[0].rare >= 2)
        {
            chars[DataString.currentChar].transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            chars[DataString.currentChar].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the character panel from WaveController.charinfos at DataString.currentChar. The
    /// damage, HP and crit values go through an int cast, which truncates toward zero, so 12.9
    /// shows as 12.
    /// </summary>
    public void DisplayInfoChar()
    {
        levelcharText.text = levelText.text = "Lv." +  WaveController.charinfos[DataString.currentChar].level;
        damageCharText.text = "" + (int)WaveController.charinfos[DataString.currentChar].damage;
        infoCharText.text = WaveController.charinfos[DataString.currentChar].des;
        hpCharText.text = "" + (int)WaveController.charinfos[DataString.currentChar].hp;
        crithitCharText.text = (int)WaveController.charinfos[DataString.currentChar].crithit + "%";
        critrateCharText.text = (int)WaveController.charinfos[DataString.currentChar].critrate + "%";
        nameCharTopText.text = nameCharText.text = WaveController.charinfos[DataString.currentChar].name;
        specialCharImg.sprite = WaveController.wc.specialSps[DataString.currentChar];
        filllevel.fillAmount = WaveController.charinfos[DataString.currentChar].exp / WaveController.charinfos[DataString.currentChar].totalExp;
        // Every other model and avatar is hidden before the current one is shown, so only one
        // character is visible. chars and charAvatars must both cover every character index.
        for (int i = 0; i < chars.Count; i++)
        {
            if(i != DataString.currentChar)
            {
                chars[i].SetActive(false);
                charAvatars[i].SetActive(false);
            }
        }
        CheckEffectItem();
        chars[DataString.currentChar].gameObject.SetActive(true);
        charAvatars[DataString.currentChar].SetActive(true);
        // minindex is five times the character index for characters 0 to 4. Any other index keeps
        // the value from the previous call.
        switch (DataString.currentChar)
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
        // The skill icons come from the current character's sprite set, one sprite for each skill
        // image slot.
        for (int i = 0; i < skillCharImgs.Count; i++)
        {
            skillCharImgs[i].sprite = WaveController.wc.activeSkillSps[DataString.currentChar].itemSprite[i];
        }
    }

    /// <summary>
    /// Turns the badge on when any achievement has reached its total and is not yet marked done. It
    /// checks them in order and stops at the first one found.
    /// </summary>
    public void CheckWarningArchivment()
    {
        warningArchivment.SetActive(false);
        for (int i = 0; i < WaveController.archis.Count; i++)
        {
            if (WaveController.archis[i].numbercurrent >= WaveController.archis[i].total && WaveController.archis[i].done == 0)
            {
                warningArchivment.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Adds amount to the five achievements from i to i + 4 that are not complete. Completed ones are
    /// not raised further, but one step may overshoot total.
    /// </summary>
    public void DoArchivment(int i, int amount)
    {
        for (int j = i; j < i + 5; j++)
        {
            if (WaveController.archis[j].numbercurrent < WaveController.archis[j].total)
            {
                WaveController.archis[j].numbercurrent += amount;
                if (WaveController.archis[j].numbercurrent >= WaveController.archis[j].total)
                {
                    // The warning object may be unassigned; this check lets progress still be
                    // counted in that case.
                    if (warningArchivment != null)
                    {
                        warningArchivment.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds amount to each quest whose index equals i and that is still below its total. Finished
    /// quests are not raised again, but the last step may overshoot: current 8, total 10 and amount
    /// 5 give 13 and show the badge.
    /// </summary>
    public void DoDailyQuest(int i, int amount)
    {
        for (int j = 0; j < WaveController.dqtemps.Count; j++)
        {
            if (i == WaveController.dqtemps[j].index && WaveController.dqtemps[j].current < WaveController.dqtemps[j].total)
            {
                WaveController.dqtemps[j].current += amount;
                if (WaveController.dqtemps[j].current >= WaveController.dqtemps[j].total)
                {
                    if (warningdailyquest != null)
                    {
                        warningdailyquest.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A value of 0 toggles sound and any other value toggles music. A stored 0 becomes 1, and any
    /// other stored value becomes 0. DisplaySetting then applies the change.
    /// </summary>
    public void BtnSound(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            if (DataString.sound == 0)
            {
                DataString.sound = 1;
            }
            else
            {
                DataString.sound = 0;
            }
            
        }
        else
        {
            if (DataString.music == 0)
            {
                DataString.music = 1;
            }
            else
            {
                DataString.music = 0;
            }
        }

        DisplaySetting();
    }

    /// <summary>
    /// A setting of 1 means muted: the button shows offsp and the audio source is muted. Any other
    /// value unmutes the source and shows onsp.
    /// </summary>
    public void DisplaySetting()
    {
        if(DataString.sound == 1)
        {
            btnsound.sprite = offsp;
            SoundController.instance.au.mute = true;
        }
        else
        {
            btnsound.sprite = onsp;
            SoundController.instance.au.mute = false;
        }

        if (DataString.music == 1)
        {
            btnmusic.sprite = offsp;
            bgmusic.mute = true;
        }
        else
        {
            btnmusic.sprite = onsp;
            bgmusic.mute = false;
        }
    }

    /// <summary>
    /// Looks up the skill at minindex + i, so for character 2 the third slot (i = 2) reads
    /// activeSkills[12]. The lock line appears only when the skill's unlock level is above the
    /// character's current level.
    /// </summary>
    public void ClickSkill(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        nameskillInInfoPanelSkill.text = WaveController.activeSkills[minindex + i].name;
        avatarSkill.sprite = skillCharImgs[i].sprite;
        skillInfoText.text = WaveController.activeSkills[minindex + i].des;
        if(WaveController.activeSkills[minindex + i].levelunlock > WaveController.charinfos[DataString.currentChar].level)
        {
            levelunlockInInfoPanelSkill.text = "Level unlock:" + WaveController.activeSkills[minindex + i].levelunlock;
            unlockbouderInInfoPanelSkill.SetActive(true);
        }
        else
        {
            unlockbouderInInfoPanelSkill.SetActive(false);
        }
        skillinfoPanel.SetActive(true);
    }

    /// <summary>
    /// The special ability has no unlock level, so the lock line is always hidden. Its text is
    /// picked by system language from the current character's entry.
    /// </summary>
    public void ClickSpecial()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        nameskillInInfoPanelSkill.text = "Speacial Ability";
        avatarSkill.sprite = specialCharImg.sprite;
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            skillInfoText.text = DataString.SPECIALABIVN[DataString.currentChar];
        }
        else
        {
            skillInfoText.text = DataString.SPECIALABI[DataString.currentChar];
        }
        unlockbouderInInfoPanelSkill.SetActive(false);
        skillinfoPanel.SetActive(true);
    }
}
