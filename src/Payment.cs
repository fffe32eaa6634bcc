/*
 * Forwards purchase, upgrade and charge-point requests to LPayment or LPayLogicManager through a
 * lazily created singleton, each with a LogData record built from a reason, target item, count and
 * LLogPageManager's top page id. The callbacks either pass a successful result back to the caller
 * or only write a log line. Charged requests switch the UiMgr pay overlay on before the call and
 * off inside the callback. PaymentConfig reads price entries from LPaymentConfigManager, flattens
 * them into PaymentData per pay type and grants rewards per item id. SDKBaseLink replays pending
 * orders from a JSON string through PaymentConfig.GetItemGift, and ShowByJudgeChannels toggles
 * objects by channel.
 */
using SydazaSDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 支付（计费点）管理 [充值管理]
/// </summary>
public class Payment
{
	// 实例
	private static Payment mInstance;

	// 购买的回调
	static System.Action<PayResult, int, int> buyResultCallback;
	// 升级的计费加载中的每帧变化
	static OnTimeTick upgradeLoadingTick;
	
	/// <summary>
	/// 获取实例方法
	/// </summary>
	/// <value>The get instance.</value>
	public static Payment GetInstance
	{
		// The instance is built on the first read and the same object is returned on every later
		// read, so the static callback fields above are shared by all callers.
		get
		{
			if (mInstance == null)
			{
				mInstance = new Payment();
			}

			return mInstance;
		}
	}

	/// <summary>
	/// 购买收费道具
	/// </summary>
	/// <returns>The buy item.</returns>
	/// <param name="itemId">道具id</param>
	/// <param name="buyBack">最终购买的回调</param>
	/// <param name="itemCount">购买的数量</param>
	public void CallBuyItemCharge(int itemId, System.Action<PayResult, int, int> buyBack, int forItemId, int itemCount = 1, LPayReason payReason = LPayReason.BUY, bool needCheckConfirm = true)
	{
        // The overlay shown here is hidden only inside the callback passed below, so it stays up
        // until LPayment answers.
        UiMgr.self.SetShowPay(true);
		// The request always asks for a count of 1; forItemId, itemCount and payReason reach only
		// the LogData record used for logging.
		LPayment.Instance.StartBuyItem(itemId, 1, delegate(PayResult payResult, int chargeId, int count)
        {
        	// The overlay is hidden for every outcome, before the result code is checked.
        	UiMgr.self.SetShowPay(false);
	        // buyBack runs only on SUCCESS; on failure or cancel the caller gets no callback at
	        // all, so UI waiting on it must not depend on being told about failure.
	        if (payResult.code == PayResultCode.SUCCESS)
	        {
	        	if (buyBack != null) {
		            buyBack(payResult, chargeId, count);
	        	}
			}
	        }, 
		LogData.Get(payReason, forItemId, itemCount, LLogPageManager.Instance.TopPageId),
		false);
	}

	public void CallUpgradeItemCharge(int itemId, int count, System.Action upgradeBack, LogData logData)
	{
		LPayment.Instance.StartUpgarde(100, 2, OnUpgradeResult, LogData.Get(LPayReason.UPGRADE, 100, 2, LLogPageManager.Instance.TopPageId));
	}

	public void CallBuyItemAuto(int itemId)
	{
		// Buys one unit of itemId through the pay logic manager; OnBuyResult only logs the
		// outcome, so any reward must be granted by the logic manager itself.
		LPayLogicManager.dealBuy(null, itemId, 1, true, OnBuyResult);
	}

	public void CallUpgradeItemAuto()
	{
		// Upgrade request routed to OnUpgradeResult, which only writes a log line for the result.
		LPayLogicManager.dealUpgrade(null, 100, DealPayReason.UPGRADE, OnUpgradeResult);
	}

