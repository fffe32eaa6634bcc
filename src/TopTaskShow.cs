/*
 * Keeps the top-of-screen objective display in step with the level's progress. On enable it reads
 * the current chapter from ChapterMgr, shows the one objective panel for that chapter type (or the
 * endless wave counter), and seeds its numbers. Update then polls ChapterMgr or EndLessModeMgr
 * every frame. A counter whose value changes is redrawn and popped from double size back to normal
 * with a DOTween scale, and cached last values stop the pop from replaying every frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopTaskShow : MonoBehaviour
{
    public TaskShow taskShow;

    public Transform killBossTF;

    public Transform saveCageTF;

    public SpriteNumber saveCageNum;

    public SpriteNumber saveCageNumTarget;

    public Transform killAnimalAllTF;

    public SpriteNumber killAnimalNum;

    public SpriteNumber killAnimalNumTarget;

    public Transform killAnimalWaveTF;

    public SpriteNumber killWaveNum;

    public SpriteNumber killWaveNumTarget;

    public Transform limitTimeTF;

    public SpriteNumber limitTimeNum;

    public Transform reachEndTF;

    public Transform endLessWaveTF;

    public SpriteNumber endLessWaveNum;

    /// <summary>
    /// Last values seen from ChapterMgr, compared each frame so that a counter is redrawn and
    /// popped only when its value changes.
    /// </summary>
    private int wavenum;

    private int targetanimalnum;

    private int targetSmashNum;

    private ChapterMgr.ChapterContrl chapterContrl;

    private int lastDis;

    private void OnEnable()
    {
        // Resets the number roots and their first two children to unit scale, so a pop interrupted
        // by disabling does not persist. Each of these numbers needs at least two children, or
        // GetChild throws.
        killWaveNum.transform.localScale = new Vector3(1f,1f,1f);
        killWaveNum.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
        killWaveNum.transform.GetChild(1).localScale = new Vector3(1f, 1f, 1f);

        killAnimalNum.transform.localScale = new Vector3(1f, 1f, 1f);
        killAnimalNum.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
        killAnimalNum.transform.GetChild(1).localScale = new Vector3(1f, 1f, 1f);

        saveCageNum.transform.localScale = new Vector3(1f, 1f, 1f);
        saveCageNum.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
        saveCageNum.transform.GetChild(1).localScale = new Vector3(1f, 1f, 1f);

        // The chapter cached here is used by showDetials, updateDetials and SetTarget, so all of
        // them read the chapter that was selected when this object was last enabled.
        chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
        showDetials();
    }

    private void Update()
    {
        updateDetials();
    }

	private void showDetials()
	{
        // Zeroing the caches makes the first nonzero progress value trigger a redraw and a pop.
        wavenum = 0;
        targetanimalnum = 0;
        targetSmashNum = 0;
        hideTFs();
        if (Data.self.endlessMode)
        {
            endLessWaveTF.gameObject.SetActive(true);
            // The endless counter starts at 1 and is rewritten every frame by updateDetials.
            endLessWaveNum.setNumber(1);
        }
        else
        {
            switch (chapterContrl.chapterType)
            {
                case ChapterTargetType.Resuce_Boss:
                    killBossTF.gameObject.SetActive(true);
                    killBossTF.GetComponent<Image>().sprite = Constant.self.GetBoss(chapterContrl.bossEnum).bossTargetImg;
                    break;
                case ChapterTargetType.Resuce_Animal:
                    killAnimalAllTF.gameObject.SetActive(true);
                    killAnimalNum.setNumber(0);
                    killAnimalNumTarget.setNumber((int)chapterContrl.resuceAnimalNum);
                    break;
                case ChapterTargetType.Resuce_Animal_Mode:
                    killAnimalWaveTF.gameObject.SetActive(true);
                    // Starts at the total wave count, and updateDetials counts it down as waves
                    // are cleared.
                    killWaveNum.setNumber(chapterContrl.resuceAnimalModeNums);
                    break;
                case ChapterTargetType.Limit_Time:
                    limitTimeTF.gameObject.SetActive(true);
                    limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                    break;
                case ChapterTargetType.Reach_End:
                    reachEndTF.gameObject.SetActive(true);
                    break;
                case ChapterTargetType.SmashCage:
                    saveCageTF.gameObject.SetActive(true);
                    saveCageNum.setNumber(0);
                    saveCageNumTarget.setNumber((int)chapterContrl.smashCageNum);
                    break;
            }
        }
    }

	private void updateDetials()
	{
        if (Data.self.endlessMode)
        {
            // A wave number of 0 is shown as 1.
            endLessWaveNum.setNumber(EndLessModeMgr.Instance.waveNum != 0 ? EndLessModeMgr.Instance.waveNum : 1);
        }
        else
	    {
		    switch (chapterContrl.chapterType)
		    {
                case ChapterTargetType.Resuce_Animal:
                    if (targetanimalnum != ChapterMgr.self.CurResucedEnemyNum)
                    {
                        targetanimalnum = ChapterMgr.self.CurResucedEnemyNum;
                        int shownAnimalNum = targetanimalnum;
                        // The shown count stops at the target, so with a target of 20 and 23
                        // rescued it shows 20.
                        if (shownAnimalNum > chapterContrl.resuceAnimalNum)
                        {
                            shownAnimalNum = (int)chapterContrl.resuceAnimalNum;
                        }
                        killAnimalNum.setNumber(shownAnimalNum);
                        killAnimalNum.transform.localScale = new Vector3(2f, 2f, 2f);
                        killAnimalNum.transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
                    }
                    break;
                case ChapterTargetType.Resuce_Animal_Mode:
                    if (wavenum != ChapterMgr.self.CurResucedEnemyWaveNum)
                    {
                        // Remaining waves are the total minus the cleared count plus one, with a
                        // floor of 1. With 5 waves and 2 cleared it shows 4, and with 5 or more
                        // cleared it shows 1.
                        int waveNum = chapterContrl.resuceAnimalModeNums - ChapterMgr.self.CurResucedEnemyWaveNum+1;
                        killWaveNum.setNumber(waveNum>0?waveNum:1);
                        wavenum = ChapterMgr.self.CurResucedEnemyWaveNum;
                        killWaveNum.transform.localScale = new Vector3(2f, 2f, 2f);
                        killWaveNum.transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
                    }
                    // Checked every frame, so the wave panel disappears once Data.self.isGameWin
                    // is set.
                    if (Data.self.isGameWin)
                    {
                        killAnimalWaveTF.gameObject.SetActive(false);
                    }
                    break;
                case ChapterTargetType.Limit_Time:
                    // Redrawn every frame, with no pop and no change check.
                    limitTimeNum.setNumber((int)ChapterMgr.self.CurLimitTm);
                    break;

                case ChapterTargetType.SmashCage:
                    if (targetSmashNum != ChapterMgr.self.CurSmashCageNum)
                    {
                        targetSmashNum = ChapterMgr.self.CurSmashCageNum;
                        saveCageNum.setNumber(targetSmashNum);
                        saveCageNum.transform.localScale = new Vector3(2f, 2f, 2f);
                        saveCageNum.transform.DOScale(new Vector3(1f, 1f, 1f), 0.4f);
                    }
                    break;
            }
	    }
    }

    /// <summary>
    /// Forces the rescue counter to show its target, for Resuce_Animal chapters only. The next
    /// change in CurResucedEnemyNum redraws it from the live value again.
    /// </summary>
    public void SetTarget()
    {
        if (chapterContrl.chapterType == ChapterTargetType.Resuce_Animal)
        {
            killAnimalNum.setNumber((int)chapterContrl.resuceAnimalNum);
        }
    }

    /// <summary>
    /// Hides every objective panel, including the endless one, before showDetials picks one.
    /// </summary>
    private void hideTFs()
	{
		killBossTF.gameObject.SetActive(false);
		saveCageTF.gameObject.SetActive(false);
        killAnimalAllTF.gameObject.SetActive(false);
        killAnimalWaveTF.gameObject.SetActive(false);
        limitTimeTF.gameObject.SetActive(false);
        reachEndTF.gameObject.SetActive(false);
        endLessWaveTF.gameObject.SetActive(false);
	}
}
