/*
 * Keeps the player's settings, progress counters and ad timing in Unity PlayerPrefs behind static
 * getters and setters. Each getter reads its key from PlayerPrefs on every call and copies the
 * result into a private static field, so stored data, not the field's initializer, decides what
 * callers see. Setters either overwrite a value or, for coins, stars, hints, star level and part
 * unlocks, read the stored value, adjust it and write it back. The enter-game flag is the one
 * value held only in memory, and the interstitial-ad timer keeps a text timestamp that is compared
 * against the current time.
 */
using UnityEngine;
using System;
public class PlayerAccountDB
{

    /// <summary>
    /// These fields mirror PlayerPrefs keys only; every getter overwrites its field from storage
    /// before returning, so their initial values are never returned.
    /// </summary>
    private static int m_SettingSound = 0;
    private static int m_SettingMusic = 0;
    private static int m_SettingVibrate = 0;
    public static int GetSettingSound
    {
        get
        {
            // A missing key yields 1, so sound counts as on until something stores another value;
            // music and vibrate use the same default.
            m_SettingSound = PlayerPrefs.GetInt("SettingSound",1);
            return m_SettingSound;
        }
    }
    public static void SetSettingSound(int v)
    {
        m_SettingSound = v;
        PlayerPrefs.SetInt("SettingSound",v);
    }
    public static int GetSettingMusic
    {
        get
        {
            m_SettingMusic = PlayerPrefs.GetInt("SettingMusic",1);
            return m_SettingMusic;
        }
    }
    public static void SetSettingMusic(int v)
    {
        m_SettingMusic = v;
        PlayerPrefs.SetInt("SettingMusic",v);
    }
    public static int GetSettingVibrate
    {
        get
        {
            m_SettingVibrate = PlayerPrefs.GetInt("SettingVibrate",1);
            return m_SettingVibrate;
        }
    }
    public static void SetSettingVibrate(int v)
    {
        m_SettingVibrate = v;
        PlayerPrefs.SetInt("SettingVibrate",v);
    }



    //成就部分用到的
    private static long m_AllCoin = 0;
    private static int m_AllStarCount = 0;

    //成就总金币
    public static long GetAllCoin
    {
        get
        {
            // The total is kept as a string because PlayerPrefs has no long type; long.Parse
            // throws a FormatException if the stored text is not an integer.
            m_AllCoin = long.Parse(PlayerPrefs.GetString("AllCoin","0"));
            return m_AllCoin;
        }
    }
    //设置金币
    public static void SetAllCoin(long num)
    {
        // The argument is a change, not a new total: the stored total is reread, the change is
        // added, and the sum is written back.
        m_AllCoin = GetAllCoin;
        m_AllCoin += num;
        // Totals below zero are raised to zero, e.g. stored 50 plus -80 gives -30, which is saved
        // as 0.
        if (m_AllCoin < 0)
        {
            m_AllCoin = 0;
        }
        PlayerPrefs.SetString("AllCoin", m_AllCoin.ToString());
    }
    //成就总星星数
    public static int GetAllStarCount
    {
        get
        {
            m_AllStarCount = PlayerPrefs.GetInt("AllStarCount", 0);
            return m_AllStarCount;
        }
    }
    //设置星星数量
    public static void SetAllStarCount(int num)
    {
        // Stars follow the coin pattern: reread the stored count, add the signed change, clamp at
        // zero and save.
        m_AllStarCount = GetAllStarCount;
        m_AllStarCount += num;
        if (m_AllStarCount < 0)
        {
            m_AllStarCount = 0;
        }
        PlayerPrefs.SetInt("AllStarCount", m_AllStarCount);
    }
    static int m_CurrentStarLevel = 1;
    //返回当前landmark等级
    public static int GetCurrentStarLevel
    {
        get
        {
            m_CurrentStarLevel = PlayerPrefs.GetInt("CurrentStarLevel", 1);
            return m_CurrentStarLevel;
        }
    }
    //设置当前landmark等级
    public static void SetCurrentStarLevel()
    {
        // Each call raises the level by one from the stored value, starting from 1 if nothing is
        // stored, and caps it at 7, so a stored 7 stays 7.
        m_CurrentStarLevel = GetCurrentStarLevel;
        m_CurrentStarLevel++;
        if (m_CurrentStarLevel > 7)
        {
            m_CurrentStarLevel = 7;
        }
        PlayerPrefs.SetInt("CurrentStarLevel", m_CurrentStarLevel);
    }
    //所有Hint数量
    public static int GetAllHintCount
    {
        get
        {
            m_AllHintCount = PlayerPrefs.GetInt("AllHintCount", 0);
            return m_AllHintCount;
        }
    }