	public void CallQuickUpgradeItemAuto()
	{
		// Same pattern as the upgrade call, but the result goes to OnQuicUpgradeResult for its own
		// log text.
		LPayLogicManager.dealQuickUpgrade(null, 103, DealPayReason.QUICK_UPGRADE, OnQuicUpgradeResult);
	}
	
	
	/// <summary>
	/// 购买计费点
	/// </summary>
	/// <param name="chargeId">计费点id</param>
	/// <param name="buyBack">最终购买的回调</param>
	public void CallChargeId(int chargeId, int forItemId, System.Action<PayResultCode> buyBack)
	{
		// Shown before the charge starts and hidden inside the callback, as in CallBuyItemCharge.
		UiMgr.self.SetShowPay(true);
		LPayment.Instance.StartBuyCharge(chargeId, delegate(PayResult ret, int cId, int type)
		                                 {
			UiMgr.self.SetShowPay(false);
			// Unlike CallBuyItemCharge, the caller is told the code for every outcome, success or
			// not.
			if ( buyBack != null ) {
				buyBack(ret.code);
			}
			// The reward is granted only after buyBack has run, so the caller sees the code before
			// GiveReward changes inventory.
			if ( ret.code == PayResultCode.SUCCESS){
				// Looks up the config entry for forItemId with a count of 1 and the BUY reason,
				// then lets that entry grant its own reward.
				LPayItem item = LPaymentConfigManager.GetPayConfigItem(forItemId, 1, DealPayReason.BUY, true);
				item.GiveReward();
			}
		},null,
                           LogData.Get(LPayReason.BUY, forItemId, 1, LLogPageManager.Instance.TopPageId)
		                   );
	}

