/*
 * Static access point for saved player state: settings, progress, purchases, upgrades, currencies
 * and tutorial flags. Settings and simple flags use plain PlayerPrefs, while stars, purchases,
 * levels, drops and timers use EncryptedPlayerPrefs. Coin and Gem live only in static fields: the
 * Init methods set them quietly, and the property setters also push the new value to
 * AndroidController. Several getters write a default on their first read (character, Car,
 * LastEnterTime), and NextLevelIdx can advance its stored value while being read. Most keys are
 * built by joining a fixed prefix with an enum name or a number.
 */
using UnityEngine;

public class PlayerData
{

    /// <summary>
    /// Plain statics that are not stored in PlayerPrefs and reset each run.
    /// </summary>
    public static int LastLevelTab = 0;
    public static int MaxLevel = 1;
    public static CharacterName character
    {
        get
        {
            // The first read stores Lighting so the key exists. Lighting is also the character
            // HasBuyCharacter treats as always owned.
            if (!EncryptedPlayerPrefs.HasKey("PlayerCharacter"))
                character = CharacterName.Lighting;
            return (CharacterName)EncryptedPlayerPrefs.GetInt("PlayerCharacter", 0);
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("PlayerCharacter", (int)value);
        }
    }

    /// <summary>
    /// 是否开启音乐
    /// </summary>
    public static bool IsMusicOn
    {
        get
        {
            // A missing key defaults to 1, so music counts as on until it is set.
            return PlayerPrefs.GetInt("Music", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("Music", (value ? 1 : 0));
        }
    }

    /// <summary>
    /// 是否开启音效
    /// </summary>
    public static bool IsSFXOn
    {
        get
        {
            return PlayerPrefs.GetInt("sfx", 1) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("sfx", (value ? 1 : 0));
        }
    }

    /// <summary>
    /// 玩家所选车辆
    /// </summary>
    public static CarName Car
    {
        get
        {
            // The first read stores BeachCar, the car HasBuyCar always reports as bought.
            if (!EncryptedPlayerPrefs.HasKey("PlayerCar"))
                Car = CarName.BeachCar;
            return (CarName)EncryptedPlayerPrefs.GetInt("PlayerCar", 0);
        }

        set
        {
            EncryptedPlayerPrefs.SetInt("PlayerCar", (int)value);
        }
    }

    public static ControlType controlType
    {
        get
        {
            return (ControlType)PlayerPrefs.GetInt("controlType", 0);
        }
        set
        {
            PlayerPrefs.SetInt("controlType", (int)value);
        }
    }

    public static int Stars
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("allStars", 0);
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("allStars", value);
        }
    }

    public static int GetCarColorIndex(CarName car)
    {
        // For example, a car named BeachCar uses the key "BeachCar_color"; a missing key gives
        // color index 0.
        string key = car.ToString() + "_color";
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void SetCarColorIndex(CarName car, int idx)
    {
        string key = car.ToString() + "_color";
        PlayerPrefs.SetInt(key, idx);
    }

    public static void SetControlType(ControlType type)
    {
        MyDebug.Log("PlayerData::SetControlType " + type);
        controlType = type;
    }

    public static int GetLevelStar(int lv)
    {
        // Level 5 uses the key "star5"; a level never scored reads 0.
        string key = "star" + lv;
        return EncryptedPlayerPrefs.GetInt(key, 0);
    }

    public static void SetLevelStar(int lv, int star)
    {
        // A zero-star result is never stored. Any nonzero value overwrites the stored one, so
        // callers decide whether a new result beats the old one.
        if (star == 0)
            return;
        string key = "star" + lv;
        EncryptedPlayerPrefs.SetInt(key, star);
    }

    /// <summary>
    /// 是否解锁某一关卡
    /// </summary>
    public static bool IsLevelLocked(int lv)
    {
        // The debug switch unlocks every level.
        if (MyDebug.AllLevelOpen)
            return false;

        // A level stays locked while the total stars are below that level's requirement from
        // GameData.
        if (Stars < Singleton<GameData>.Instance.GetLevelNeedStars(lv))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 玩家是否已购买某一车辆
    /// </summary>
    public static bool HasBuyCar(CarName car)
    {
        // BeachCar is owned from the start. Other cars use the key "buy" plus the car name, and
        // any nonzero value counts as bought.
        if (car == CarName.BeachCar)
            return true;
        string key = "buy" + car.ToString();
        int v = EncryptedPlayerPrefs.GetInt(key, 0);

        if (v == 0)
            return false;
        return true;
    }

    /// <summary>
    /// 玩家购买一辆车辆
    /// </summary>
    public static void BuyCar(CarName car)
    {
        string key = "buy" + car.ToString();
        MyDebug.Log("Buy " + car);
        EncryptedPlayerPrefs.SetInt(key, 1);
    }

    public static int GetCarLv(CarName car, CarUpadeteType type)
    {
        // The key joins the car name and the upgrade type name, and each starts at level 0.
        string key = car.ToString() + type.ToString();
        return EncryptedPlayerPrefs.GetInt(key, 0);
    }

    public static void AddCarLv(CarName car, CarUpadeteType type)
    {
        string key = car.ToString() + type.ToString();
        // Read, add one, write back: one upgrade level per call.
        int lv = GetCarLv(car, type);
        ++lv;
        EncryptedPlayerPrefs.SetInt(key, lv);
    }

    public static bool HasBuyCharacter(CharacterName cn)
    {
        if (cn == CharacterName.Lighting)
            return true;
        string key = "buy" + cn.ToString();
        int v = EncryptedPlayerPrefs.GetInt(key, 0);

        if (v == 0)
            return false;
        return true;
    }

    public static void BuyCharacter(CharacterName cn)
    {
        string key = "buy" + cn.ToString();
        MyDebug.Log("Buy" + cn);
        EncryptedPlayerPrefs.SetInt(key, 1);
    }

    public static float GetLevelBestTime(int lv)
    {
        // Level 3 uses the key "3t". A missing time returns float.MaxValue, so any real time
        // compares as better.
        string key = lv + "t";
        return PlayerPrefs.GetFloat(key, float.MaxValue);
    }

    public static void SetLevelBestTime(int lv, float time)
    {
        string key = lv + "t";
        PlayerPrefs.SetFloat(key, time);
    }

    /// <summary>
    /// Starts at 1000 in memory. InitCoin overwrites it without notifying AndroidController, while
    /// the Coin setter does notify.
    /// </summary>
    private static int mCoin = 1000;
    public static int Coin
    {
        get
        {
            return mCoin;
        }
        set
        {
            mCoin = value;
            AndroidController.SetCoin(mCoin);
        }
    }

    public static void InitCoin(int num)
    {
        mCoin = num;
    }

    private static int mGem = 1000;
    public static int Gem
    {
        get
        {
            return mGem;
        }
        set
        {
            mGem = value;
            AndroidController.SetGem(mGem);
        }
    }

    public static void InitGem(int num)
    {
        mGem = num;
    }

    public static bool UseCoin(int num)
    {
        // Fails with no change when the balance is too low, and allows spending down to zero. With
        // Coin 1000, UseCoin(1200) returns false, while UseCoin(1000) returns true and leaves 0.
        if (num > Coin)
            return false;
        Coin -= num;
        return true;
    }

    public static bool UseGem(int num)
    {
        if (num > Gem)
            return false;
        Gem -= num;
        return true;
    }

    /// <summary>
    /// 根据角色获得奖励的个数
    /// </summary>
    /// <param name="cn">角色名</param>
    public static int GetCharacterGift(CharacterName cn)
    {
        // Character parts are stored in the drop slots offset by 7, so the character with enum
        // value 0 uses drop id 7, value 1 uses id 8, and so on.
        return PlayerData.GetDropNum((int)cn + 7);
    }

    /// <summary>
    /// 玩家升级角色时使用零件
    /// </summary>
    /// <param name="cn">角色名</param>
    /// <param name="num">使用的数量</param>
    public static void UseCharacterGift(CharacterName cn, int num)
    {
        AddDrop((int)cn + 7, -num);
    }

    public static int GetDropNum(int id)
    {
        string key = "drop" + id;
        // In test mode a drop with no saved value reads 20 instead of 0.
        if (MyDebug.Test)
            return EncryptedPlayerPrefs.GetInt(key, 20);
        return EncryptedPlayerPrefs.GetInt(key, 0);
    }

    public static void SetCharacterGift(CharacterName cn, int v)
    {
        SetDropNum((int)cn + 7, v);
    }

    public static void SetDropNum(int id, int v)
    {
        string key = "drop" + id;

        EncryptedPlayerPrefs.SetInt(key, v);
    }

    public static void AddDrop(int id, int add)
    {
        MyDebug.Log("Get Drop: " + id + " ," + add);
        // A negative add subtracts; nothing stops the total from going below zero.
        int origin = GetDropNum(id);
        SetDropNum(id, origin + add);
    }

    public static bool isFirstEnter
    {
        get
        {
            // Reads true until the setter runs once. The setter ignores the assigned value and
            // always marks the game as entered.
            return PlayerPrefs.GetInt("FirstEnter", 0) == 0;
        }
        set
        {
            PlayerPrefs.SetInt("FirstEnter", 1);
            // First-entry setup: record the entry time, start energy, set LastEnterTime, mute
            // music and effects on low quality, then save PlayerPrefs to disk.
            PlayerPrefs.SetString("EnterTick", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            EnergyManager.InitEnegy();
            LastEnterTime = System.DateTime.Now;

            switch (QualityManager.CurrentQuality)
            {
                case Quality.Low:
                    IsMusicOn = false;
                    IsSFXOn = false;
                    break;
                default:
                    break;
            }

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 下一个关卡的 Index
    /// </summary>
    public static int NextLevelIdx
    {
        get
        {
            int idx = PlayerPrefs.GetInt("NextLevelIdx", 0);
            // At the final level index the value stays put.
            if (idx == GameData.MaxLevelNum)
            {
                return idx;
            }
            // Advances one step per read, and stores it, when the current level has more than one
            // star and the next is unlocked. For example, with 4 stored, 2 stars on level 4 and
            // level 5 unlocked, it stores and returns 5.
            if (GetLevelStar(idx) > 1 && (!IsLevelLocked(idx + 1)))
            {
                NextLevelIdx = idx + 1;
                return idx + 1;
            }
            else
            {
                return idx;
            }
        }
        set
        {
            PlayerPrefs.SetInt("NextLevelIdx", value);
        }
    }

    public static int GetStartProp(PropType pt)
    {
        // The key is "start_" plus the prop enum name, and a missing entry reads 0.
        string key = "start_" + pt;
        return EncryptedPlayerPrefs.GetInt(key, 0);
    }

    public static void AddStartProp(PropType pt, int add = 1)
    {
        string key = "start_" + pt;
        int num = GetStartProp(pt);
        EncryptedPlayerPrefs.SetInt(key, num + add);
    }

    public static void DecStartProp(PropType pt)
    {
        string key = "start_" + pt;
        int num = GetStartProp(pt);
        // Subtracts one with no floor at zero.
        EncryptedPlayerPrefs.SetInt(key, num - 1);
    }

    public static bool HasBuySale
    {
        get
        {
            return PlayerPrefs.GetInt("HasBuySale", 0) == 1;
        }
        set
        {
            // This setter, and the other flag setters below, ignore the assigned value and always
            // store 1.
            PlayerPrefs.SetInt("HasBuySale", 1);
        }
    }

    public static bool HasBuyDouble
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("HasBuyDouble", 0) == 1;
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("HasBuyDouble", 1);
        }
    }

    public static bool HasHitMoreGame
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("HasHitMoreGame", 0) == 1;
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("HasHitMoreGame", 1);
        }
    }

    public static System.DateTime LastEnterTime
    {
        get
        {
            // The first read stores the current time, so the parse below has a value. The time is
            // written with ToString and read back with Parse, both using the current culture's
            // format.
            string str = EncryptedPlayerPrefs.GetString("LastEnterTime", string.Empty);
            if (string.IsNullOrEmpty(str))
            {
                LastEnterTime = System.DateTime.Now;
            }
            return System.DateTime.Parse(EncryptedPlayerPrefs.GetString("LastEnterTime", string.Empty));
        }
        set
        {
            EncryptedPlayerPrefs.SetString("LastEnterTime", value.ToString());
        }
    }

    public static int TurnTablePrice
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("TurnTablePrice", 0);
        }
        set
        {
            // A negative price triggers the debug assertion.
            MyDebug.Assert(value >= 0);
            EncryptedPlayerPrefs.SetInt("TurnTablePrice", value);
        }
    }

    /// <summary>
    /// 某一硬币副本可以玩的时间
    /// </summary>
    /// <param name="lv"> lv = lvnum - 1 </param>
    public static System.DateTime GetCoinLvCanPlayTime(int lv)
    {
        // The parameter is the zero-based level index. A missing entry returns DateTime.MinValue,
        // which is earlier than any real time, so the level counts as playable.
        string key = "coinlv" + lv;
        string timestr = EncryptedPlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(timestr))
            return System.DateTime.MinValue;
        return System.DateTime.Parse(timestr);
    }

    /// <summary>
    /// coinLv lists one-based coin-level numbers, and coinLvCD gives the cooldown in hours at the
    /// same position.
    /// </summary>
    public static int[] coinLv = { 6, 18, 30, 42, 54 };
    public static int[] coinLvCD = { 6, 8, 10, 12, 14 };
    private static int GetCoinLvCD(int lv)
    {
        for (int i = 0; i < coinLv.Length; ++i)
        {
            // Compares against the zero-based index: lv 17 matches coinLv[1] = 18 and gives 8
            // hours. An unmatched lv logs an error and falls back to 6 hours.
            if (coinLv[i] - 1 == lv)
                return coinLvCD[i];
        }
        Debug.LogError("GetCoinLvCD");
        return 6;
    }

    public static void SetCoinLvCanPlayTime(int lv)
    {
        string key = "coinlv" + lv;
        // Stores now plus the cooldown; GetCoinLvCanPlayTime reads it back.
        System.DateTime time = System.DateTime.Now.AddHours(GetCoinLvCD(lv));
        EncryptedPlayerPrefs.SetString(key, time.ToString());
    }

    public static bool HasShowRate()
    {
        string key = "HasShowRate";
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
    public static void Rate()
    {
        string key = "HasShowRate";
        PlayerPrefs.SetInt(key, 1);
    }

    public static bool HasShowCoinTut()
    {
        string key = "HasShowCoinTut";
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void ShowCoinTut()
    {
        string key = "HasShowCoinTut";
        PlayerPrefs.SetInt(key, 1);
    }

    public static bool HasShowKnockoutTut()
    {
        string key = "HasShowKnockoutTut";
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    public static void ShowKnockoutTut()
    {
        string key = "HasShowKnockoutTut";
        PlayerPrefs.SetInt(key, 1);
    }

    public static bool HasBuyEnergy
    {
        get
        {
            // Despite the key name, this stores only a 1 flag, not a time.
            string key = "BuyEnergyTime";
            return PlayerPrefs.GetInt(key, 0) == 1;
        }
        set
        {
            string key = "BuyEnergyTime";
            PlayerPrefs.SetInt(key, 1);
        }
    }
}