    //设置当前提示数量
    public static void SetAllHintCount(int v)
    {
        // The argument is added to the stored hint count, so negative values spend hints; the
        // result is clamped at zero before saving.
        m_AllHintCount = GetAllHintCount;
        m_AllHintCount += v;
        if (m_AllHintCount < 0)
        {
            m_AllHintCount = 0;
        }
        PlayerPrefs.SetInt("AllHintCount", m_AllHintCount);
    }
    private static int m_AllHintCount = 0;
    private static int m_FristEnterGame = 0;
    //判断哪个物品需要引导_____0是水果, 1是动物    2是食物   3是食物四宫格   4动物和水果
    public static int GetFristEnterGame
    {
        get
        {
            m_FristEnterGame = PlayerPrefs.GetInt("FristEnterGame", 0);
            return m_FristEnterGame;
        }
    }
    //设置判断哪个物品需要引导_____0是水果, 1是动物    2是食物  
    public static void SetFristEnterGame(int v)
    {
        m_FristEnterGame = v;
        PlayerPrefs.SetInt("FristEnterGame", v);
    }
    private static int m_PlayGameType = 0;
    //判断玩家玩哪个游戏类型_____0是水果, 1是动物    2是食物   3是Four   4是动物和水果
    public static int GetPlayGameType
    {
        get
        {
            // A missing key yields 1, not 0, so the mode coded 1 is selected until another value
            // is stored.
            m_PlayGameType = PlayerPrefs.GetInt("PlayGameType", 1);
            return m_PlayGameType;
        }
    }
    //判断玩家玩哪个游戏类型_____0是水果, 1是动物    2是食物  3是Four
    public static void SetPlayGameType(int v)
    {
        m_PlayGameType = v;
        PlayerPrefs.SetInt("PlayGameType", v);
    }
    //Fruit里面最高的关卡
    static int m_FruitMaxFinishLevel = 0;
    public static int GetFruitMaxFinishLevel
    {
        get
        {
            // The setters for these per-mode levels overwrite the stored value without comparing,
            // so a lower number replaces a higher one.
            m_FruitMaxFinishLevel = PlayerPrefs.GetInt("FruitMaxFinishLevel", 0);
            return m_FruitMaxFinishLevel;
        }
    }
    public static void SetFruitMaxFinishLevel(int v)
    {
        m_FruitMaxFinishLevel = v;
        PlayerPrefs.SetInt("FruitMaxFinishLevel", v);
    }
    //记录animal完成的关卡
    static int m_AnimalMaxFinishLevel = 0;
    public static int GetAnimalMaxFinishLevel
    {
        get
        {
            m_AnimalMaxFinishLevel = PlayerPrefs.GetInt("AnimalMaxFinishLevel", 0);
            return m_AnimalMaxFinishLevel;
        }
    }
    public static void SetAnimalMaxFinishLevel(int v)
    {
        m_AnimalMaxFinishLevel = v;
        PlayerPrefs.SetInt("AnimalMaxFinishLevel", v);
    }
    //记录Origin完成的关卡
    static int m_OriginMaxFinishLevel = 0;
    public static int GetOriginMaxFinishLevel
    {
        get
        {
            m_OriginMaxFinishLevel = PlayerPrefs.GetInt("OriginMaxFinishLevel", 0);
            return m_OriginMaxFinishLevel;
        }
    }

    public static void SetOriginMaxFinishLevel(int v)
    {
        m_OriginMaxFinishLevel = v;
        PlayerPrefs.SetInt("OriginMaxFinishLevel", v);
    }
    //八宫格
    //记录Four完成的关卡
    static int m_FourMaxFinishLevel = 0;
    public static int GetFourMaxFinishLevel
    {
        get
        {
            m_FourMaxFinishLevel = PlayerPrefs.GetInt("FourMaxFinishLevel", 0);
            return m_FourMaxFinishLevel;
        }
    }
    public static void SetFourMaxFinishLevel(int v)
    {
        m_FourMaxFinishLevel = v;
        PlayerPrefs.SetInt("FourMaxFinishLevel", v);
    }
    //记录Food完成的关卡
    static int m_FoodMaxFinishLevel = 0;
    public static int GetFoodMaxFinishLevel
    {
        get
        {
            m_FoodMaxFinishLevel = PlayerPrefs.GetInt("FoodMaxFinishLevel", 0);
            return m_FoodMaxFinishLevel;
        }
    }
    public static void SetFoodMaxFinishLevel(int v)
    {
        m_FoodMaxFinishLevel = v;
        PlayerPrefs.SetInt("FoodMaxFinishLevel", v);
    }
    //判断下面部分图片什么时候解锁
    private static int m_PartLevelUnlock = 0;
    public static int GetPartLevelUnlock
    {
        get
        {
            // A missing key yields 1, so the first call to SetPartLevelUnlock stores 2.
            m_PartLevelUnlock = PlayerPrefs.GetInt("PartLevelUnlock", 1);
            return m_PartLevelUnlock;
        }
    }
    public static void SetPartLevelUnlock(int v)
    {
        // The argument v is ignored; each call raises the stored value by exactly one.
        m_PartLevelUnlock = GetPartLevelUnlock;
        m_PartLevelUnlock++;
        PlayerPrefs.SetInt("PartLevelUnlock", m_PartLevelUnlock);
    }

