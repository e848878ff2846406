/*
 * Holds the game's shared state and text as static fields and constants, so callers read and
 * change it through the class without an instance. The static ints are live values such as
 * currencies and daily gift progress that other classes update in place, as DailyGiftPanel and
 * IAPPanel do with coin, diamond, currentday and cantakedailygift. The key constants name saved
 * values; TIMEDAILY is the PlayerPrefs key under which DateTimeUtils stores the next daily gift
 * time. The rest are display strings and lookup arrays.
 */
using UnityEngine;
public class DataString : MonoBehaviour {
    public static int coin, diamond, energy, bronze, silver, gold,  scroll, gem, numberslotUnblock, currentChar;
    /// <summary>
    /// currentday is 1-based: day n is read as dailygifts[n - 1]. cantakedailygift is used as a
    /// flag, 1 meaning a claim is allowed and 0 meaning it is blocked.
    /// </summary>
    public static int missionpass, currentday, cantakedailygift, bestwave;
    public static int sound, music;
    /// <summary>
    /// Eight names, each repeated for two consecutive indexes, so indexes 0 and 1 both give Darkess
    /// Jungle and 6 and 7 give Coming Soon.
    /// </summary>
    public static string[] NAMEMAP = { "Darkess Jungle", "Darkess Jungle", "City Of Death","City Of Death", "Fallen Dungeon", "Fallen Dungeon", "Coming Soon", "Coming Soon" };
    public static int raidpoint;
    public static int totaldailyquestdone;
    /// <summary>
    /// Each key's value is its constant name in lower case without underscores. COIN and DIAMOND
    /// match the reward names that DailyGiftPanel switches on, though that code compares string
    /// literals rather than these constants.
    /// </summary>
    public  const string  USERNAME = "username";
    public  const string  COIN = "coin";
    public  const string  RAIDPOINT = "raidpoint";
    public  const string  DIAMOND = "diamond";
    public  const string  ENERGY = "energy";
    public  const string  BRONZE = "bronze";
    public  const string  SILVER = "silver";
    public  const string  GOLD = "gold";
    public  const string  SCROLL = "scroll";
    public  const string  GEM = "gem";
    public  const string  NUMBERSLOTUNLOCK = "numberslotunlock";
    public  const string  KEY_ITEM = "keyitem";
    public  const string  KEY_ITEMSELECTEDCHAR = "keyitemselectedchar"; 
    public  const string  MISSIONPASS = "missionpass";
    public  const string  MISSIONINFO = "missioninfo";
    public  const string  ARCHIVMENTINFO = "archivmentinfo";
    public  const string  DAILYGIFTINFO = "dailygiftinfo";
    public  const string  CURRENTCHAR = "currentchar";
    public  const string  CHARINFO = "charinfo";
    public  const string  CURRENTDAY = "currentday";  
    public  const string  TOTALTIMEWHENOUT = "totaltimewhenout";
    /// <summary>
    /// The next claim time is stored under this key as year#month#day#hour#minute#second.
    /// </summary>
    public  const string  TIMEDAILY = "timedaily";
    public  const string  BESTWAVE = "bestwave";
    public  const string  ITEMSUPPORTLIST = "itemsupportlist";
    public  const string  ITEMSUPPORTSELECTED = "itemsupportselected";
    public  const string  SKILLSUPPORTLIST = "skillsupportlist";
    public  const string  SKILLSUPPORTSELECTED = "skillsupportselected";
    public  const string  ACTIVESKILL = "activeskill";
    public  const string  UNLOCKMISSIONRAID = "unlockmissionraid";
    public  const string  SOUND = "sound";
    public  const string  MUSIC = "music";
    public const string DAILYQUEST = "dailyquest";
    public const string TOTALDAILYQUESTDONE = "totaldailyquestdone";
    /// <summary>
    /// Display texts start here.
    /// </summary>
    public  const string  COMMINGSOON = "Comming Soon";
    public  const string  COMMINGSOONVN = "SẮP CÓ";
    public  const string  SELECT    = "SELECT";
    public  const string  SELECTED = "SELECTED";
    public  const string  SELECTONE  = "SELECT ONE";
    public  const string  SELECTONEVN  = "CHỌN MỘT";
    public  const string  NOTENOUGH = "NOT ENOUGH";
    public  const string  NOTENOUGHVN  = "KHÔNG ĐỦ";
       
