/*
 * Routes clicks from the chapter-select buttons to a PanelSelectChapter and its chapter map. Start
 * hooks one shared handler onto every button through EventTriggerListener, and OnButtonClick tells
 * the buttons apart by comparing the clicked GameObject with each field. OnEnable shows or hides
 * the treasure button from an InitSet flag each time the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectChapter : MonoBehaviour {

	public PanelSelectChapter panelSelectChapter;

	public Button btnStart;
	public Button btnBack;
	public Button btnTank;
	public Button btnPlane;
	public Button btnLeft;
	public Button btnRight;
	public Button btnFindTreasure;
	public Button btnVip;
	public Button btnEndless;
    // Use this for initialization
    void Start () {
		// Plain assignment to onClick replaces any handler already set on that listener, so only
		// OnButtonClick runs for these buttons.
		EventTriggerListener.Get(btnStart.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnTank.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnPlane.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnLeft.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnRight.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnFindTreasure.gameObject).onClick = OnButtonClick;
		EventTriggerListener.Get(btnVip.gameObject).onClick =OnButtonClick;
		EventTriggerListener.Get(btnEndless.gameObject).onClick = OnButtonClick;
	}

	void OnEnable()
	{
		// The null test comes first so a scene without a treasure button skips both branches.
		if (btnFindTreasure && InitSet.self.BeDisappearLottery)
		{
			btnFindTreasure.gameObject.SetActive(false);
		}
		else if (btnFindTreasure)
		{
			btnFindTreasure.gameObject.SetActive(true);
		}
	}

	void OnButtonClick (GameObject go)
	{
		if (go == btnStart.gameObject)
		{
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Click);

			panelSelectChapter.BtnStart();
		}
		else
		{
			// Every button other than Start plays the back sound, even a GameObject that matches
			// none of the branches below.
			SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
			if (go == btnBack.gameObject)
			{
				panelSelectChapter.BtnBack();
			}

			else if (go == btnLeft.gameObject)
			{
				// Left and right paging go to the map component held by the panel, not to the
				// panel itself.
				panelSelectChapter.chapterMap.BtnLeft();
			}

			else if (go == btnRight.gameObject)
			{
				panelSelectChapter.chapterMap.BtnRight();
			}

			else if (go == btnFindTreasure.gameObject)
			{
				panelSelectChapter.BtnFindTreasure();
			}

			else if (go == btnTank.gameObject)
			{
				panelSelectChapter.BtnSelectTank();
			}

			else if (go == btnPlane.gameObject)
			{
				panelSelectChapter.BtnSelectPlane();
			}
			else if (go == btnVip.gameObject)
			{
				panelSelectChapter.BtnVip();
			}
			else if (go == btnEndless.gameObject)
			{
				panelSelectChapter.BtnEndLessGoal();
			}
		}
	}
}