	/// <summary>
	///  获取当前是大于等于该数量
	/// </summary>
	/// <returns></returns>
	public bool GetIsEnough(int itemId, int num)
	{
		// Returns true when the held count reaches num: with Count 3, num 3 gives true and num 4
		// gives false. An unknown itemId logs an error and returns false; a known item with num 0
		// or less always gives true.
		LItem item = LItemManager.Instance.GetItem(itemId);
		
		if (item == null)
		{
			Debug.LogError("没有找到 " + itemId + " 的物品信息");
			return false;
		}
		
		if (item.Count >= num)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	///  获取当前购买的信息
	/// </summary>
	/// <returns></returns>
	private void OnBuyResult(PayResult result, int param1, int payType)
	{
		// Only logs; nothing is granted here. The logged text reads param1 as the spent amount for
		// Coin and Diamond and as the charge id for Charge, while Fragment logs result.message
		// instead.
		if (result.code == PayResultCode.SUCCESS)
		{
			// A payType value outside the five cases logs nothing even on success.
			switch ((PayType)payType)
			{
			case PayType.Free:
				Debug.Log("购买成功，本次购买免费");
				break;
				
			case PayType.Coin:
				Debug.Log("购买成功，本次购买使用了金币 " + param1);
				break;
				
			case PayType.Diamond:
				Debug.Log("购买成功，本次购买使用了钻石 : " + param1);
				break;
				
			case PayType.Fragment:
				Debug.Log("购买成功，本次升级使用了材料升级 : " + result.message);
				break;
				
			case PayType.Charge:
				Debug.Log("购买成功，本次调用的计费点为 : " + param1);
				break;
			}
		}
		else
		{
			Debug.Log("购买失败 : " + result.message);
		}
	}

	/// <summary>
	///  获取当前升级的信息
	/// </summary>
	/// <returns></returns>
	private void OnUpgradeResult(PayResult result, int param1, int payType)
	{
		// Same shape as OnBuyResult, differing only in the logged wording for upgrades.
		if (result.code == PayResultCode.SUCCESS)
		{
			switch ((PayType)payType)
			{
			case PayType.Free:
				Debug.Log("升级成功，本次升级免费");
				break;
				
			case PayType.Coin:
				Debug.Log("升级成功，本次升级使用了金币 " + param1);
				break;
				
			case PayType.Diamond:
				Debug.Log("升级成功，本次升级使用了钻石 : " + param1);
				break;
				
			case PayType.Fragment:
				Debug.Log("升级成功，本次升级使用了材料升级 : " + result.message);
				break;
				
			case PayType.Charge:
				Debug.Log("升级成功，本次调用的计费点为 : " + param1);
				break;
			}
		}
		else
		{
			Debug.Log("升级失败 : " + result.message);
		}
	}

	/// <summary>
	///  获取当前升级的信息
	/// </summary>
	/// <returns></returns>
	private void OnQuicUpgradeResult(PayResult result, int param1, int payType)
	{
		// Same shape as OnUpgradeResult, with wording for the one-tap max-level upgrade.
		if (result.code == PayResultCode.SUCCESS)
		{
			switch ((PayType)payType)
			{
			case PayType.Free:
				Debug.Log("升级成功，本次一键满级免费");
				break;
				
			case PayType.Coin:
				Debug.Log("升级成功，本次一键满级使用了金币 " + param1);
				break;
				
			case PayType.Diamond:
				Debug.Log("升级成功，本次一键满级使用了钻石 : " + param1);
				break;
				
			case PayType.Fragment:
				Debug.Log("升级成功，本次一键满级使用了材料升级 : " + result.message);
				break;
				
			case PayType.Charge:
				Debug.Log("升级成功，本次调用的计费点为 : " + param1);
				break;
			}
		}
		else
		{
			Debug.Log("一键满级失败 : " + result.message);
		}
	}
	
	/// <summary>
	/// 总充值
	/// </summary>
	/// <returns></returns>
	public float GetTotalPay()
	{
		// Pass-through to the payment layer's running total; no caching here.
		return LPayment.Instance.TotalPay;
	}

	/// <summary>
	/// 当天充值
	/// </summary>
	/// <returns></returns>
	public float GetTodayPay()
	{
		return LPayment.Instance.TodayPay;
	}

	/// <summary>
	/// 是否正在充值
	/// </summary>
	/// <returns></returns>
	public bool GetIsPaying()
	{
		// Paying is reported as the inverse of IsCanPay, so this is true whenever the payment
		// layer refuses a new payment.
		return !LPayment.Instance.IsCanPay;
	}

	/// <summary>
	/// 支付计费点的次数统计
	/// </summary>
	/// <param name="paymentId"></param>
	/// <returns></returns>
	public int GetPaySuccessTimes(int paymentId)
	{
		return LPayment.Instance.GetPaySuccessTimes(paymentId);
	}

	/// <summary>
	/// 大额计费点
	/// </summary>
	public void AboutLargeCharge()
	{
		// Asks the payment layer whether a large charge point exists; the error-level log is
		// written in both cases.
		bool hasLargeCharge = LPayment.Instance.HasLargeCharge();

		Debug.LogError((hasLargeCharge ? "存在" : "不存在") + "大额计费点");

		if (hasLargeCharge)
		{
			// The same literal 999 is passed as the first argument here and as the quantity added
			// to item 1 on success. The log record uses -1 for both item and count.
			LPayment.Instance.StartLargePayment(999, delegate(SydazaSDK.PayResult ret, int cId, int type) 
			{
				if (ret.code == SydazaSDK.PayResultCode.SUCCESS)
				{
					// Inventory is changed only on SUCCESS; the log line below is written for
					// every outcome.
					LItemManager.Instance.AddItem(1, 999);
				}
				Debug.LogError("购买大额计费点" + (ret.code == SydazaSDK.PayResultCode.SUCCESS ? "成功" : "失败"));
			}, LogData.Get(LPayReason.BUY, -1, -1, LLogPageManager.Instance.TopPageId), "CHANNEL");
		}
	}

	/// <summary>
	/// 初始化运营商
	/// </summary>
	/// <param name="haveInternet"></param>
	public void InitOperator(bool haveInternet = true)
	{
		// With a network the operator is initialised at once; otherwise mobile network is enabled
		// first and initialisation is deferred.
		if (haveInternet)
		{
			LPayment.Instance.paySDK.InitOperator();
		}
		else
		{
			
			// Must be called before the timer starts, so the SDK sees the network as enabled
			// before the delayed initialisation.
			LPayment.Instance.paySDK.SetMobileNet(true);//设置联网状态
			
			// The timer named InitOperator is started with 3 as its first argument, and the
			// callback fires on each tick.
			LTimerTick.Get("InitOperator").Begin(3, -1, false, delegate(int time, bool isEnd)
             {
                 // Ticks before the end are ignored; InitOperator runs once, when isEnd is true.
                 if (isEnd)
                 {
                     LPayment.Instance.paySDK.InitOperator();
                 }
             });
		}
		
		
		
		string msg = "<color=#ff0000>初始化运营商属于计费SDK必须要接入的接口</color>\n"
					+"游戏启动之后如果有网络则直接调用该接口结束。如果没有网络，则需要展示一个UI，点击领取按钮之后调用设置网络接口<color=#ff0000>LPayment.Instance.paySDK.SetMobileNet</color>之后3秒的时间再调用初始化接口。\n"
					+"该展示<color=#ff0000>UI需要有领取奖励会尝试打开数据网络的提示</color>\n\n\n";
		msg += "<color=#ff0000>";
		msg += LAldenia.Instance.IsHaveInternet == false  ?  "当前无网络，先调用SetMobileNet接口之后等待3秒在调用初始化接口" : "当前有网络直接调用接口";
		msg += "</color>";
	}
	
	/// <summary>
	/// 设置SDK的联网状态
	/// </summary>
	public void SetMobileNet()
	{
		LPayment.Instance.paySDK.SetMobileNet(true);
	}
	
	/// <summary>
	/// 退出游戏
	/// </summary>
	public void ExitGame()
	{
		// Each check writes a log line before the call below, so a missing manager or SDK instance
		// shows up in the log.
		if(LSDKManager.Instance == null)
		{
			Debug.Log("LSDKManager.Instance == null");

		}
		if(LSDKManager.Instance.sdkInstance == null)
		{
			Debug.Log("LSDKManager.Instance.sdkInstance == null");
		}

		LSDKManager.Instance.sdkInstance.ExitGame();
	}
	
	/// <summary>
	/// 是否有更多游戏
	/// </summary>
	/// <returns></returns>
	public bool HaveMoreGame()
	{
		// Returns the SDK's answer unchanged; callers use it to decide whether a more-games entry
		// is shown.
		bool result = LPayment.Instance.paySDK.HaveMoreGame();
		
		string msg = "由于部分渠道必须要提供更多游戏按钮，所以该功能属于<color=#ff0000>必须要接入的逻辑</color>\n"
					+ "游戏首先通过该接口判断渠道是否有更多游戏，如果有则显示更多游戏按钮，否则隐藏按钮\n";
		msg += "\n\n";
		msg += result == false ?  "当前没有更多游戏入口" : "当前有更多游戏入口" ;
		return result;
	}
	
	/// <summary>
	/// 执行更多游戏方法
	/// </summary>
	public void ShowMoreGame()
	{
		// 判断SDK是否有更多游戏
		bool result = LPayment.Instance.paySDK.HaveMoreGame();
		// The SDK is asked again at call time, so StartMoreGame runs only if the SDK still reports
		// more games.
		if(result)
		{
			LPayment.Instance.paySDK.StartMoreGame();
		}
	}
	
 	/// <summary>
	/// 该方法只能在游戏启动之后调用一次，用于表示用于在进入游戏之前是否选择开启音乐选项
	/// </summary>
	public bool IsOpenMusic()
	{
		// Returns the SDK's answer unchanged; per the summary above it is meant to be read once
		// after launch.
		bool result = LPayment.Instance.paySDK.IsOpenMusic();
		string msg = "该方法只能在游戏启动之后调用一次，用于表示用于在进入游戏之前是否选择开启音乐选项";
		msg += "\n\n";
		msg += result == false ?  "当前关闭音效" : "当前开启音效";
		return result;
	}
	
	/// <summary>
	/// 获取关于信息
	/// </summary>
	public string GetAbout()
	{
		// The SDK text is returned as is.
		string msg = LPayment.Instance.paySDK.GetAbout();
		
		string msgInfo = "由于不同游戏在不同渠道的关于文本内容会有差异，所以帮助文本内容写到了配置文件中,通过该方法可以获取当前的关于内容\n\n";
		msgInfo += "当前的关于内容为:\n" + msg;
		return msg;
	}
	
	/// <summary>
	/// 获取帮助信息
	/// </summary>
	/// <returns></returns>
	public string GetHelp()
	{
		// The SDK text is returned as is, matching GetAbout.
		string msg = LPayment.Instance.paySDK.GetHelp();
		
		string msgInfo = "由于不同游戏在不同渠道的帮助文本内容会有差异，所以帮助文本内容写到了配置文件中,通过该方法可以获取当前的帮助内容\n\n";
		msgInfo += "当前的帮助内容为:\n" + msg;
		return msg;
	}

	/// <summary>
	/// 电信卡
	/// </summary>
	/// <returns></returns>
	public bool GetIsCTCard()
	{
		// Reads the SDK's carrier flag directly; the two methods below do the same for the other
		// two carriers.
		return LPayment.Instance.paySDK.IsCTCard;
	}
	
	/// <summary>
	/// 移动卡
	/// </summary>
	/// <returns></returns>
	public bool GetIsCMCard()
	{
		return LPayment.Instance.paySDK.IsCMCard;
	}
	
	/// <summary>
	/// 联通卡
	/// </summary>
	/// <returns></returns>
	public bool GetIsCUCard()
	{
		return LPayment.Instance.paySDK.IsCUCard;
	}
	
	 private void OnlyPhoneCanSee()
    {
        if (Application.isEditor)
        {
        }
    }
	
	/// <summary>
	/// 是否是开发接入过程中的白名单手机
	/// </summary>
	/// <returns></returns>
	public bool GetIsSpecialUser()
	{
		// Pass-through to the SDK flag for a whitelisted development device.
		return LPayment.Instance.paySDK.IsSpecialUser;
	}
}



/// <summary>
/// 支付数据
/// </summary>
public class PaymentData
{
	/// <summary>
	/// Which way of paying this entry describes; GetPayItem below treats PayType.Default as no
	/// usable way found.
	/// </summary>
	public PayType payType;
    /// <summary>
    /// Item id of the currency or fragment spent; the Charge entry reports the fixed id 1000
    /// instead.
    /// </summary>
    public int payItemId;
    /// <summary>
    /// Price in the unit of payType: the RMB price for Charge, otherwise a coin, diamond or
    /// fragment amount.
    /// </summary>
    public float payPrice;
    /// <summary>
    /// Copied from the config entry's count, not from the caller's request.
    /// </summary>
    public int buyNum;
}




/// <summary>
/// 支付配置
/// </summary>
public class PaymentConfig : MonoBehaviour
{
    /// <summary>
    /// SDK ids used as string keys when SDKBaseLink.MissionOrders reads the pending-order JSON;
    /// each one maps to an item id passed to GetItemGift.
    /// </summary>
    public const int SDKId_VIP1 = 1;       //黄金vip(30元)
    public const int SDKId_VIP2 = 2;       //钻石vip(60元)
    public const int SDKId_Gift_CJHT_30 = 3;     //豪华礼包(30元)
    public const int SDKId_Gift_WDBS_30 = 4;     //王者套装(30元)
    public const int SDKId_Gift_FuLi_01 = 5;     //套装礼包(30元)
    public const int SDKId_Sheep5_LYY = 6;       //小绵羊回归1(35元)
    public const int SDKId_Sheep6_HJXYY = 7;     //小绵羊皇家回归(6元)
    public const int SDKId_Car5_XJ = 8;          //赛车5(12元)
    public const int SDKId_Car6_ZS = 9;          //赛车6(25元)
    public const int SDKId_MaxLevel = 10;        //直接升满级
    public const int SDKId_Coin_6 = 11;          //金币(6元)
    public const int SDKId_Coin_18 = 12;         //金币(18元)
    public const int SDKId_Diamond_2 = 13;       //钻石(2元)
    public const int SDKId_Diamond_12 = 14;      //钻石(12元)
    public const int SDKId_Gift_001 = 15;        
    public const int SDKId_Gift_YSQ_15 = 16; 
    public const int SDKId_Month = 100;          //月卡

