/*
 * Persists player progress, currency, subscription flags and settings in Unity PlayerPrefs behind
 * one lazily created shared instance reached through sInstance. Each persisted property builds its
 * PlayerPrefs key from its own accessor name by reflection. It returns the stored value, or a
 * static default when the key is absent, and writes through a typed Set helper. Every Set helper
 * then calls Save, which in play mode routes the flush through a single DDDelay entry named
 * GamePref_Save() that later runs SaveImmediately, and outside play mode flushes PlayerPrefs at
 * once. The gold and silver setters also broadcast the new value through DDEvent after storing it.
 */
using UnityEngine;
using RENLAVO;

public class GamePref
{
    /// <summary>
    /// Declared as a double, so expressions that use it are computed in floating point.
    /// </summary>
    public const double CONST_MINUTE_PER_ENERGY_恢复一能量需多少分钟 = 5;

    /// <summary>
    /// With no access modifier this constructor is private, so instances come only from sInstance;
    /// it runs Init when the shared instance is first built.
    /// </summary>
    GamePref()
    {
        if(Application.isPlaying)
        {
        }

        Init();
    }

    private static GamePref _pref;
    /// <summary>
    /// Creates the instance on the first read and returns that same object on every later read.
    /// </summary>
    public static GamePref sInstance
    {
        get
        {
            if (_pref == null)
            {
                _pref = new GamePref();
            }
            return _pref;
        }
    }
    
    internal void Init()
    {
    }

