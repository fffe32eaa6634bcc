/*
 * A skip button shown over a camera sequence. OpenPanel finds the panel and shows it together with
 * the upper canvas. Skip either ends the start-point camera or tells the helicopter to skip, then
 * closes both.
 */
using UnityEngine;

public class SkipCamera : MonoBehaviour
{
    public enum SkipType
    {
        StartCamera,
        RabbitCamera
    }
    public const string panelName = "Skip";
    public static SkipCamera self;

    bool isClick;
    public Helicopter hp;
    public SkipType type;

    public static void OpenPanel()
    {
        if (self == null)
        {
            Transform findForm = UiMgr.self.GetPanel(panelName,2);
            if (findForm)
            {
                self = findForm.GetComponent<SkipCamera>();
            }
        }
        self.gameObject.SetActive(true);
        UiMgr.self.uiCanvas_UP.SetShow(true);
    }
    public void OnEnable()
    {
        isClick = false;
    }

    void Awake()
	{
		self =this;
	}

    public void Skip() 
    {
        if ((int)type == (int)SkipType.StartCamera)
        {
            // For the start camera, a skip works once per showing, because ClosePanel sets isClick
            // and only OnEnable clears it; with no start point, the panel stays open.
            if (!isClick)
            {
                if (Data.self.curStartPoint != null)
                {
                    Data.self.curStartPoint.Skip();
                    ClosePanel();
                }
            }
        }else{
            hp.Skip();
            ClosePanel();
        }
    }

    public void ClosePanel() 
    {
        isClick = true;
        gameObject.SetActive(false);
        UiMgr.self.uiCanvas_UP.SetShow(false);
    }
}