    // ---- 仅仅是读取计费点的相关信息 ---------
    
    /// <summary>
    /// 只能获得定义的单个计费点
    /// </summary>
    /// <returns>The item.</returns>
    /// <param name="itemId">道具id</param>
    public static LPayConfigItem GetPayConfig(int itemId)
    {
    	// 指针式获取
        return LPaymentConfigManager.GetPayConfig(itemId);
    }
    
	/// <summary>
    /// 获取道具计价项
    /// @param itemId 道具id
	/// </summary>
	/// <returns>道具计价项 </returns>
	public static LPayItem GetPayConfigItem(int itemId, int count = 1, DealPayReason dealPayReason = DealPayReason.Standard, bool isBuy = true)
	{
		// 指针式获取
        return LPaymentConfigManager.GetPayConfigItem(itemId, count, dealPayReason, isBuy);
	}

	/// <summary>
    /// 获取道具计价项
    /// @param itemId 道具id
	/// </summary>
	/// <returns>道具计价项 </returns>
	public static LPayItem GetPayConfigItem(int itemId, DealPayReason dealPayReason)
	{
		// 指针式获取
        return LPaymentConfigManager.GetPayConfigItem(itemId, 1, dealPayReason, true);
	}

    /// <summary>
    /// 获取道具的所有的付款项
    /// </summary>
    /// <returns>付款项</returns>
    public static Dictionary<PayType, PaymentData> GetPayItem(int itemId, int count, DealPayReason dealPayReason)
    {
        // Starts empty and stays empty when no config entry exists for itemId.
        Dictionary<PayType, PaymentData> result = new Dictionary<PayType, PaymentData>();
		// Always asks for the purchase form (isBuy true) of the entry.
		LPayItem payItem = GetPayConfigItem(itemId, count, dealPayReason, true);

        if (payItem != null)
        {
            // 钻石
            PaymentData pd = GetPayItem(payItem, PayType.Diamond);
            // Each lookup asks for one specific type and gets back that type or a non-usable
            // result, so no key is added twice. For example, an entry priced at 500 coins with a
            // charge id of 3 yields exactly Coin and Charge entries.
            if (pd.payType != PayType.Default)
            {
                result.Add(pd.payType, pd);
            }

            // 金币
            pd = GetPayItem(payItem, PayType.Coin);
            if (pd.payType != PayType.Default)
            {
                result.Add(pd.payType, pd);
            }

            // 计费点
            pd = GetPayItem(payItem, PayType.Charge);
            if (pd.payType != PayType.Default)
            {
                result.Add(pd.payType, pd);
            }

            // 材料
            pd = GetPayItem(payItem, PayType.Fragment);
            if (pd.payType != PayType.Default)
            {
                result.Add(pd.payType, pd);
            }
        }

        return result;
    }