    /// <summary>
    /// Static fields like this one are only fallbacks returned while PlayerPrefs has no entry for
    /// the key. Changing one alters what a player with no stored value sees, but not a player whose
    /// key was already written.
    /// </summary>
    private static int _JK金块 = 100;
    public int JK金块
    {
        // Inside the getter the current method is named get_JK金块, so Substring(4) strips the
        // four-character get_ prefix and the key becomes JK金块. The setter's set_JK金块 yields the
        // same key, so reads and writes agree. Renaming the property renames the stored key, and
        // values saved under the old name are no longer found.
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _JK金块); }
        // Stores first and then sends JK_金块值变更消息 with the new value, so a listener that reads JK金块
        // while handling the event already gets that value.
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); DDEvent.SendEvent(GameEventType.JK_金块值变更消息,value); }
    }

    private static int _YB银币 = 200;
    public int YB银币
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _YB银币); }
        // Same store-then-notify order as JK金块, using the YB_银币值变更消息 event.
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); DDEvent.SendEvent(GameEventType.YB_银币值变更消息,value); }
    }

    private static int _MaxLevel = 100;
    public int MaxLevel
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _MaxLevel); }
        // Unlike the currency setters, this one stores the value without sending any event, as do
        // the other setters below.
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _MaxOpenedLevel = 1;
    public int MaxOpenedLevel
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _MaxOpenedLevel); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _CurrentLevel = 1;
    public int CurrentLevel
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _CurrentLevel); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static bool _WeekSubscription= false;
    public bool WeekSubscription
    {
        // Bools are kept in PlayerPrefs as ints; SetBool and GetBoolDefault define the encoding.
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetBoolDefault(key, _WeekSubscription); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetBool(key, value); }
    }

    private static bool _MonthSubscription = false;
    public bool MonthSubscription
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetBoolDefault(key, _MonthSubscription); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetBool(key, value); }
    }

    private static bool _YearSubscription = false;
    public bool YearSubscription
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetBoolDefault(key, _YearSubscription); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetBool(key, value); }
    }

    private static int _BestScore最高分 = 0;
    public int BestScore最高分
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _BestScore最高分); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }
    
    private static int _CurrentGuanQia当前关卡 = 1;
    /// <summary>
    /// Stored under its own key, separate from CurrentLevel, even though both default to 1.
    /// </summary>
    public int CurrentGuanQia当前关卡
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _CurrentGuanQia当前关卡); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsAgain是否重复游戏 = 0;
    public int IsAgain是否重复游戏
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsAgain是否重复游戏); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _PlayerMode小球还是人物 = 1;
    public int PlayerMode小球还是人物
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _PlayerMode小球还是人物); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _PlayerIndex哪个角色 = 0;
    public int PlayerIndex哪个角色
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _PlayerIndex哪个角色); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _ColorIndex = 10;
    public int ColorIndex
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _ColorIndex); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _MusicBtnOn = 0;
    public int MusicBtnOn
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _MusicBtnOn); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _CurrentRoleIndex = 0;
    public int CurrentRoleIndex
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _CurrentRoleIndex); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _CurrentMaxRole = 0;
    public int CurrentMaxRole
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _CurrentMaxRole); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsNewRole = 0;
    public int IsNewRole
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsNewRole); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _CloseAd = 0;
    public int CloseAd
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _CloseAd); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _NewRoleShow = 0;
    public int NewRoleShow
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _NewRoleShow); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _GuanQiaNanDu = 0;
    public int GuanQiaNanDu
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _GuanQiaNanDu); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _Shake震动方式 = 2;
    public int Shake震动方式
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _Shake震动方式); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsBuyAllRole是否购买所有人物 = 0;
    public int IsBuyAllRole是否购买所有人物
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsBuyAllRole是否购买所有人物); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsShowNewObstacle是否显示新障碍 = 0;
    public int IsShowNewObstacle是否显示新障碍
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsShowNewObstacle是否显示新障碍); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static string _RecordSubscriptionDay记录订阅日期 = string.Empty;
    public string RecordSubscriptionDay记录订阅日期
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetStringDefault(key, _RecordSubscriptionDay记录订阅日期); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetString(key, value); }
    }

    private static int _RecordSubscriptionNum记录订阅天数 = 0;
    public int RecordSubscriptionNum记录订阅天数
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _RecordSubscriptionNum记录订阅天数); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsSubscription是否订阅成功 = 0;
    public int IsSubscription是否订阅成功
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsSubscription是否订阅成功); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsFreeSubscription是否三天订阅成功 = 0;
    public int IsFreeSubscription是否三天订阅成功
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsFreeSubscription是否三天订阅成功); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    private static int _IsSubscription是否有订阅保护罩 = 0;
    public int IsSubscription是否有订阅保护罩
    {
        get { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); return GetIntDefault(key, _IsSubscription是否有订阅保护罩); }
        set { string key = System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4); SetInt(key, value); }
    }

    /// <summary>
    /// Plain auto-property with no PlayerPrefs key, so the score exists only in this instance's
    /// memory and starts at 0 each time the app starts.
    /// </summary>
    public int CurrentScoreDQFS当前分数 { get; set; }



    /// <summary>
    /// HasKey is tested first so that a missing key yields the caller's default instead of
    /// PlayerPrefs' own zero result for absent floats.
    /// </summary>
    private float GetFloatDefault(string key, float defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetFloat(key);
        return defaultValue;
    }

    /// <summary>
    /// PlayerPrefs holds the value in memory right away, so it reads back at once even before Save
    /// has written it out.
    /// </summary>
    private void SetFloat(string key, float num)
    {
        PlayerPrefs.SetFloat(key, num);
        Save();
    }




    private bool GetBoolDefault(string key, bool defaultValue)
    {
        // Only a stored 1 counts as true; the -1 that SetBool writes for false, and any other int
        // under the key such as 0 or 2, all read as false.
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key) == 1;

        return defaultValue;
    }

    private void SetBool(string key, bool value)
    {
        // Example: WeekSubscription = false stores -1, and its getter then returns false because
        // -1 is not 1.
        PlayerPrefs.SetInt(key, value ? 1 : -1);
        Save();
    }




    /// <summary>
    /// A stored 0 comes back as 0 and is not replaced by the default; only a missing key triggers
    /// the fallback, so CurrentLevel reads 1 until it is first written.
    /// </summary>
    private int GetIntDefault(string key, int defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        return defaultValue;
    }

    /// <summary>
    /// Every int-backed property setter ends here, so each of them triggers a Save request.
    /// </summary>
    private void SetInt(string key, int num)
    {
        PlayerPrefs.SetInt(key, num);
        Save();
    }




    /// <summary>
    /// Uses the same HasKey fallback as the int and float readers, so a key that was written keeps
    /// its stored string.
    /// </summary>
    private string GetStringDefault(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetString(key);
        return defaultValue;
    }

    private void SetString(string key, string str)
    {
        PlayerPrefs.SetString(key, str);
        Save();
    }


    /// <summary>
    /// In play mode the first call hands SaveImmediately to DDDelay.DelayCall under the name
    /// GamePref_Save() with a 1f argument. Later calls return early while DDDelay.DelayContains
    /// still reports that name, so a burst of setter calls produces one scheduled flush instead of
    /// many. The name string must be identical in both calls, or the check never sees the pending
    /// entry.
    /// </summary>
    public void Save()
    {
        if(Application.isPlaying)
        {
            if(DDDelay.DelayContains("GamePref_Save()"))
            {
                return;
            }
            DDDelay.DelayCall("GamePref_Save()", 1f, SaveImmediately);
        }
        else
        {
            // Outside play mode there is no batching, and each write is flushed at once.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Flushes PlayerPrefs directly with no batching. Call it when a write must not wait for the
    /// DDDelay entry that Save registers.
    /// </summary>
    public void SaveImmediately()
    {
        PlayerPrefs.Save();
    }

}
