using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene in code, as Unity would load the scene file. Every script's
/// serialized fields that the scene file would fill are filled here: objects and widgets as children
/// named after the field, placeholder art, lists to the counts the scripts' indices need, and the
/// scene's one instance of each panel or manager where a field names its type.
/// </summary>
public static partial class Scenes
{
    /// <summary>Lists hold this many entries unless Counts names the field.</summary>
    const int DefaultCount = 5;

    static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        ["maps"] = 8, ["bgSprite"] = 8, ["HPIF"] = 15, ["DamageIF"] = 15, ["LevelIF"] = 15, ["nameeIF"] = 6, ["numbereIF"] = 6,
        ["tutImgs"] = 3, ["itemSprites"] = 10, ["itemSprite"] = 24, ["bdgs"] = 0, ["GridShop"] = 8, ["GridShopRaid"] = 7, ["srs"] = 9,
        ["pageItem"] = 6, ["ShopRaidPanel.srs"] = 7, ["ShopRaidPanel.TabShop"] = 3, ["inventorySlots"] = 48, ["allBtn"] = 2, ["btnhilightSp"] = 2, ["btnnormalSp"] = 2, ["itemselectedImgs"] = 3, ["levelitemselectedTexts"] = 3,
    };

    /// <summary>Children that the scripts reach by index (transform.GetChild), by the field's name.</summary>
    static readonly Dictionary<string, Type[]> Children = new Dictionary<string, Type[]>
    {
        ["chars"] = new[] { typeof(Image) }, ["tutImgs"] = new[] { typeof(Image), typeof(Image) },
        ["maps"] = Enumerable.Repeat(typeof(MissionPoint), 10).ToArray(), ["dialog"] = new[] { typeof(Button), typeof(Button) },
        ["ratePanel"] = new[] { typeof(Button), typeof(Button) },
        ["charDisplays"] = new[] { typeof(GameObject), typeof(GameObject) },
        ["displayitemselectedImg"] = new[] { typeof(Image) }, ["displayitemneedselectImg"] = new[] { typeof(Image) },
    };

    /// <summary>GameObject fields and scripts' own objects that start hidden (panels, overlays, warnings, effects); the others are shown.</summary>
    static readonly Regex HiddenAtStart = new Regex("(?i)(?<!start)panel|warning|canvas|confirm|^TableTestE$|^InfoNewitem$|(?<!selectmission)effect(?!btn)|^tutImgs|^maps|^dialog$");

    /// <summary>Objects that hide themselves once their clip has played, as their prefabs do.</summary>
    static readonly HashSet<string> HideAfterClip = new HashSet<string> { "warningCanvas", "levelupeffect" };

    /// <summary>GameObject fields that are a picture in the scene (a badge, a tick): they carry an Image, so `show` lists them.</summary>
    static readonly HashSet<string> Pictures = new HashSet<string> { "doneObj", "warningDailygift", "warningdailyquest", "warningArchivment" };

    /// <summary>Fields whose object sits inside another field's object of the same script.</summary>
    static readonly Dictionary<string, string> Inside = new Dictionary<string, string>
    {
        ["warningText"] = "warningCanvas",
        ["mapnameText"] = "worldMapPanel", ["levelcharText"] = "worldMapPanel", ["damageCharText"] = "worldMapPanel",
        ["crithitCharText"] = "worldMapPanel", ["critrateCharText"] = "worldMapPanel", ["hpCharText"] = "worldMapPanel",
        ["infoCharText"] = "worldMapPanel", ["nameCharText"] = "worldMapPanel", ["levelText"] = "worldMapPanel",
        ["nameCharTopText"] = "worldMapPanel", ["maps"] = "selectMapPanel",
        ["btnStart"] = "startPanel", ["btnQuit"] = "startPanel", ["btnshare"] = "startPanel", ["btnrate"] = "startPanel",
        ["nameeIF"] = "TableTestE", ["numbereIF"] = "TableTestE", ["HPIF"] = "TableTestE", ["DamageIF"] = "TableTestE", ["LevelIF"] = "TableTestE",
        ["pageItem"] = "inventoryPanel", ["inventorySlots"] = "pageItem", ["descriptionText"] = "selectconfirmPanel", ["needsellImg"] = "sellconfirmPanel", ["sliderBouder"] = "sellconfirmPanel",
        ["coinreciveText"] = "sellconfirmPanel", ["numberneedsellText"] = "sellconfirmPanel", ["slider"] = "sliderBouder", ["numberText"] = "itemImg", ["iteminfoImg"] = "infoItemPanel",
        ["bouderiteminfo"] = "infoItemPanel", ["nameiteminfoText"] = "infoItemPanel", ["damageiteminfoText"] = "infoItemPanel", ["hpiteminfoText"] = "infoItemPanel",
        ["crithititeminfoText"] = "infoItemPanel", ["critrateiteminfoText"] = "infoItemPanel", ["descriptioniteminfoText"] = "infoItemPanel",
        ["btnsound"] = "settingPanel", ["btnmusic"] = "settingPanel", ["skillInfoText"] = "skillinfoPanel", ["avatarSkill"] = "skillinfoPanel",
        ["nameskillInInfoPanelSkill"] = "skillinfoPanel", ["unlockbouderInInfoPanelSkill"] = "skillinfoPanel", ["levelunlockInInfoPanelSkill"] = "unlockbouderInInfoPanelSkill",
        ["itemnewImg"] = "InfoNewitem", ["nameitemnewText"] = "InfoNewitem", ["damagenewItemText"] = "InfoNewitem", ["hpnewItemText"] = "InfoNewitem",
        ["crithitnewItemText"] = "InfoNewitem", ["critratenewItemText"] = "InfoNewitem",
        ["srdailyquest"] = "dailyquestPanel", ["btnget2Diamond"] = "dailyquestPanel",
        ["srs"] = "TabShop", ["GridShop"] = "srs", ["GridShopRaid"] = "srs",
    };

    /// <summary>Where a list's entries sit in another list's entries when not shared out in order: the
    /// shops' scroll views in their tabs (weapon sub-tabs in the weapon tab, each other grid in a tab of its own).</summary>
    static readonly Dictionary<string, int[]> InsideEntries = new Dictionary<string, int[]>
    {
        ["ShopPanel.srs"] = new[] { 0, 1, 1, 1, 1, 1, 2, 3, 4 }, ["ShopRaidPanel.srs"] = new[] { 0, 0, 0, 0, 0, 1, 2 },
    };

    /// <summary>Fields that the scene file leaves empty: the script sets them itself.</summary>
    static readonly HashSet<string> Unset = new HashSet<string> { "asbcurrent", "bouderIap" };

    /// <summary>The day's quests in the daily quest panel, one per WaveController.dqtemps entry.</summary>
    const int DailyQuests = 5;

    /// <summary>Support-skill entries: no field names them; the mission panel holds one per WaveController.skillsupports entry.</summary>
    const int SkillSupports = 6;

    /// <summary>The diamond shop's packs in the IAP panel's tabs: tab, price in diamonds, number received, item
    /// type and sprite (tab 0 coins; tab 2 bronze, silver, gold; tab 3 scrolls, gems).</summary>
    static readonly (int tab, int price, int number, int type, int sprite)[] IapPacks =
    {
        (0, 10, 1000, 0, 0), (0, 25, 3000, 0, 0), (0, 50, 7000, 0, 0),
        (2, 5, 20, 7, 0), (2, 10, 20, 7, 1), (2, 15, 20, 7, 2), (3, 10, 5, 8, 0), (3, 15, 5, 9, 0),
    };

    /// <summary>Fields that name a prefab the script instantiates: built once, kept out of the scene.</summary>
    static readonly HashSet<string> Prefabs = new HashSet<string> { "bdg", "ibis", "bda" };

    static readonly Dictionary<Type, Component> single = new Dictionary<Type, Component>();
    static readonly HashSet<object> filled = new HashSet<object>();

    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Gameplay"] = Gameplay;
    }

    static void MainMenu()
    {
        Begin();
        Root<WaveController>(true);
        Root<SoundController>(true);
        var menu = Root<MenuController>(true);
        foreach (var panel in new[] { typeof(ShopPanel), typeof(ShopRaidPanel), typeof(DailyGiftPanel), typeof(InventoryController),
                                      typeof(MissionInfoPanel), typeof(ArchivmentPanel), typeof(IAPPanel) })
            Child(menu.gameObject, panel.Name, panel, false);
        Child(menu.gameObject, nameof(DialogTHoatGame), typeof(DialogTHoatGame), true);
        for (int i = 0; i < SkillSupports; i++)
            ((SkillSupportBouder)Child(single[typeof(MissionInfoPanel)].gameObject, "skillsupports" + i, typeof(SkillSupportBouder), true)).index = i;
        FillAll();
        for (int i = 0; i < DailyQuests; i++)
            ((BouderDailyQuest)Child(menu.srdailyquest.gameObject, "dailyquest" + i, typeof(BouderDailyQuest), true)).index = i;
        // Each map's mission points, ten missions a map.
        for (int m = 0; m < menu.maps.Count; m++)
            for (int i = 0; i < menu.maps[m].transform.childCount; i++)
                menu.maps[m].transform.GetChild(i).gameObject.GetComponent<MissionPoint>().mission = m * 10 + i;
        var iap = (IAPPanel)single[typeof(IAPPanel)];
        foreach (var (tab, price, number, type, sprite) in IapPacks)
        {
            var pack = (BouderIAP)Child(iap.TabIAP[tab], "pack" + iap.TabIAP[tab].transform.childCount, typeof(BouderIAP), true);
            pack.price = price; pack.numberrecive = number; pack.typeitem = type; pack.indexSprite = sprite;
        }
        FillAll();
    }

    static void Begin()
    {
        single.Clear();
        filled.Clear();
    }

    static T Root<T>(bool active) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(active);
        return (T)Add(go, typeof(T));
    }

    static Component Add(GameObject go, Type type)
    {
        var c = go.AddComponent(type);
        if (c is Button) go.AddComponent<Image>();
        if (c is MonoBehaviour && !single.ContainsKey(type)) single[type] = c;
        return c;
    }

    static Component Child(GameObject parent, string name, Type type, bool active)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(active);
        return type == typeof(GameObject) ? null : Add(go, type);
    }

    /// <summary>Fills every script of the scene, the ones added while filling too.</summary>
    static void FillAll()
    {
        for (bool more = true; more;)
        {
            more = false;
            foreach (var go in Engine.Objects.ToList())
                foreach (var c in go.GetComponents<MonoBehaviour>())
                    if (filled.Add(c)) { Fill(c, go); more = true; }
        }
    }

    static IEnumerable<FieldInfo> Serialized(Type type)
    {
        for (var t = type; t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                    yield return f;
    }

    /// <summary>Fills the null serialized fields of a script or a serializable holder of art: plain
    /// objects and Inside's holders first, so that widgets can be put inside them.</summary>
    static void Fill(object target, GameObject owner, string prefix = "")
    {
        foreach (var f in Serialized(target.GetType()).OrderBy(f => f.FieldType != typeof(GameObject) && !Inside.ContainsValue(f.Name)))
        {
            if (Unset.Contains(f.Name)) continue;
            var value = f.GetValue(target);
            if (f.FieldType == typeof(string))
            {
                if (string.IsNullOrEmpty((string)value) && f.GetCustomAttribute<SpineAnimation>() != null)
                    f.SetValue(target, f.Name == "adventAnimation" ? "appear" : f.Name == "idleAnimation" ? "idle" : f.Name);
                continue;
            }
            var holder = Inside.TryGetValue(f.Name, out var p) ? target.GetType().GetField(p)?.GetValue(target) : null;
            var parent = ObjectOf(holder) ?? owner;
            bool isList = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
            var element = isList ? f.FieldType.GetGenericArguments()[0] : null;
            if (value == null && isList && Makes(element))
                f.SetValue(target, value = Activator.CreateInstance(f.FieldType));
            if (isList && value is IList list && list.Count == 0)
            {
                int n = Counts.TryGetValue(target.GetType().Name + "." + f.Name, out var c) || Counts.TryGetValue(f.Name, out c) ? c : DefaultCount;
                for (int i = 0; i < n; i++) list.Add(Make(element, f.Name, prefix + f.Name + i, Within(target, f.Name, i, n) ?? parent, true));
            }
            else if (value == null) f.SetValue(target, Make(f.FieldType, f.Name, prefix + f.Name, parent, false));
        }
    }

    /// <summary>The holder of entry i of n when a list sits inside another list: as InsideEntries says, else shared out in order (slots in pages).</summary>
    static GameObject Within(object target, string field, int i, int n)
    {
        if (!Inside.TryGetValue(field, out var p) || !(target.GetType().GetField(p)?.GetValue(target) is IList holders) || holders.Count == 0) return null;
        var holder = holders[InsideEntries.TryGetValue(target.GetType().Name + "." + field, out var at) ? at[i] : i * holders.Count / n];
        return ObjectOf(holder);
    }

    /// <summary>The object a field's value stands for: the object itself, or a component's object; else null.</summary>
    public static GameObject ObjectOf(object value)
    {
        return value as GameObject ?? (value as Component)?.gameObject;
    }

    static bool Makes(Type type)
    {
        return type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)
            || (type.IsClass && type.Assembly == typeof(WaveController).Assembly && HoldsArt(type));
    }

    /// <summary>A value for a field or list entry of this type: null where the scene file would hold none.</summary>
    static object Make(Type type, string field, string name, GameObject parent, bool inList)
    {
        if (!Makes(type)) return null;
        if (type == typeof(Sprite)) return new Sprite(name);
        if (type == typeof(AudioClip)) return new AudioClip(name);
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.SetActive(!HiddenAtStart.IsMatch(name));
            if (HideAfterClip.Contains(name)) { go.AddComponent<Animator>(); go.AddComponent<DestroyUnit>().anim = go.GetComponent<Animator>(); }
            if (Pictures.Contains(field)) go.AddComponent<Image>().sprite = new Sprite(name);
            if (Children.TryGetValue(field, out var kids))
                for (int i = 0; i < kids.Length; i++) Child(go, name + "." + i, kids[i], true);
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (!inList && single.TryGetValue(type, out var one) && !Prefabs.Contains(name)) return one;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return ((GameObject)Make(typeof(GameObject), field, name, parent, inList)).transform;
            var c = Child(parent, name, type, !typeof(MonoBehaviour).IsAssignableFrom(type) || !HiddenAtStart.IsMatch(name));
            if (Prefabs.Contains(name)) { Fill(c, c.gameObject); filled.Add(c); Engine.Prefab(c.gameObject); single.Remove(type); }
            return c;
        }
        var holder = Activator.CreateInstance(type);
        Fill(holder, parent, name + ".");
        return holder;
    }

    static bool HoldsArt(Type type)
    {
        return Serialized(type).Any(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)
            || (f.FieldType.IsGenericType && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0])));
    }
}
