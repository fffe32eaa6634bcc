/*
 * Plays the level-start target card. It turns on the one target panel that matches the chapter's
 * ChapterTargetType, fills that panel's image or number from the chapter data, then writes the
 * matching lines from taskWords. Update deactivates the card once the animator's base layer has
 * played through, so each ShowTaskStart call shows it for one animation cycle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TaskStart : MonoBehaviour
{
    public TaskShow taskShow;

    public Animator myAnimator;

    public Text[] taskWordTX;

	public Transform task_ResuceBoss;

	public Transform task_SaveCage;

	public Transform task_ResuceAnimalWave;

	public Transform task_ResuceAnimals;

	public Transform task_LimitTime;

	public Transform task_ReachEnd;

	public Image resuceBossImg;

	public SpriteNumber saveCageNum;

	public SpriteNumber resuceAnimalWaveNum;

	public SpriteNumber resuceAnimalsNum;

	public SpriteNumber limitTimeNum;

    public TaskWord[] taskWords;

    private void Update()
	{
		// normalizedTime reaches 1 when the current state has finished one full loop, and
		// deactivating here ends the card until ShowTaskStart turns it on again.
		if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
		{
			gameObject.SetActive(false);
		}
	}

    public void ShowTaskStart(ChapterMgr.ChapterContrl chapterContrl)
    {
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
        // All six panels are hidden first so that at most one target panel is visible. A chapter
        // type with no case below leaves no panel shown, though the text lines are still written.
        HideTransform();
        switch (chapterContrl.chapterType)
        {
            case ChapterTargetType.Resuce_Boss:
                task_ResuceBoss.gameObject.SetActive(true);
                resuceBossImg.sprite = Constant.self.GetBoss(chapterContrl.bossEnum).bossTargetImg;
                break;
            case ChapterTargetType.Resuce_Animal_Mode:
                task_ResuceAnimalWave.gameObject.SetActive(true);
                resuceAnimalWaveNum.setNumber((int)chapterContrl.resuceAnimalModeNums);
                break;
            case ChapterTargetType.Resuce_Animal:
                task_ResuceAnimals.gameObject.SetActive(true);
                resuceAnimalsNum.setNumber((int)chapterContrl.resuceAnimalNum);
                break;
            case ChapterTargetType.Limit_Time:
                task_LimitTime.gameObject.SetActive(true);
                limitTimeNum.setNumber((int)chapterContrl.limitTime);
                break;
            case ChapterTargetType.Reach_End:
                task_ReachEnd.gameObject.SetActive(true);
                break;
            // FlyDistance reuses the Reach_End panel.
            case ChapterTargetType.FlyDistance:
                task_ReachEnd.gameObject.SetActive(true);
                break;
            case ChapterTargetType.SmashCage:
                task_SaveCage.gameObject.SetActive(true);
                saveCageNum.setNumber((int)chapterContrl.smashCageNum);
                break;
        }
        ShowTaskWord(chapterContrl);
    }

	private void HideTransform()
	{
		task_ResuceBoss.gameObject.SetActive(false);
		task_ResuceAnimalWave.gameObject.SetActive(false);
		task_ResuceAnimals.gameObject.SetActive(false);
		task_SaveCage.gameObject.SetActive(false);
		task_LimitTime.gameObject.SetActive(false);
		task_ReachEnd.gameObject.SetActive(false);
    }

    private void ShowTaskWord(ChapterMgr.ChapterContrl chapterContrl)
    {
        // Every taskWords entry with the chapter's type is applied in turn, so a later duplicate
        // overwrites an earlier one. Text slots beyond the entry's line count are hidden.
        for (int i = 0; i < taskWords.Length; i++)
        {
            if (chapterContrl.chapterType == taskWords[i].chapterType)
            {
                for (int j = 0; j < taskWordTX.Length; j++)
                {
                    if (j < taskWords[i].taskwords.Length)
                    {
                        if (chapterContrl.chapterType == ChapterTargetType.Resuce_Boss)
                        {
                            // Boss lines are indexed with a stride of two per boss value, so boss
                            // value 1 fills slot 0 from entry 2 and slot 1 from entry 3.
                            taskWordTX[j].text = taskWords[i].taskwords[(int)chapterContrl.bossEnum * 2 + j];

                        }
                        else
                        {
                            taskWordTX[j].text = taskWords[i].taskwords[j];
                        }
                        taskWordTX[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        taskWordTX[j].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

	/// <summary>
	/// Serializable so the inspector can edit each chapter type's list of display lines.
	/// </summary>
	[Serializable]
	public class TaskWord
	{
		public ChapterTargetType chapterType;

		public string[] taskwords;
	}
}
