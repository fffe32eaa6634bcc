/*
 * One chapter tile on the map shows its number, a sprite picked by chapter type and lock state,
 * and up to three stars from saved data. On click it opens the level-goal panel for its chapter.
 * ChaptersMap assigns the index through setChapterI and refreshes the look through showChapter.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterItem : MonoBehaviour {

	public Button btn;
	public Transform[] starsTF;
	public SpriteNumber chapterNum;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setChapterI(int chapterI)
	{
		// AddListener stacks, so each call adds one more BtnChapterInto per click.
		btn.onClick.AddListener(() => BtnChapterInto(chapterI));
	}

	public void showChapter(int chapterI, ChapterTargetType type, int lockType)
	{
		btn.GetComponent<Image>().sprite = getChapterImgType(type, lockType);
		hideStars();
		chapterNum.setNumber(chapterI + 1);
		// Stars fill in the order starsTF[1], [0], [2]; for example, 2 stars shows [1] and [0].
		// This needs at least three entries in starsTF.
		if (Data.self.chapterStars[chapterI] >= 1)
		{
			starsTF[1].gameObject.SetActive(true);
		}
		if (Data.self.chapterStars[chapterI] >= 2)
		{
			starsTF[0].gameObject.SetActive(true);
		}
		if (Data.self.chapterStars[chapterI] >= 3)
		{
			starsTF[2].gameObject.SetActive(true);
		}
	}

	void hideStars()
	{
		for (int i = 0; i < starsTF.Length; i++)
		{
			starsTF[i].gameObject.SetActive(false);
		}
	}

	Sprite getChapterImgType(ChapterTargetType type, int lockType)
	{
		for (int i = 0; i < PanelSelectChapter.self.chapterImgType.Length; i++)
		{
			if (type == PanelSelectChapter.self.chapterImgType[i].targetType)
			{
				// lockType indexes chapterImg directly, and ChaptersMap passes 0, 1 or 2, so each
				// entry needs three sprites.
				return PanelSelectChapter.self.chapterImgType[i].chapterImg[lockType];
			}
		}
		// When no entry matches the type, the first entry's first sprite is used.
		return PanelSelectChapter.self.chapterImgType[0].chapterImg[0];
	}

	void BtnChapterInto(int index)
	{
		// Only tiles up to one past the last passed chapter open, unless passAllChapter is set;
		// for example, last passed 3 opens indices 0 to 4.
		if (GameDataSave.GetPassChapterI() + 1 >= index || InitSet.self.passAllChapter)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);

			// An index beyond the configured chapters falls back to chapter 0.
			Data.self.selectChapterI = (index >= ChapterMgr.self.chaptersCtrl.Length ? 0 : index);
			Data.self.SetSaveData();
			PanelLevelGoal.OpenPanel(Data.self.selectChapterI);
		}
	}
}