    /// <summary>
    /// The initializer 2 is overwritten by the getter, which falls back to 1 when the key is
    /// missing.
    /// </summary>
    private static int m_CurrentLevel = 2;

    public static int CurrentLevel
    {
        get
        {
             m_CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

            return m_CurrentLevel;
        }
    }

    public static void SetCurrentLevel(int v)
    {
        // Only values above 15 wrap to 1, e.g. 16 is saved as 1; 15 and below, including zero and
        // negatives, are saved unchanged.
        if (v > 15)
        {

            v = 1;
        }
        m_CurrentLevel = v;
        PlayerPrefs.SetInt("CurrentLevel", v);
    }
    //存储当前使用的背景id
    private static int m_CurrentUseColorId = 2;
    public static int GetCurrentUseColorId
    {
        get
        {
            // A missing key yields id 1; the background-image id below uses the same fallback.
            m_CurrentUseColorId = PlayerPrefs.GetInt("CurrentUseColorId", 1);
            return m_CurrentUseColorId;
        }
    }
    public static void SetCurrentUseColorId(int v)
    {
        m_CurrentUseColorId = v;
        PlayerPrefs.SetInt("CurrentUseColorId", v);
    }
    //当前使用的贴图背景ID
    private static int m_CurrentUseBgId = 2;
    public static int GetCurrentUseBgId
    {
        get
        {
            m_CurrentUseBgId = PlayerPrefs.GetInt("CurrentUseBgId", 1);
            return m_CurrentUseBgId;
        }
    }
    public static void SetCurrentUseBgId(int v)
    {
        m_CurrentUseBgId = v;
        PlayerPrefs.SetInt("CurrentUseBgId", v);
    }

    private static int m_FirstBuy = 0;
    public static int GetFirstBuy
    {
        get
        {
            // A missing key yields 0; the no-ads flag below uses the same fallback.
            m_FirstBuy = PlayerPrefs.GetInt("FirstBuy", 0);
            return m_FirstBuy;
        }
    }
    public static void SetFirstBuy(int v)
    {
        m_FirstBuy = v;
        PlayerPrefs.SetInt("FirstBuy", v);
    }

    private static int m_CurrentHaveNoAds = 0;
    public static int GetCurrentHaveNoAds
    {
        get
        {
            m_CurrentHaveNoAds = PlayerPrefs.GetInt("CurrentHaveNoAds", 0);
            return m_CurrentHaveNoAds;
        }
    }
    public static void SetCurrentHaveNoAds(int v)
    {
        m_CurrentHaveNoAds = v;
        PlayerPrefs.SetInt("CurrentHaveNoAds", v);
    }

	
	//这是主要判断退出游戏的值 如果等于1 表明不是首次进入游戏 记录进入游戏次数是为了判断是否跳转到引导界面
    //Judging the value of exit the game mainly, if it is equal to 1 means it is not the first time to enter the game to record the number of times to enter the game is to determine whether to jump to the guidance interface
    private static int m_EnterGame;
    /// <summary>
    /// Unlike the other values this is never written to PlayerPrefs, so it reads 0 again whenever
    /// the static state starts fresh.
    /// </summary>
    public static int GetEnterGame
    {
        get
        {
            return m_EnterGame;
        }
    }
    public static void SetEnterGame(int num)
    {
        m_EnterGame = num;

        Debug.Log(m_EnterGame + "设置");
    }
    //两次退出时间
    public static void SaveInterstitial_Ads_Date()
    {
        // DateTime.ToString() uses the current culture's format, and Convert.ToDateTime below
        // parses with the same culture.
        DateTime now = System.DateTime.Now;
        PlayerPrefs.SetString("Interstitial_AdsDate", now.ToString());
    }

    public static int GetInterstitial_Ads_Date()
    {
        // A missing key returns the null default, which IsNullOrEmpty catches together with an
        // empty stored string.
        string date = PlayerPrefs.GetString("Interstitial_AdsDate", null);
        if (string.IsNullOrEmpty(date))
        {
            // With no stored time, the current time is saved and 0 is returned, so the first call
            // starts the interval.
            SaveInterstitial_Ads_Date();
            Debug.Log(0 + "******");
            return 0;
        }

        // Convert.ToDateTime throws a FormatException if the stored text cannot be parsed in the
        // current culture.
        DateTime oldDate = Convert.ToDateTime(date);
        DateTime now = System.DateTime.Now;
        TimeSpan ts = now- oldDate;
        // The int cast truncates, e.g. 90.7 seconds returns 90. Reading does not reset the stored
        // time; only SaveInterstitial_Ads_Date does that.
        int seconds = (int)ts.TotalSeconds;
        Debug.Log(seconds + "广告");

        return seconds;
    }
}
