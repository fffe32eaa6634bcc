/*
 * Fills the level-goal target text and the reward icons for a zero-based chapter index. The target
 * text is chosen by the chapter's target type. Each reward icon is shown or hidden depending on
 * whether ChapterMgr reports that reward for the chapter.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTarget : MonoBehaviour {
    public Text targetTX;
    public Transform rewardDiamondTF;
    public Transform rewardCoinsTF;
    public Transform rewardDebrisTF;
    public Image rewardDebrisImg;
    public Text tips;

    public void showDetials(int chapterI) {
        showLevelTarget(chapterI);
        showChapterReward(chapterI);
    }

    void showLevelTarget(int chapterI) {
        ChapterMgr.ChapterContrl contrl = ChapterMgr.self.chaptersCtrl[chapterI];
        // Target types not listed here leave the text from the previously shown chapter. Reach_End
        // and FlyDistance show the same text.
        switch (contrl.chapterType) {
        case ChapterTargetType.Resuce_Animal_Mode:
            // The numbers come from the chapter's own config fields, joined into the Chinese
            // target sentence.
            targetTX.text = "击败" + contrl.resuceAnimalModeNums + "波恶狼";
            break;
        case ChapterTargetType.Resuce_Animal:
            targetTX.text = "击败" + contrl.resuceAnimalNum + "只恶狼";
            break;
        case ChapterTargetType.Resuce_Boss:
            targetTX.text = "击败" + Constant.self.GetBoss(contrl.bossEnum).bossName;
            break;
        case ChapterTargetType.Limit_Time:
            targetTX.text = "坚守阵地" + contrl.limitTime + "秒";
            break;
        case ChapterTargetType.Reach_End:
            targetTX.text = "抵达终点";
            break;
        case ChapterTargetType.FlyDistance:
            targetTX.text = "抵达终点";
            break;
        case ChapterTargetType.SmashCage:
            targetTX.text = "拯救" + contrl.smashCageNum + "只小兔子";
            break;
        }
    }

    void showChapterReward(int chapterI) {
        // The coin and diamond queries receive the one-based chapter number, while the debris
        // query gets the zero-based index back. Example: index 0 queries debris(0), coins(1) and
        // diamond(1).
        chapterI += 1;
        GameItemData item = ChapterMgr.self.getChapterRewardDebris(chapterI - 1);
        // The debris icon shows only when the reward count is above zero, and its sprite comes
        // from the reward's item enum.
        if (item.itemNum > 0) {
            rewardDebrisTF.gameObject.SetActive(true);
            rewardDebrisImg.sprite = Constant.getItemImg((int)item.itemEnum);
        } else {
            rewardDebrisTF.gameObject.SetActive(false);
        }

        if (ChapterMgr.self.getChapterRewardCoins(chapterI) > 0) {
            rewardCoinsTF.gameObject.SetActive(true);
        } else {
            rewardCoinsTF.gameObject.SetActive(false);
        }

        if (ChapterMgr.self.beShowChapterRewardDiamond(chapterI)) {
            rewardDiamondTF.gameObject.SetActive(true);
        } else {
            rewardDiamondTF.gameObject.SetActive(false);
        }
    }
}
