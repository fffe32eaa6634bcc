/*
 * Holds three reward slots (coin, debris item and diamond), computes or loads their counts, grants
 * them and animates their appearance. A chapter win uses GetRewardData, which applies bonuses and
 * adds the items to the inventory, while endless mode only copies counts from Data.self.
 * showDetials then pops in each non-empty slot with a stagger and returns the total stagger time.
 * SetRewardDouble grants every non-zero count again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettleReward : MonoBehaviour
{
    /// <summary>
    /// 奖励容器
    /// </summary>
    public Transform[] rewardItems;
    /// <summary>
    /// 奖励图片
    /// </summary>
    public Image[] rewardImgs;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public Text[] rewardNums;
    /// <summary>
    /// 奖励粒子
    /// </summary>
    public Transform[] particles;
    /// <summary>
    /// 奖励数据(1-游戏币，2-黄沙，3-钻石)
    /// </summary>
    [System.NonSerialized]
    public GameItemData[] gameItems;

    

    private void Awake()
    {
        // There are always three slots, so rewardItems, rewardImgs, rewardNums and particles must
        // not have more than three entries, since the loops run over rewardItems.Length.
        gameItems = new GameItemData[3];
        for (int i = 0; i < gameItems.Length; i++)
        {
            gameItems[i] = new GameItemData();
        }
    }

    /// <summary>
    /// 获得游戏奖励
    /// </summary>
    public void GetRewardData()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            //获得金币
            if (i == 0)
            {
                gameItems[0].itemNum = ChapterMgr.self.getChapterRewardCoins(Data.self.selectChapterI);

                //奖励获取加成
                int vip2Add = 0;
                if (PanelVip.beBuyVip1)
                {
                    vip2Add += 5;
                }
                if (PanelVip.beBuyVip2)
                {
                    vip2Add += 10;
                }

                //使用金币两倍卡
                if (Data.self.beUsePropCoinAdd)
                {
                    vip2Add += 50;
                }

                //加成奖励
                if (vip2Add != 0)
                {
                    // Bonus percentages add up and use integer division. 200 coins with both VIPs
                    // (15) gives 230, and adding the double card (65) gives 330.
                    gameItems[0].itemNum = gameItems[0].itemNum + gameItems[0].itemNum * vip2Add / 100;
                }

                gameItems[0].itemEnum = ItemEnum.Coin;
            }
            //奖励残糖
            else if (i == 1)
            {
                // This slot is replaced by the chapter's debris item, so its item type and icon
                // come from the chapter config; the card doubles only its count.
                gameItems[1] = ChapterMgr.self.getChapterRewardDebris(Data.self.selectChapterI);
                rewardImgs[i].sprite = Constant.getItemImg((int)gameItems[1].itemEnum);

                if (Data.self.beUsePropDerisAdd)
                {
                    gameItems[1].itemNum = gameItems[1].itemNum * 2;
                }
            }
            //奖励钻石
            else if (i == 2)
            {
                gameItems[2].itemNum = ChapterMgr.self.getChapterRewardDiamond(Data.self.selectChapterI);
                gameItems[2].itemEnum = ItemEnum.Diamond;
            }

            //文字显示
            if (gameItems[i].itemNum > 0)
            {
                // Only positive counts get a label and are added to the inventory; empty slots
                // keep whatever text they had.
                rewardNums[i].text = "x" + gameItems[i].itemNum;
                LItemManager.Instance.AddItem((int)gameItems[i].itemEnum, gameItems[i].itemNum);
            }
        }
    }

    /// <summary>
    /// 无尽模式 - 结算
    /// </summary>
    public void GetRewardDataOnEndLess()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            // Only counts are copied; item types are left as they are, and nothing is added to the
            // inventory here.
            gameItems[i].itemNum = Data.self.endLessRewardItemData[i];

            if (Data.self.endLessRewardItemData[i] > 0)
            {
                rewardNums[i].text = "x" + Data.self.endLessRewardItemData[i];
            }
        }
    }

    /// <summary>
    /// 显示详细奖励
    /// </summary>
    /// <returns>The detials.</returns>
    public float showDetials()
    {
        hideTransform();
        float delayTime = 0f;
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (gameItems[i].itemNum > 0)
            {
                rewardItems[i].gameObject.SetActive(true);
                // Each shown slot starts almost invisible and is scheduled 0.15 s after the
                // previous one. Three non-empty slots start at 0, 0.15 and 0.3 s, and the method
                // returns 0.45.
                rewardItems[i].localScale = new Vector3(0.01f, 0.01f, 0.01f);
                StartCoroutine(ShowInitAni(delayTime, i));
                delayTime += 0.15f;
            }
        }
        return delayTime;
    }

    private IEnumerator ShowInitAni(float delaytime, int index)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        particles[index].gameObject.SetActive(true);
        // Scales up to 1.2, down to 0.9, then settles at 1. SetUpdate(true) runs each tween on
        // unscaled time, so it plays while the game is paused.
        rewardItems[index].DOScale(1.2f, 0.2f).SetUpdate(true).OnComplete(delegate()
        {
            rewardItems[index].DOScale(0.9f, 0.1f).SetUpdate(true).OnComplete(() =>
           {
               rewardItems[index].DOScale(1f, 0.05f).SetUpdate(true);
           });
                
        }).SetUpdate(true);
    }

    /// <summary>
    /// 隐藏Transform
    /// </summary>
    private void hideTransform()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].gameObject.SetActive(false);
            particles[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 通过视频结算双倍奖励
    /// </summary>
    public void SetRewardDouble()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            //文字显示
            if (gameItems[i].itemNum != 0)
            {
                // The current count is granted once more and the label doubles: 230 coins adds
                // another 230 and shows x460.
                LItemManager.Instance.AddItem((int)gameItems[i].itemEnum, gameItems[i].itemNum);
                gameItems[i].itemNum = gameItems[i].itemNum + gameItems[i].itemNum;
                rewardNums[i].text = "x" + gameItems[i].itemNum;
            }
        }
    }

}
