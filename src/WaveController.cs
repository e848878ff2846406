using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Game tables and saved state. The static lists are read once a run from Resources/GameData.json,
/// each replaced by its saved value under its DataString key when there is one, shown in the menu's
/// coin and diamond counters, and saved on quit and pause.
/// </summary>
public class WaveController : MonoBehaviour
{
    public static WaveController wc;
    static bool loaded;

    public static List<Mission> missions;
    public static List<CharInfo> charinfos;
    public static List<ActiveSkill> activeSkills;
    public static List<SkillSupport> skillsupports;
    public static List<int> skillsupportselected;
    public static List<DailyGift> dailygifts;
    public static List<DailyQuest> dailyquests;
    public static List<DailyQuest> dqtemps;
    // The text of each quest index, English and Vietnamese.
    public static List<string> dailyquestTexts, dailyquestTextsVN;
    public static List<Archivment> archis;
    public static List<EnemyInfo> enemys;
    public static List<ListItemEquipChar> liecs;
    public static List<Item> items;
    public static List<AllItemInShop> allitemInShop;
    public static List<AllItemInShop> allitemInShopRaid;

    public List<SpriteList> itemSprites;
    public List<SpriteList> activeSkillSps;
    public List<Sprite> specialSps;
    public Sprite selectSp, selectedSp, selectVN, selectedVN;
    public List<int> priceUpgradeWeaponArmor;
    public List<int> priceUpgardeActiveSkill;

    void Awake()
    {
        wc = this;
        JsonData data = JsonMapper.ToObject(Resources.Load<TextAsset>("GameData").text);
        priceUpgradeWeaponArmor = JsonMapper.ToObject<List<int>>(data["priceUpgradeWeaponArmor"].ToJson());
        priceUpgardeActiveSkill = JsonMapper.ToObject<List<int>>(data["priceUpgardeActiveSkill"].ToJson());
        if (loaded)
        {
            return;
        }
        loaded = true;
        dailyquests = JsonMapper.ToObject<List<DailyQuest>>(data["dailyquests"].ToJson());
        dailyquestTexts = JsonMapper.ToObject<List<string>>(data["dailyquestTexts"].ToJson());
        dailyquestTextsVN = JsonMapper.ToObject<List<string>>(data["dailyquestTextsVN"].ToJson());
        enemys = JsonMapper.ToObject<List<EnemyInfo>>(data["enemys"].ToJson());
        allitemInShop = JsonMapper.ToObject<List<AllItemInShop>>(data["allitemInShop"].ToJson());
        allitemInShopRaid = JsonMapper.ToObject<List<AllItemInShop>>(data["allitemInShopRaid"].ToJson());

        DataString.coin = LoadInt(data, DataString.COIN, "coin");
        DataString.diamond = LoadInt(data, DataString.DIAMOND, "diamond");
        DataString.raidpoint = LoadInt(data, DataString.RAIDPOINT, "raidpoint");
        DataString.energy = LoadInt(data, DataString.ENERGY, "energy");
        DataString.bronze = LoadInt(data, DataString.BRONZE, "bronze");
        DataString.silver = LoadInt(data, DataString.SILVER, "silver");
        DataString.gold = LoadInt(data, DataString.GOLD, "gold");
        DataString.scroll = LoadInt(data, DataString.SCROLL, "scroll");
        DataString.gem = LoadInt(data, DataString.GEM, "gem");
        DataString.numberslotUnblock = LoadInt(data, DataString.NUMBERSLOTUNLOCK, "numberslotUnblock");
        DataString.missionpass = LoadInt(data, DataString.MISSIONPASS, "missionpass");
        DataString.currentChar = LoadInt(data, DataString.CURRENTCHAR, "currentChar");
        DataString.currentday = LoadInt(data, DataString.CURRENTDAY, "currentday");
        DataString.bestwave = LoadInt(data, DataString.BESTWAVE, "bestwave");
        DataString.sound = LoadInt(data, DataString.SOUND, "sound");
        DataString.music = LoadInt(data, DataString.MUSIC, "music");
        DataString.totaldailyquestdone = LoadInt(data, DataString.TOTALDAILYQUESTDONE, "totaldailyquestdone");

        missions = LoadList<Mission>(data, DataString.MISSIONINFO, "missions");
        charinfos = LoadList<CharInfo>(data, DataString.CHARINFO, "charinfos");
        activeSkills = LoadList<ActiveSkill>(data, DataString.ACTIVESKILL, "activeSkills");
        skillsupports = LoadList<SkillSupport>(data, DataString.SKILLSUPPORTLIST, "skillsupports");
        skillsupportselected = LoadList<int>(data, DataString.SKILLSUPPORTSELECTED, "skillsupportselected");
        dailygifts = LoadList<DailyGift>(data, DataString.DAILYGIFTINFO, "dailygifts");
        dqtemps = LoadList<DailyQuest>(data, DataString.DAILYQUEST, "dqtemps");
        archis = LoadList<Archivment>(data, DataString.ARCHIVMENTINFO, "archis");
        liecs = LoadList<ListItemEquipChar>(data, DataString.KEY_ITEMSELECTEDCHAR, "liecs");
        items = LoadList<Item>(data, DataString.KEY_ITEM, "items");
    }