    /// <summary>
    /// 获取付款项中的某种付款方式
    /// </summary>
    /// <returns>付款项</returns>
    public static PaymentData GetPayItem(LPayItem payItem, PayType payType)
    {
        // Checked in the order Charge, Coin, Diamond, Fragment; with PayType.Default the first
        // priced way wins. An entry with no charge id and no coin price but 20 diamonds returns
        // Diamond at 20, while a specific payType checks only its own block.
        PaymentData paymentData = new PaymentData();

        // 计费
        if (payType == PayType.Default || payType == PayType.Charge)
        {
            // A charge id of 0 or less means the entry cannot be bought through a charge point.
            if (payItem.chargeId > 0)
            {
                paymentData.payType = PayType.Charge;
                paymentData.payItemId = 1000;
                paymentData.payPrice = payItem.priceInRMB;
                paymentData.buyNum = payItem.count;
                return paymentData;
            }
        }

        // 金币
        if (payType == PayType.Default || payType == PayType.Coin)
        {
            if (payItem.priceInCoin > 0)
            {
                paymentData.payType = PayType.Coin;
                paymentData.payItemId = 2;
                paymentData.payPrice = payItem.priceInCoin;
                paymentData.buyNum = payItem.count;
                return paymentData;
            }
        }

        // 钻石
        if (payType == PayType.Default || payType == PayType.Diamond)
        {
            if (payItem.priceInDiamond > 0)
            {
                paymentData.payType = PayType.Diamond;
                paymentData.payItemId = 1;
                paymentData.payPrice = payItem.priceInDiamond;
                paymentData.buyNum = payItem.count;
                return paymentData;
            }
        }

        // 碎片
        if (payType == PayType.Default || payType == PayType.Fragment)
        {
            // Only the first fragment entry is reported; a null or empty list skips this block.
            if (payItem.priceInFragments != null && payItem.priceInFragments.Count > 0)
            {
                paymentData.payType = PayType.Fragment;
                paymentData.payItemId = payItem.priceInFragments[0].itemId;
                paymentData.payPrice = payItem.priceInFragments[0].Count;
                paymentData.buyNum = payItem.count;
                return paymentData;
            }
        }

        // Reached when nothing matched: the PaymentData is returned with its fields left at their
        // defaults.
        return paymentData;
    }
    
