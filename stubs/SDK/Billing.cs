// Stand-in for the publisher billing SDK: no billing, every charge answers unpaid; prices read from the game's StreamingAssets/PayConfig.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public enum PayResultCode
{
    Fail,
    Cancel,
    SUCCESS,
    Success = SUCCESS,
    OK = SUCCESS,
    PAY_OK = SUCCESS,
    PAY_SUCCESS = SUCCESS
}

public class PayResult
{
    public PayResultCode code;
    public string message;
}

// The tip panels ask for TextPay and SpecialCoin: whichever price the item has.
public enum PayType { Default, Free, Coin, Diamond, Fragment, Charge, TextPay = Default, SpecialCoin = Default }

public enum LPayReason { Standard, BUY, Buy_Items, AbilityBuy, ShengJiXiaoHao, HUOBI_XIAOHAO, courseLevel, COPY, Use, RoleBuy, UPGRADE, 购买道具, 其他 }

public enum DealPayReason { Standard, BUY, Buy_Items, AbilityBuy, branch_Add, unlock_Chapter, common, Shop, UPGRADE, QUICK_UPGRADE, UNLOCK, BuyRole, UpLevelRole, RMB, Gift }

public class LogData
{
    public LPayReason reason;
    public int[] values;

    public static LogData Get(LPayReason reason, params int[] values) { return new LogData { reason = reason, values = values }; }
}

public class LPayReward
{
    public int itemId, count;
}

public class LPayFragment
{
    public int itemId, Count;
}

public class LPayItem
{
    public int chargeId, count = 1, priceInCoin, priceInDiamond;
    public float priceInRMB;
    public List<LPayFragment> priceInFragments = new List<LPayFragment>();
    public LPayReward[] rewards = new LPayReward[0];

    public LPayReward[] GetRewards() { return rewards; }

    public void GiveReward()
    {
        foreach (LPayReward reward in rewards) LItemManager.Instance.AddItem(reward.itemId, reward.count);
    }
}

public class LPayConfigItem { }

public class LChargeItem { }

public static class LPaymentConfigManager
{
    // Prices by item id, as the game ships them.
    public static readonly Dictionary<int, LPayItem> payItems = JsonSerializer.Deserialize<Dictionary<int, LPayItem>>(
        File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "PayConfig.json")), new JsonSerializerOptions { IncludeFields = true });

    public static LPayItem GetPayConfigItem(int itemId, int count, DealPayReason dealPayReason, bool isBuy)
    {
        payItems.TryGetValue(itemId, out LPayItem item);
        return item;
    }

    public static LPayConfigItem GetPayConfig(int itemId) { return null; }

    public static LChargeItem GetCharge(int chargeId) { return null; }
}

// The carrier side of billing: no SIM, no carrier, no more-games page, no help or about text.
public class LPaySDK
{
    public bool IsCTCard => false;
    public bool IsCMCard => false;
    public bool IsCUCard => false;
    public bool IsSpecialUser => false;

    public void InitOperator() { Debug.Log("Billing: no carrier to initialise"); }

    public void SetMobileNet(bool on) { Debug.Log("Billing: no mobile network to set"); }

    public bool HaveMoreGame() { return false; }

    public void StartMoreGame() { Debug.Log("Billing: no more-games page"); }

    public bool IsOpenMusic() { return true; }

    public string GetAbout() { return ""; }

    public string GetHelp() { return ""; }
}

public class LPayment
{
    public static LPayment Instance { get; } = new LPayment();

    // Only a test sets this; every charge then answers paid.
    public static bool TestPaid;

    public LPaySDK paySDK = new LPaySDK();
    public bool IsCanPay => true;
    public float TotalPay { get; private set; }
    public float TodayPay => payDay == DateTime.Today ? todayPay : 0;

    float todayPay;
    DateTime payDay;
    readonly Dictionary<int, int> paySuccessTimes = new Dictionary<int, int>();

    public int GetPaySuccessTimes(int paymentId)
    {
        paySuccessTimes.TryGetValue(paymentId, out int times);
        return times;
    }

    public bool HasLargeCharge() { return false; }

    public void StartBuyItem(int itemId, int count, Action<PayResult, int, int> callback, LogData logData, bool needCheckConfirm)
    {
        PayResult result = Answer(new PayResult(), itemId, logData);
        if (result.code == PayResultCode.SUCCESS)
        {
            LPayItem item = LPaymentConfigManager.GetPayConfigItem(itemId, count, DealPayReason.BUY, true);
            if (item != null) item.GiveReward();
            else LItemManager.Instance.AddItem(itemId, count);
        }
        callback(result, itemId, (int)PayType.Charge);
    }

    public void StartUpgarde(int itemId, int levels, Action<PayResult, int, int> callback, LogData logData)
    {
        PayResult result = Answer(new PayResult(), itemId, logData);
        if (result.code == PayResultCode.SUCCESS) LItemManager.Instance.UpgradeItem(itemId, levels);
        callback(result, itemId, (int)PayType.Charge);
    }

    public void StartBuyCharge(int chargeId, Action<PayResult, int, int> callback, object cancelCallback, LogData logData)
    {
        callback(Answer(new PayResult(), chargeId, logData), chargeId, (int)PayType.Charge);
    }

    public void StartLargePayment(int chargeId, Action<SydazaSDK.PayResult, int, int> callback, LogData logData, string channel)
    {
        callback(Answer(new SydazaSDK.PayResult(), chargeId, logData), chargeId, (int)PayType.Charge);
    }

    T Answer<T>(T result, int id, LogData logData) where T : PayResult
    {
        result.code = TestPaid ? PayResultCode.SUCCESS : PayResultCode.Fail;
        result.message = TestPaid ? "paid" : "no billing here";
        Debug.Log("Billing: " + id + " (" + (logData == null ? "" : logData.reason.ToString()) + ") " + result.message);
        if (TestPaid)
        {
            LPayItem item = LPaymentConfigManager.GetPayConfigItem(id, 1, DealPayReason.BUY, true);
            float price = item == null ? 0 : item.priceInRMB;
            if (payDay != DateTime.Today) { payDay = DateTime.Today; todayPay = 0; }
            todayPay += price;
            TotalPay += price;
            paySuccessTimes[id] = GetPaySuccessTimes(id) + 1;
        }
        return result;
    }
}

// Every deal is a charge.
public static class LPayLogicManager
{
    public static void dealBuy(object sender, int itemId, int count, bool auto, Action<PayResult, int, int> callback)
    {
        LPayment.Instance.StartBuyItem(itemId, count, callback, null, auto);
    }

    public static void dealUpgrade(object sender, int itemId, DealPayReason dealPayReason, Action<PayResult, int, int> callback)
    {
        LPayment.Instance.StartUpgarde(itemId, 1, callback, null);
    }

    public static void dealQuickUpgrade(object sender, int itemId, DealPayReason dealPayReason, Action<PayResult, int, int> callback)
    {
        LPayment.Instance.StartUpgarde(itemId, 1, callback, null);
    }
}

namespace SydazaSDK
{
    // Payment.cs also writes these qualified; they are the same result and the same success code.
    public class PayResult : global::PayResult { }

    public static class PayResultCode
    {
        public const global::PayResultCode SUCCESS = global::PayResultCode.SUCCESS;
    }
}
