/*
 * Decides whether to pop up a purchase offer for a UI location, using a config string that
 * GetShowGiftBoxData parses into rows of integers. beShowGiftBox rolls the chance of each row that
 * matches the location and still has shows left, and skips gifts already bought. Among the gifts
 * left it picks the cheapest under 50, decrements that row's count and opens its panel. Queries
 * return false until data has been parsed, or when the channel check passes. The two button checks
 * return true first whenever InitSet.self.popUpPayment is set.
 */
using UnityEngine;

public class ShowGiftBox : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so with several instances the last one to wake is the one reached.
    /// </summary>
    public static ShowGiftBox self;

    /// <summary>
    /// False until GetShowGiftBoxData runs; the query methods check it before reading
    /// showGiftBoxData, which is null until then.
    /// </summary>
    bool hasShowGiftBox = false;

    /// <summary>
    /// Config gift ids are matched by the switch in beShowGiftBox, not by these values. For
    /// example, id 4 selects the member with value 6, and id 13 selects the one with value 8.
    /// </summary>
    public enum GiftBoxEnum
    {
        Gift_NULL = 0,//礼包枚举
        Gift_VIP1,
        Gift_VIP2,
        Gift_VIP_ALL,
        喜羊羊黄金战队,//发送对应的礼包序号过来希望能发送邮件系统过来的数据一致
        喜羊羊黄金战队_卡牌,
        超级机甲合体,
        青青草原福利,
        灰太狼的礼物,
        懒羊羊,
        黄金喜羊羊,
        星际机甲,
        战神机甲,
        羊村开心红包,
    }
    /// <summary>
    /// One array per config entry: [0] gift id, [1] location id compared with GiftBoxPathEnum, [2]
    /// chance in percent, [3] remaining shows, decremented on each pop-up.
    /// </summary>
    int[][] showGiftBoxData;

    void Awake()
    {
        self = this;
    }

    public void GetShowGiftBoxData(string data)
    {
        // Example: "1_3_50_2,12_5_100_1" gives two rows, {1,3,50,2} and {12,5,100,1}.
        if (data.Contains(","))
        {
            string[] strs_01 = data.Split(',');//分割多个挑选

            showGiftBoxData = new int[strs_01.Length][];
            for (int i = 0; i < strs_01.Length; i++)
            {
                //拆分内容
                int[] _data = getData(strs_01[i]);

                showGiftBoxData[i] = _data;
            }
            hasShowGiftBox = true;
        }
        else
        {
            // An entry without a comma must contain an underscore; otherwise the flag is cleared
            // and any earlier rows are left in place.
            int[] _data = getData(data);
            if (_data == null)
            {
                hasShowGiftBox = false;
                return;
            }

            showGiftBoxData = new int[1][];
            showGiftBoxData[0] = _data;

            hasShowGiftBox = true;
        }

        hasShowGiftBox = true;
    }
    //获取表单信息 礼包1_界面行为k_概率k_判断条件control
    int[] getData(string str_data)
    {
        // Splits one entry on underscores into integers, one per part. Returns null when there is
        // no underscore. int.Parse throws FormatException on a part that is not an integer, which
        // aborts the caller's whole parse.
        if (str_data.Contains("_"))
        {
            string[] strs_01 = str_data.Split('_');

            int[] temp_resData = new int[strs_01.Length];

            for (int i = 0; i < strs_01.Length; i++)
            {
                temp_resData[i] = int.Parse(strs_01[i]);
            }

            return temp_resData;

        }
        return null;
    }




    /// <summary>
    /// Rows are tested in order. Each row matching pathenum with shows left rolls Random.Range(1,
    /// 100), an int from 1 to 99, and passes when the roll is at most its chance. A chance of 99 or
    /// more therefore always passes, and 0 never does.
    /// </summary>
    public bool beShowGiftBox(GiftBoxPathEnum pathenum)
    {
        if (!hasShowGiftBox)
            return false;

        if (AldeniaManager.GetInstance.JudgeChannel())
            return false;

        GiftBoxEnum giftEnum = GiftBoxEnum.Gift_NULL;
        // Starting ceiling: only gifts priced below 50 qualify. Each accepted gift lowers the
        // ceiling to its own price, so the cheapest passing row wins. On equal prices the earlier
        // row is kept, because the test is strict.
        float maxPrice = 50;
        int targetCellInd = 0;//对应礼包数次

        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            //界面对应的条数是否一致可以弹出
            if ((int)pathenum == showGiftBoxData[i][1] && showGiftBoxData[i][3] > 0)
            {
                int temp_RandomPH = UnityEngine.Random.Range(1, 100);
                if (temp_RandomPH <= showGiftBoxData[i][2])
                {
                    // Example: rows for ids 1 and 12 both pass, priced 30 and 6. The loop ends
                    // holding the id-12 offer and that row's index.
                    switch (showGiftBoxData[i][0])
                    {
                        case 1://vip1
                            if (!PanelVip.beBuyVip1)
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.Gift, true).priceInRMB)
                                {

                                    giftEnum = GiftBoxEnum.Gift_VIP1;
                                    maxPrice = PaymentConfig.GetPayConfigItem(6, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
								}
							}
							break; 
						case 2://vip2
                            if (!PanelVip.beBuyVip2)
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.Gift, true).priceInRMB)  
                                {

                                    giftEnum = GiftBoxEnum.Gift_VIP2;
                                    maxPrice = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
								}
							}
							break; 
						case 3://vip1 vip2
                            // Offered while either VIP level is still unbought, priced by the same
                            // pay item as id 2.
                            if (!PanelVip.beBuyVip1 || !PanelVip.beBuyVip2)
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.Gift_VIP_ALL;
                                    maxPrice = PaymentConfig.GetPayConfigItem(7, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                            break;
                        case 5://喜羊羊黄金战队
                            // Ids 5 and 6 share the same purchase check and pay item, so when both
                            // pass, the earlier row wins.
                            if (!PanelGiftRoleAll.CheckBuy())
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(111, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.喜羊羊黄金战队;
                                    maxPrice = PaymentConfig.GetPayConfigItem(111, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                                break;
                        case 6://喜羊羊黄金战队_卡牌
                            if (!PanelGiftRoleAll.CheckBuy())
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(111, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.喜羊羊黄金战队_卡牌;
                                    maxPrice = PaymentConfig.GetPayConfigItem(111, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                            break;
                        case 4://超级机甲
                            if (!PanelGiftCarAll.CheckBuy())
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(110, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.超级机甲合体;
                                    maxPrice = PaymentConfig.GetPayConfigItem(110, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                                break;
                        case 7://青青草原福利
                            if (!PanelBuyGift_01.beBuyGiftQGLW)
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(112, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.青青草原福利;
                                    maxPrice = PaymentConfig.GetPayConfigItem(112, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                                break;
                        case 8://懒洋洋礼包
							if (!GameDataSave.BeHas (RoleType.T_Sheep, 4)) {
                                // Role and car offers check ownership with GameDataSave.BeHas,
                                // look the pay item up by role id, and skip the row when no item
                                // comes back.
                                LPayItem temp_lpayItem = PaymentConfig.GetPayConfigItem (ItemID.GetRoleItemID (RoleType.T_Sheep, 4), 1, DealPayReason.Gift, true);
								if (temp_lpayItem != null) {
									if (maxPrice > temp_lpayItem.priceInRMB) {
										giftEnum = GiftBoxEnum.懒羊羊;
										maxPrice = temp_lpayItem.priceInRMB;
										targetCellInd = i;
									}
								}
							}
							break;
						case 9://黄金喜洋洋
							if (!GameDataSave.BeHas (RoleType.T_Sheep, 5)) {
								LPayItem temp_lpayItem = PaymentConfig.GetPayConfigItem (ItemID.GetRoleItemID (RoleType.T_Sheep, 5), 1, DealPayReason.Gift, true);
								if (temp_lpayItem != null) {
									if (maxPrice > temp_lpayItem.priceInRMB) {
										giftEnum = GiftBoxEnum.黄金喜羊羊;
										maxPrice = temp_lpayItem.priceInRMB;
										targetCellInd = i;
									}
								}
							}
							break; 
						case 10://星际机甲
							if (!GameDataSave.BeHas (RoleType.T_Car, 4)) {
								LPayItem temp_lpayItem = PaymentConfig.GetPayConfigItem (ItemID.GetRoleItemID (RoleType.T_Car, 4), 1, DealPayReason.Gift, true);
								if (temp_lpayItem != null) {
									if (maxPrice > temp_lpayItem.priceInRMB) {
										giftEnum = GiftBoxEnum.星际机甲;
										maxPrice = temp_lpayItem.priceInRMB;
										targetCellInd = i;
									}
								}
							}
							break; 
						case 11://战神机甲
							if (!GameDataSave.BeHas (RoleType.T_Car, 5)) {
								LPayItem temp_lpayItem = PaymentConfig.GetPayConfigItem (ItemID.GetRoleItemID (RoleType.T_Car, 5), 1, DealPayReason.Gift, true);
								if (temp_lpayItem != null) {
									if (maxPrice > temp_lpayItem.priceInRMB) {
										giftEnum = GiftBoxEnum.战神机甲;
										maxPrice = temp_lpayItem.priceInRMB;
										targetCellInd = i;
									}
								}
							}
							break;
                        case 12://羊村开心红包
                            // Id 12 has no ownership check, so it stays eligible each time its
                            // roll passes while shows remain.
                            if (maxPrice > PaymentConfig.GetPayConfigItem(118, 1, DealPayReason.Gift, true).priceInRMB)
                            {
                                giftEnum = GiftBoxEnum.羊村开心红包;
                                maxPrice = PaymentConfig.GetPayConfigItem(118, 1, DealPayReason.Gift, true).priceInRMB;
                                targetCellInd = i;
                            }
                            break;
                        case 13://灰太狼的礼物
                            if (!PanelBuyGift_01.beBuyGift001)
                            {
                                if (maxPrice > PaymentConfig.GetPayConfigItem(119, 1, DealPayReason.Gift, true).priceInRMB)
                                {
                                    giftEnum = GiftBoxEnum.灰太狼的礼物;
                                    maxPrice = PaymentConfig.GetPayConfigItem(119, 1, DealPayReason.Gift, true).priceInRMB;
                                    targetCellInd = i;
                                }
                            }
                            break;
                    }

                }
            }
        }

        // Gift_NULL means no row qualified. Otherwise only the chosen row's count drops, for
        // example from 1 to 0, after which that row is no longer considered.
        if (giftEnum != GiftBoxEnum.Gift_NULL)
        {
            showGiftBoxData[targetCellInd][3] -= 1;//减去次数

            openGiftBox(giftEnum); //直接打开一个礼包

            return true;
        }

            return false;
	}
	
    /// <summary>
    /// Opens the panel for the chosen gift. Paired members sharing a panel are told apart by an
    /// index argument, and role and car offers pass the same index their ownership was checked
    /// with.
    /// </summary>
    void openGiftBox(GiftBoxEnum boxenum)
    {
        switch (boxenum)
        {
            case GiftBoxEnum.Gift_VIP1:
                PanelVip.OpenPanel(PanelVip.VIPShowType.黄金VIP, false);
                break;
            case GiftBoxEnum.Gift_VIP2:
                PanelVip.OpenPanel(PanelVip.VIPShowType.超级至尊VIP, false);
                break;
            case GiftBoxEnum.Gift_VIP_ALL:
                PanelVip.OpenPanel(PanelVip.VIPShowType.全部, false);
                break;
            case GiftBoxEnum.喜羊羊黄金战队://creategift
                PanelGiftRoleAll.OpenPanel(0);
                break;
            case GiftBoxEnum.喜羊羊黄金战队_卡牌://createcard
                PanelGiftRoleAll.OpenPanel(1);
                break;
            case GiftBoxEnum.超级机甲合体:
                PanelGiftCarAll.OpenPanel();
                break;
            case GiftBoxEnum.青青草原福利:
                PanelBuyGift_01.OpenPanel(0);
                break;
            case GiftBoxEnum.灰太狼的礼物:
                PanelBuyGift_01.OpenPanel(1);
                break;
            case GiftBoxEnum.懒羊羊:
                PanelPushBuyRole.OpenPanel(4);
                break;
            case GiftBoxEnum.黄金喜羊羊:
                PanelPushBuyRole.OpenPanel(5);
                break;
            case GiftBoxEnum.星际机甲:
                PanelPushBuyCar.OpenPanel(4);
                break;
            case GiftBoxEnum.战神机甲:
                PanelPushBuyCar.OpenPanel(5);
                break;
        }
    }

    /// <summary>
    /// True whenever InitSet.self.popUpPayment is set. Otherwise true when some row pairs location
    /// 5 with gift id 12, regardless of its chance or remaining shows.
    /// </summary>
    public bool beShowGiftYSQBtn()
    {
        if (InitSet.self.popUpPayment)
            return true;

        if (!hasShowGiftBox)
            return false;

        if (AldeniaManager.GetInstance.JudgeChannel())
            return false;

        for (int i = 0; i < showGiftBoxData.Length; i++)
        {
            //界面对应的条数是否一致可以弹出
            if (showGiftBoxData[i][1] == 5 && showGiftBoxData[i][0] == 12)//进入暂停界面并且为开心红包 与val相关
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true only when InitSet.self.popUpPayment is set; every other path returns false.
    /// </summary>
    public bool beShowTryRoleBuy()
    {
        if (InitSet.self.popUpPayment)
            return true;

        if (!hasShowGiftBox)
            return false;

        if (AldeniaManager.GetInstance.JudgeChannel())
            return false;

        return false;
    }

}