    	/// <summary>
	/// 获取计费点对象
	/// @param chargeId
	/// </summary>
	/// <returns>The charge.</returns>
	public static LChargeItem GetCharge(int chargeId)
	{
		// Pass-through to the config manager's charge table.
		return LPaymentConfigManager.GetCharge(chargeId);
	}
	
	/// <summary>
	/// 购买回调
	/// </summary>
	/// <param name="itemId"></param>
	/// <param name="num"></param>
	public static string GetItemBuyBack(int itemId, int num)
	{
        // Stays empty when nothing is granted, such as for a role id already owned.
        string str = string.Empty;

		switch (itemId)
		{
		    case 3:
		        // Adds num energy; only this case and the default one use num in the returned
		        // text.
		        EnargyMgr.self.AddEnargy(num);
                str = "体力X" + num;
		        break;

		    case 6:
		        // Both VIP cases ignore num and return a fixed label.
		        PanelVip.BuyVip(6);
                str = "黄金VIP";
		        break;

            case 7:
                PanelVip.BuyVip(7);
                str = "钻石VIP";
                break;

            case 110:
                PanelGiftCarAll.BuyBack();
                // The bundle cases run their panel's BuyBack and label the result with the item's
                // configured name; GetItem must find the id for the name lookup to work.
                str = LItemManager.Instance.GetItem(itemId).name;
                break;

            case 111:
                PanelGiftRoleAll.BuyBack();
                str = LItemManager.Instance.GetItem(itemId).name;
                break;

            case 112:
            case 119:
                PanelBuyGift_01.BuyBack(itemId);
                str = LItemManager.Instance.GetItem(itemId).name;
                break;

            case 118:
                PanelGiftYSQ.BuyBack();
                str = LItemManager.Instance.GetItem(itemId).name;
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                
                // Role ids are granted only when not already owned, so a repeat purchase changes
                // nothing and returns an empty string.
                if (!GameDataSave.BeHas(itemId))
                {
                    // Maps the item id to a role and records that role as bought by its type and
                    // index.
                    Role role = ItemID.GetRole((itemId));
                    GameDataSave.BuyRole(role.roleType, role.roleI);
                    str = LItemManager.Instance.GetItem(itemId).name;
                }
                break;

            default:
                // Any other id is added to inventory num times over: id 50 with num 2 adds 2 and
                // returns the name followed by X2.
                LItemManager.Instance.AddItem(itemId, num);
                str = LItemManager.Instance.GetItem(itemId).name + "X" + num;
		        break;
		}
		return str;
	}

