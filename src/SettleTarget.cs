/*
 * Fills and animates the three level-target rows on the settlement screen and computes the star
 * count for a finished level. Awake copies the colors of the first two texts as the not-met and
 * met colors, so it must run before hideTransform resets them. showSettleTarget clears the rows,
 * writes either endless-mode stats or the chapter's goals with met ticks, then reveals the rows
 * 0.1 seconds apart. getSettleTarget applies the same time rules to return 0 to 3 stars.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettleTarget : MonoBehaviour {

    public Transform[] targetList;
    public Text[] targetTexts;
    public Transform[] targetGet;

    Color noColor;
    Color getColor;

    ChapterMgr.ChapterContrl chapterContrl;

    void Awake() {
        // The colors are rebuilt from RGB only, so both have an alpha of 1 whatever the texts'
        // alpha is.
        noColor = new Color(targetTexts[0].color.r, targetTexts[0].color.g, targetTexts[0].color.b);
        getColor = new Color(targetTexts[1].color.r, targetTexts[1].color.g, targetTexts[1].color.b);
    }

    public void showSettleTarget(bool success, bool endLess) {
        hideTransform();

        if (endLess) {
            ShowEndLess();
        }
        else {
            ShowNomalLevel(success);
        }

        StartCoroutine(showAni());
    }

    void ShowNomalLevel(bool success) {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        // Row 1 is always drawn in the met color. The switch below appends wording by target type,
        // and a type not listed leaves only the number prefix.
        targetTexts[0].text = "1.";
        targetTexts[0].color = getColor;

        switch (chapterContrl.chapterType) {
            case ChapterTargetType.Resuce_Animal_Mode:
            targetTexts[0].text += "击败" + chapterContrl.resuceAnimalModeNums + "波恶狼";
            break;

            case ChapterTargetType.Resuce_Animal:
            targetTexts[0].text += "击败" + chapterContrl.resuceAnimalNum + "只恶狼";
            break;

            case ChapterTargetType.Resuce_Boss:
            targetTexts[0].text += "击败" + Constant.self.GetBoss(chapterContrl.bossEnum).bossName;
            break;

            case ChapterTargetType.Limit_Time:
            targetTexts[0].text += "坚守阵地" + chapterContrl.limitTime + "秒";
            break;

            case ChapterTargetType.Reach_End:
            targetTexts[0].text += "抵达终点";
            break;

            case ChapterTargetType.FlyDistance:
            targetTexts[0].text += "抵达终点";
            break;

            case ChapterTargetType.SmashCage:
            targetTexts[0].text += "拯救" + chapterContrl.smashCageNum + "只小兔子";
            break;
        }

        // Rows 2 and 3 are time limits taken from star conditions 1 and 2, raised by 30 seconds
        // when the time-add prop was used; for example, limits of 60 and 45 become 90 and 75.
        int num1 = chapterContrl.levelStarsCondition[1].conditionNum;
        int num2 = chapterContrl.levelStarsCondition[2].conditionNum;

        if (Data.self.beUsePropTimeAdd) {
            num1 += 30;
            num2 += 30;
        }

        targetTexts[1].text = "2.在" + num1 + "秒内过关";
        targetTexts[2].text = "3.在" + num2 + "秒内过关";

        // On failure no ticks are set, so the rows stay as hideTransform left them.
        if (success) {
            targetGet[0].gameObject.SetActive(true);
            // This uses "<=" and the 30-second bonus, as getSettleTarget does, so the ticks shown
            // here match the returned star count.
            if (Data.self.passGameUseTime <= num1) {
                targetGet[1].gameObject.SetActive(true);
                targetTexts[1].color = getColor;
            }
            else {
                targetGet[1].gameObject.SetActive(false);
                targetTexts[1].color = noColor;
            }

            if (Data.self.passGameUseTime <= num2) {
                targetGet[2].gameObject.SetActive(true);
                targetTexts[2].color = getColor;
            }
            else {
                targetGet[2].gameObject.SetActive(false);
                targetTexts[2].color = noColor;
            }
        }
    }

    void ShowEndLess() {
        targetTexts[0].text = "1.前进" + (int)EndLessModeMgr.Instance.moveDistance + "米";
        targetTexts[1].text = "2.通过第" + EndLessModeMgr.Instance.waveNum + "站";
        targetTexts[2].text = "3.拯救" + 2 + "个小坏蛋";
    }

    IEnumerator showAni() {
        targetList[0].gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.1f));

        targetList[1].gameObject.SetActive(true);
        yield return StartCoroutine(Data.self.GameDelayTime(0.1f));

        targetList[2].gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns 1 star for a pass plus 1 for each time limit met. For example, a pass in 80 seconds
    /// with limits of 90 and 75 after the bonus gives 2 stars. A failure returns 0.
    /// </summary>
    public int getSettleTarget(bool success) {
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        int returnNum = 0;
        int bonus = Data.self.beUsePropTimeAdd ? 30 : 0;
        if (success) {
            returnNum++;
            if (Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[1].conditionNum + bonus) {
                returnNum++;
            }

            if (Data.self.passGameUseTime <= chapterContrl.levelStarsCondition[2].conditionNum + bonus) {
                returnNum++;
            }
        }

        return returnNum;
    }
    
    /// <summary>
    /// Hides every tick and row and resets the target texts to the not-met color, ready for the
    /// staggered reveal.
    /// </summary>
    void hideTransform() {
        for (int i = 0; i < targetGet.Length; i++) {
            targetGet[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < targetList.Length; i++) {
            targetList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < targetList.Length; i++) {
            targetTexts[i].color = noColor;
        }
    }
}