    /// <summary>
    /// The 4 slots and 29 diamonds are fixed in the text, so a change to the unlock size or cost
    /// has to be repeated here.
    /// </summary>
    public  const string  CONFIRMUNLOCKSLOT   = "DO YOU WANT TO UNLOCK 4 SLOTS WITH 29 DIAMOND";
    public  const string  CONFIRMCHANGEEQUIP  = "DO YOU WANT TO CHANGE EQUIPMENT. CURRENT EQUIPMENT WILL BE DESTROY AND REPLACE BY NEW EQUIPMENT?";
    public  const string  CONFIRMCHANGEEQUIPVN    = "BẠN CÓ MUỐN THAY ĐỔI TRANG BỊ? TRANG BỊ HIỆN TẠI SẼ BỊ PHÁ HỦY VÀ THAY THẾ BẰNG TRANG BỊ MỚI!";
    public  const string  CONFIRMEQUIP        = "DO YOU WANT TO EQUIP THIS EQUIPMENT?";
    public  const string  CONFIRMEQUIPVN  = "BẠN CÓ MUỐN TRANG BỊ VẬT PHẨM NÀY?";
    public  const string  EQUIPWRONGCHAR      = "THE CHARACTER CAN NOT EQUIP THIS EQUIPMENT";
    public  const string  EQUIPWRONGCHARVN     = "NHÂN VẬT KHÔNG THỂ TRANG BỊ VẬT PHẨM NÀY";
    public  const string  CANNOTEQUIP         = "CAN NOT EQUIP THIS ITEM";
    public  const string  CANNOTEQUIPVN         = "KHÔNG THỂ DÙNG VẬT PHẨM NÀY";
    public  const string  CANNOTADDEFFECT     = "CAN NOT ADD EFFECT THIS ITEM";
    public  const string  CANNOTADDEFFECTVN     = "KHÔNG TĂNG HIỆU QUẢ";
    public  const string  CANNOTUPGRADE       = "CAN NOT UPGRADE THIS ITEM";
    public  const string  CANNOTUPGRADEVN       = "KHÔNG THỂ NÂNG CẤP VẬT PHẨM NÀY";
    public  const string  SUCCESS             = "SUCCESS";
    public  const string  SUCCESSVN             = "THÀNH CÔNG";
    public  const string  FAIL                = "FAIL";
    public  const string  FAILVN                  = "THẤT BẠI";
    public  const string  CURRENTCER          = "CURRENT RATE";
    public  const string  CURRENTCERVN          = "TỈ LỆ HIỆN TẠI";
    public  const string  MAXLEVEL            = "MAX";
    public  const string  NEXTLEVEL           = "UPGRADDE TO LEVEL";
    public  const string  NEXTLEVELVN           = "NÂNG CẤP LÊN CẤP ĐỘ";
    public  const string  INSCRESTATIC        = "INCREASE STATISTIC";
    public  const string  UNLOCKWARNING       = "YOU MUST PASS MISSION REQUIRE TO UNLOCK";
    public  const string  UNLOCKWARNINGVN      = "BẠN PHẢI QUA NHIỆM VỤ ĐỂ MỞ KHÓA";
    public  const string  WARNINGSLOT         = "INVENTORY IS FULL";
    public  const string  WARNINGSLOTVN        = "HÒM ĐỒ ĐÃ ĐẦY";
    /// <summary>
    /// DailyGiftPanel shows this whenever a claim is refused, whether the flag is 0 or the day is
    /// already done.
    /// </summary>
    public  const string  NOGIFT              = "DAILY GIFT NOT AVAILABLE";
    public  const string  NOGIFTVN   = "BẠN ĐÃ NHẬN QUÀ RỒI!";
    public  const string  WARNINGFULLCANSELECT = "YOU ONLY CAN SELECT 3";
    public  const string  WARNINGFULLCANSELECTVN = "BẠN CHỈ CÓ THỂ CHỌN 3";
    public  const string  WARNINGNOITEM       = "DON'T HAVE ITEM";
    public  const string  WARNINGNOITEMVN       = "KHÔNG CÓ VẬT PHẨM";
    public  const string  CHECKINTERNET       = "PLEASE TRY AGAIN LATER, GOOD LUCK!";
    public  const string  CHECKINTERNETVN       = "VUI LÒNG THỬ LẠI SAU, CHÚC MAY MẮN!";
    /// <summary>
    /// Each set name is the first word of the matching NAMEITEM entry, in the same order, so FRONZE
    /// through CHAOS line up with NAMEITEM indexes 0 to 7.
    /// </summary>
    public  const string  FRONZE    = "Fronze";
    public  const string  FIRE      = "Fire";
    public  const string  FALLEN    = "Fallen";
    public  const string  DARKNESS  = "Darkness";
    public  const string  UNDEAD    = "Undead";
    public  const string  RAGNAROK  = "Ragnarok";
    public  const string  INTERNAL  = "Internal";
    public  const string  CHAOS     = "Chaos";
    /// <summary>
    /// FIST, SPEAR, NECKLACE and ARMOR equal the four TYPEITEM entries, in that order; SWORD and
    /// HAMMER have no TYPEITEM entry.
    /// </summary>
    public  const string  FIST      = "Fist" ;
    public  const string  SPEAR     = "Spear";
    public  const string  SWORD     = "Sword" ;
    public  const string  HAMMER    = "Hammer";
    public  const string  DB        = "DB";
    public  const string  NECKLACE  = "Necklace";
    public  const string  ARMOR     = "Armor";
    public static string[] TYPEITEM = { "Fist", "Spear", "Necklace", "Armor" };
    public static string[] NAMEITEM = { "Fronze", "Fire Dragon's", "Fallen Angel's", "Darkness","Undead's", "Ragnarok", "Internal Flame", "Chaos Earth" };
    /// <summary>
    /// SPECIALABI and SPECIALABIVN are parallel, with five entries each, so one index gives the
    /// same ability in both languages; index 0 means no ability.
    /// </summary>
    public static string[] SPECIALABI = { "NONE", "DECREASES 15% SPECIAL SKILL’S COOLDOWN TIME.", "REVIVES 1 ONE TIME AFTER DIED (WITH 40% OF ALL STATS)", "COMING SOON" ,"COMING SOON" };
    public static string[] SPECIALABIVN = { "KHÔNG", "Giảm 15% thời gian hồi kỹ năng đặc biệt.", "Hồi sinh 1 lần sau khi chết ( với 40% chỉ số )", "SẮP CÓ", "SẮP CÓ" };
    /// <summary>
    /// EFFECTNAME and EFFECTNAMEVN are parallel, with six entries each, so an index valid for one
    /// is valid for the other.
    /// </summary>
    public static string[] EFFECTNAME = { "DECREASES 25% ENEMY’S DEF BY NORMAL ATTACK", "STUNS THE ENEMY BY NORMAL ATTACK (45% CHANCE)",  "DECREASES 15% SKILL’S COOLDOWN TIME", "INCREASES 10% DAMAGE BY NORMAL ATTACK", "DECREASE 25% ENEMY’S ATTACK SPEED BY NORMAL ATTACK", "DECREASE 15% ENEMY’S DAMAGE BY NORMAL ATTACK" };
    public static string[] EFFECTNAMEVN = { "Giảm 25% phòng thủ của địch với đòn đánh thường", "Gây choáng kẻ địch với đòn đánh thường ( 45% )", "Giảm 15% thời gian hồi chiêu", "tăng 10% sát thương ", "Giảm 25% tốc đánh đối phương bằng đòn đánh thường","Giảm 15% sát thương của kẻ địch bằng đòn đánh thường"};
}