    /// <summary>
    /// 购买礼物得到道具
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="count"></param>
    public static void GetItemGift(int itemId, int count = 1, bool buy = true)
    {
        // Grants without returning text. Unlike GetItemBuyBack, ids without a case are ignored,
        // and several cases grant only when buy is false, which is the form MissionOrders uses.
        switch (itemId)
        {
            case 116:
                // The currency cases scale with count: 116 with count 3 adds 60 of item 1, and 114
                // with count 2 adds 120000 of item 2.
                if (!buy)
                {
                    LItemManager.Instance.AddItem(1, 20 * count);
                }
                break;

            case 117:
                if (!buy)
                {
                    LItemManager.Instance.AddItem(1, 180 * count);
                }
                break;

            case 114:
                if (!buy)
                {
                    LItemManager.Instance.AddItem(2, 60000 * count);
                }
                
                break;

            case 115:
                if (!buy)
                {
                    LItemManager.Instance.AddItem(2, 200000 * count);
                }
                break;

            case 6:
                PanelVip.BuyVip(6);
                break;

            case 7:
                PanelVip.BuyVip(7);
                break;

            case 110:
                PanelGiftCarAll.BuyBack();
                break;

            case 111:
                PanelGiftRoleAll.BuyBack();
                break;

            case 112:
            case 119:
                PanelBuyGift_01.BuyBack(itemId);
                break;

            case 118:
                // The 118 gift panel's BuyBack runs only when buy is false, while 110, 111, 112
                // and 119 above run theirs regardless of buy.
                if (!buy)
                {
                    PanelGiftYSQ.BuyBack();
                }
                break;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
                // As in GetItemBuyBack, an owned role is not granted again.
                if (!GameDataSave.BeHas(itemId))
                {
                    Role role = ItemID.GetRole((itemId));
                    GameDataSave.BuyRole(role.roleType, role.roleI);
                }
                break;

			default:
				break;
        }
    }
}

public class SDKBaseLink : MonoBehaviour
{
    /// <summary>
    /// 漏单检查
    /// </summary>
    public void MissionOrders(string value)
    {
        // Receives the pending-order data as a JSON object string keyed by SDK id, with a count as
        // each value.
        print("SendMesage == " + value);
        LitJson.JsonData json = LitJson.JsonMapper.ToObject(value);
        print("漏单信息 == " + json.ToString());
        // LitJson's JsonData implements IDictionary, so this cast lets Contains test whether a key
        // is present without reading it.
        System.Collections.IDictionary orders = json;

        // Each block below needs the key to be present and its value to be other than "0"; a
        // missing key or a 0 grants nothing.
        if (orders.Contains(PaymentConfig.SDKId_VIP1.ToString()))
        {
            if (json[PaymentConfig.SDKId_VIP1.ToString()].ToString() != "0")
            {
                // VIP and bundle orders grant once with count 1 whatever the non-zero value is.
                PaymentConfig.GetItemGift(6, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_VIP2.ToString()))
        {
            if (json[PaymentConfig.SDKId_VIP2.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(7, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Gift_CJHT_30.ToString()))
        {
            if (json[PaymentConfig.SDKId_Gift_CJHT_30.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(110, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Gift_WDBS_30.ToString()))
        {
            if (json[PaymentConfig.SDKId_Gift_WDBS_30.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(111, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Gift_FuLi_01.ToString()))
        {
            if (json[PaymentConfig.SDKId_Gift_FuLi_01.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(112, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Sheep5_LYY.ToString()))
        {
            if (json[PaymentConfig.SDKId_Sheep5_LYY.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(14, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Sheep6_HJXYY.ToString()))
        {
            if (json[PaymentConfig.SDKId_Sheep6_HJXYY.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(15, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Car5_XJ.ToString()))
        {
            if (json[PaymentConfig.SDKId_Car5_XJ.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(24, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Car6_ZS.ToString()))
        {
            if (json[PaymentConfig.SDKId_Car6_ZS.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(25, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_MaxLevel.ToString()))
        {
            if (json[PaymentConfig.SDKId_MaxLevel.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(113, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Coin_6.ToString()))
        {
            if (json[PaymentConfig.SDKId_Coin_6.ToString()].ToString() != "0")
            {
                // For the currency ids the value itself is the count: {"11":"2"} calls
                // GetItemGift(114, 2, false) and adds 120000 of item 2. A value that is not an
                // integer makes int.Parse throw and ends processing of the remaining keys.
                PaymentConfig.GetItemGift(114, int.Parse(json[PaymentConfig.SDKId_Coin_6.ToString()].ToString()), false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Coin_18.ToString()))
        {
            if (json[PaymentConfig.SDKId_Coin_18.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(115, int.Parse(json[PaymentConfig.SDKId_Coin_18.ToString()].ToString()), false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Diamond_2.ToString()))
        {
            if (json[PaymentConfig.SDKId_Diamond_2.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(116, int.Parse(json[PaymentConfig.SDKId_Diamond_2.ToString()].ToString()), false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Diamond_12.ToString()))
        {
            if (json[PaymentConfig.SDKId_Diamond_12.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(117, int.Parse(json[PaymentConfig.SDKId_Diamond_12.ToString()].ToString()), false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Gift_001.ToString()))
        {
            if (json[PaymentConfig.SDKId_Gift_001.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(119, 1, false);
            }
        }

        if (orders.Contains(PaymentConfig.SDKId_Gift_YSQ_15.ToString()))
        {
            if (json[PaymentConfig.SDKId_Gift_YSQ_15.ToString()].ToString() != "0")
            {
                PaymentConfig.GetItemGift(118, 1, false);
            }
        }
        
    }
}

/// <summary>
/// 按渠道判断是否显示
/// </summary>
public class ShowByJudgeChannels : MonoBehaviour
{
    /// <summary>
    /// Used when the channel check reports an operator channel.
    /// </summary>
    [CNName("运行商显示")]
    public bool beChannelYYS = false;
    /// <summary>
    /// Used for every other channel; defaults to shown.
    /// </summary>
    [CNName("渠道显示")]
    public bool beChannelQD = true;

    public GameObject[] showObjList;

    void OnEnable()
    {
        // Checked on every enable, so the objects follow the current channel each time this
        // component turns on.
        bool beYYS = AldeniaManager.GetInstance.JudgeChannel();
        bool result = beYYS ? beChannelYYS : beChannelQD;
        // Every listed object gets the same active state; an empty array changes nothing.
        for (int i = 0, len = showObjList.Length; i < len; i++)
        {
            showObjList[i].SetActive(result);
        }
    }
}
