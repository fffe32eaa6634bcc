/*
 * Lays out and pages a horizontally scrolling chapter map. Awake gathers the ChapterItems from the
 * children of each group under chapters, numbers them in order, and records the map's start
 * position and the viewport size. On enable it jumps to the page holding the next chapter to play.
 * adjustChaptersMap then clamps the map and sets the arrow buttons, background tilt and progress
 * marker, and every tile is redrawn. BtnLeft and BtnRight tween the map by one viewport width, and
 * a flag blocks a new move until the running one ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChaptersMap : MonoBehaviour {
	
	public Transform chaptersMap;
	public RectTransform viewPort;
	public Transform chapters;

	public RectTransform chaptersTF;
	public Transform selectPointTF;
	public Button btnLeft;
	public Button btnRight;

	public ChapterItem[] chapterItem;

	Vector3 initChaptersMapPos;
	Vector2 viewSize;
	bool canChaptersMapMove;

	void Awake()
	{
		// Tiles fill this array group by group in child order, so the hierarchy must hold no more
		// than ChapterMaxNum tiles.
		chapterItem = new ChapterItem[Data.self.ChapterMaxNum];
		// Captured once as the first-page position that every later offset and clamp is measured
		// from.
		initChaptersMapPos =new Vector3(chaptersTF.anchoredPosition3D.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);

		int chapterI = 0;
		Transform chapters = this.chapters.transform;
		for (int j =0; j < chapters.childCount; j ++)
		{
			Transform group = chapters.GetChild(j);
			for (int i = 0; i < group.childCount; i ++)
			{
				chapterItem[chapterI] = group.GetChild(i).GetComponent<ChapterItem>();
				chapterItem[chapterI].setChapterI(chapterI);
				chapterI ++;
			}
		}
		viewSize = new Vector2(viewPort.rect.width , viewPort.rect.height);
	}

	void OnEnable()
	{
		showChapterMapInit();
		showChapterItems();
		if (UiMgr.self.mapBackGround)
		{
			UiMgr.self.mapBackGround.SetActive(true);
		}
	}
	void OnDisable()
	{
		if (UiMgr.self.mapBackGround)
		{
			UiMgr.self.mapBackGround.SetActive(false);
		}
	}

	//chapterMap界面初始化时，能看到最大进度章节 章节地图
	void showChapterMapInit()
	{
		//回合数
		int round = GameDataSave.GetPassChapterI() + 1;
		// Five chapters per page: round 7 gives page 1, so the map shifts left by one viewport
		// width.
		int roundSum = round / 5;
		chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x - viewSize.x * roundSum , chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		adjustChaptersMap();
	}

	public void BtnLeft()
	{
		Vector3 leftPos = new Vector3(viewSize.x, 0, 0);
		chapersMapMoveTo(leftPos);
	}

	public void BtnRight()
	{
		Vector3 rightPos = new Vector3(-viewSize.x, 0, 0);
		chapersMapMoveTo(rightPos);
	}

	//章节图块移动
	void chapersMapMoveTo(Vector3 vec)
	{
		// The flag stays true for the whole 0.3 second tween, so clicks during a move are ignored.
		if (canChaptersMapMove)
		{
			return;
		}
		canChaptersMapMove = true;
		Vector3 targetPos;
		Vector3 currPos = chaptersTF.anchoredPosition3D;
		targetPos = new Vector3(currPos.x + vec.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		// SetUpdate(true) runs the tween on unscaled time, so paging still works while
		// Time.timeScale is 0.
		chaptersTF.DOAnchorPos3D(targetPos, 0.3f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => 
		                                                                                       {
			canChaptersMapMove = false;
		});
	}

	public void adjustChaptersMap()
	{
		bool isShowLeftBtn = false;
		bool isShowRightBtn = false;
		// isShowLeftBtn is true while the map's left edge is more than 20 units short of its
		// furthest-left limit, which means there is more map to the right.
		if (chaptersTF.anchoredPosition3D.x <= initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width + 20)
		{
			isShowLeftBtn = false;
		}
		else 
		{
			isShowLeftBtn = true;
		}
		
		if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20)
		{
			isShowRightBtn = false;
		}
		else
		{
			isShowRightBtn = true;
		}
		
		
		// The names are crossed: isShowLeftBtn drives btnRight, which moves the map left to reveal
		// later chapters.
		btnRight.gameObject.SetActive(isShowLeftBtn);
		btnLeft.gameObject.SetActive(isShowRightBtn);
		//调节chaptersTF
		if (chaptersTF.anchoredPosition3D.x + chaptersTF.rect.width <=  initChaptersMapPos.x + viewSize.x)
		{
			// Clamps the map so its right edge never sits inside the viewport.
			float tempX = initChaptersMapPos.x + viewSize.x - chaptersTF.rect.width;
			chaptersTF.anchoredPosition3D = new Vector3(tempX, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		}
		
		// Snaps back to the start once within 20 units of it.
		if (chaptersTF.anchoredPosition3D.x >= initChaptersMapPos.x - 20)
		{
			chaptersTF.anchoredPosition3D = new Vector3(initChaptersMapPos.x, chaptersTF.anchoredPosition3D.y, chaptersTF.anchoredPosition3D.z);
		}

		// Scroll progress from 0 to 1, times 33 degrees; with a width of 3000, a viewport of 1000
		// and a 1000-unit offset, 1000/2000*33 gives 16.5.
		float angle = (initChaptersMapPos.x - chaptersTF.anchoredPosition3D.x)/ (chaptersTF.rect.width - viewSize.x) * 33;
		if (UiMgr.self.mapBG)
		{
			UiMgr.self.mapBG.localEulerAngles = new Vector3(0, 0, angle);
		}

		//调节selectPoint
		selectPointTF.position = new Vector3(chapterItem[GameDataSave.GetPassChapterI() + 1].transform.position.x, chapterItem[GameDataSave.GetPassChapterI() + 1].transform.position.y, 
		                                     chapterItem[GameDataSave.GetPassChapterI() + 1].transform.position.z);
	}

	void showChapterItems()
	{
		for (int i = 0; i < chapterItem.Length; i ++)
		{
			// Tiles beyond the configured chapters borrow chapter 0's data.
			ChapterMgr.ChapterContrl data = ChapterMgr.self.chaptersCtrl[i <= ChapterMgr.self.chaptersCtrl.Length - 1 ? i : 0];
			// Lock state: 2 for passed chapters, 1 for the next one to play, 0 for those after it.
			if (i < GameDataSave.GetPassChapterI() + 1)
			{
				chapterItem[i].showChapter(i, data.chapterType, 2);
			}
			else if (i == GameDataSave.GetPassChapterI() + 1)
			{
				chapterItem[i].showChapter(i, data.chapterType, 1);
			}
			else
			{
				chapterItem[i].showChapter(i, data.chapterType, 0);
			}
		}
	}

}
