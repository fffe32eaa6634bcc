// Stand-in for the publisher platform SDK: item store, saved values, events, channels, sign-in and timers (no server).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LItem
{
    readonly int id;
    public string name = "", description = "";

    public LItem(int id) { this.id = id; }

    // Count and Level live in PlayerPrefs, so they survive a restart.
    public int Count
    {
        get { return PlayerPrefs.GetInt("LItem." + id + ".Count", 0); }
        set
        {
            int nums = value - Count;
            PlayerPrefs.SetInt("LItem." + id + ".Count", value);
            PlayerPrefs.Save();
            LGameEventDispatcher.dispatchEvent("LItemCountChangeEvent", this, new LItemCountChangeEvent { itemId = id, nums = nums });
        }
    }

    public int Level
    {
        get { return PlayerPrefs.GetInt("LItem." + id + ".Level", 1); }
        set { PlayerPrefs.SetInt("LItem." + id + ".Level", value); PlayerPrefs.Save(); }
    }
}

public class LItemManager
{
    public static LItemManager Instance { get; } = new LItemManager();
    readonly Dictionary<int, LItem> items = new Dictionary<int, LItem>();

    public LItem GetItem(int itemId)
    {
        if (!items.TryGetValue(itemId, out LItem item)) items[itemId] = item = new LItem(itemId);
        return item;
    }

    public void AddItem(int itemId, int count) { GetItem(itemId).Count += count; }

    // Takes nothing and answers false when the store holds fewer than count.
    public bool UseItem(int itemId, int count, LogData logData)
    {
        LItem item = GetItem(itemId);
        if (item.Count < count) return false;
        item.Count -= count;
        return true;
    }

    public void UpgradeItem(int itemId, int levels) { GetItem(itemId).Level += levels; }

    public void UpgradeItemTo(int itemId, int level) { GetItem(itemId).Level = level; }
}

public class LItemCountChangeEvent
{
    public int itemId, nums;
}

public static class LGameEventDispatcher
{
    static readonly Dictionary<string, Action<object, object>> listeners = new Dictionary<string, Action<object, object>>();

    public static void addListener(string eventName, Action<object, object> listener)
    {
        listeners.TryGetValue(eventName, out Action<object, object> all);
        listeners[eventName] = all + listener;
    }

    public static void dispatchEvent(string eventName, object sender, object e)
    {
        if (listeners.TryGetValue(eventName, out Action<object, object> all)) all(sender, e);
    }
}

public static class LPlayerUtils
{
    public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt("LPlayerUtils." + key, defaultValue); }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt("LPlayerUtils." + key, value);
        PlayerPrefs.Save();
    }
}

public enum LGameChannel { None, Game360, Game360Lit }

public static class LBaseData
{
    public static LGameChannel gameChannel;

    // Item ids of the store: 2 is coins.
    public enum DataType { DataCoin = 2 }
}

public static class LChannelID
{
    public static bool IsCU;
}

public class LLogPageManager
{
    public static LLogPageManager Instance { get; } = new LLogPageManager();
    public int TopPageId;
}

public class LSDKManager
{
    public static LSDKManager Instance { get; } = new LSDKManager();
    public QuanemexInterSDK.DefaultSDKInfImpl sdkInstance = new QuanemexInterSDK.DefaultSDKInfImpl();
}

public class LAldenia
{
    public static LAldenia Instance { get; } = new LAldenia();
    // Raised by a platform SDK when it starts; there is none here.
    public static Action OnInit;
    public bool IsHaveInternet;

    LAldenia() { ServerSwitches.Apply(this); }

    public void RegisterSDKInf(QuanemexInterSDK.DefaultSDKInfImpl sdkInf) { LSDKManager.Instance.sdkInstance = sdkInf; }
}

public delegate void OnTimeTick(int time, bool isEnd);

public class LTimerTick : MonoBehaviour
{
    static readonly Dictionary<string, LTimerTick> timers = new Dictionary<string, LTimerTick>();

    public static LTimerTick Get(string name)
    {
        if (!timers.TryGetValue(name, out LTimerTick timer))
        {
            GameObject go = new GameObject(name);
            DontDestroyOnLoad(go);
            timers[name] = timer = go.AddComponent<LTimerTick>();
        }
        return timer;
    }

    // Ticks once a second with the seconds left; the last tick has isEnd set. loops and realTime are not read.
    public void Begin(int seconds, int loops, bool realTime, OnTimeTick onTick) { StartCoroutine(Run(seconds, onTick)); }

    IEnumerator Run(int seconds, OnTimeTick onTick)
    {
        while (seconds > 0)
        {
            yield return new WaitForSeconds(1);
            seconds--;
            onTick(seconds, seconds == 0);
        }
    }
}

namespace QuanemexInterSDK
{
    // No sign-in service and no SDK pages: sign-in and pause only log; exit quits.
    public class DefaultSDKInfImpl
    {
        public void Login() { Debug.Log("SDK: no sign-in service"); }

        public void OnGamePause() { Debug.Log("SDK: game paused"); }

        public void ExitGame() { Application.Quit(); }
    }
}

namespace LSDK
{
    public delegate void OnEvent(object tag, object gameEvent);
}