    void Start()
    {
        if (MenuController.mc != null)
        {
            MenuController.mc.DisplayResources();
        }
    }

    static int LoadInt(JsonData data, string key, string name)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return (int)data[name];
    }

    static List<T> LoadList<T>(JsonData data, string key, string name)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return JsonMapper.ToObject<List<T>>(PlayerPrefs.GetString(key));
        }
        return JsonMapper.ToObject<List<T>>(data[name].ToJson());
    }

    /// <summary>
    /// Five different quests of the pool, progress zeroed.
    /// </summary>
    public void RandomDailyQuest()
    {
        List<DailyQuest> pool = new List<DailyQuest>(dailyquests);
        dqtemps.Clear();
        for (int i = 0; i < 5; i++)
        {
            int r = UnityEngine.Random.Range(0, pool.Count);
            DailyQuest dq = new DailyQuest();
            dq.index = pool[r].index;
            dq.total = pool[r].total;
            dqtemps.Add(dq);
            pool.RemoveAt(r);
        }
    }

    void SaveData()
    {
        PlayerPrefs.SetInt(DataString.COIN, DataString.coin);
        PlayerPrefs.SetInt(DataString.DIAMOND, DataString.diamond);
        PlayerPrefs.SetInt(DataString.RAIDPOINT, DataString.raidpoint);
        PlayerPrefs.SetInt(DataString.ENERGY, DataString.energy);
        PlayerPrefs.SetInt(DataString.BRONZE, DataString.bronze);
        PlayerPrefs.SetInt(DataString.SILVER, DataString.silver);
        PlayerPrefs.SetInt(DataString.GOLD, DataString.gold);
        PlayerPrefs.SetInt(DataString.SCROLL, DataString.scroll);
        PlayerPrefs.SetInt(DataString.GEM, DataString.gem);
        PlayerPrefs.SetInt(DataString.NUMBERSLOTUNLOCK, DataString.numberslotUnblock);
        PlayerPrefs.SetInt(DataString.MISSIONPASS, DataString.missionpass);
        PlayerPrefs.SetInt(DataString.CURRENTCHAR, DataString.currentChar);
        PlayerPrefs.SetInt(DataString.CURRENTDAY, DataString.currentday);
        PlayerPrefs.SetInt(DataString.BESTWAVE, DataString.bestwave);
        PlayerPrefs.SetInt(DataString.SOUND, DataString.sound);
        PlayerPrefs.SetInt(DataString.MUSIC, DataString.music);
        PlayerPrefs.SetInt(DataString.TOTALDAILYQUESTDONE, DataString.totaldailyquestdone);

        PlayerPrefs.SetString(DataString.MISSIONINFO, JsonMapper.ToJson(missions));
        PlayerPrefs.SetString(DataString.CHARINFO, JsonMapper.ToJson(charinfos));
        PlayerPrefs.SetString(DataString.ACTIVESKILL, JsonMapper.ToJson(activeSkills));
        PlayerPrefs.SetString(DataString.SKILLSUPPORTLIST, JsonMapper.ToJson(skillsupports));
        PlayerPrefs.SetString(DataString.SKILLSUPPORTSELECTED, JsonMapper.ToJson(skillsupportselected));
        PlayerPrefs.SetString(DataString.DAILYGIFTINFO, JsonMapper.ToJson(dailygifts));
        PlayerPrefs.SetString(DataString.DAILYQUEST, JsonMapper.ToJson(dqtemps));
        PlayerPrefs.SetString(DataString.ARCHIVMENTINFO, JsonMapper.ToJson(archis));
        PlayerPrefs.SetString(DataString.KEY_ITEMSELECTEDCHAR, JsonMapper.ToJson(liecs));
        PlayerPrefs.SetString(DataString.KEY_ITEM, JsonMapper.ToJson(items));
        PlayerPrefs.Save();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveData();
        }
    }
}
