/*
 * Handles the left-right move pad. Pointer events record the touch point, and each frame the knob
 * follows the touch inside a 300-unit radius while isLeft is set from the knob's side. The
 * direction markers are swapped and enlarged to match. Leaving the radius counts as letting go,
 * and the move lesson pointer follows press and release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SetPlayMoveControl : MonoBehaviour, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
    public RectTransform joystickCenter;

    public RectTransform joystickBackground;

    public RectTransform joystickRect;

    public Transform leftFlag;

    public Transform rightFlag;

    public GameObject leftFlag0;

    public GameObject leftFlag1;

    public GameObject rightFlag0;

    public GameObject rightFlag1;

    [System.NonSerialized]
    public bool isClick;
    [System.NonSerialized]
    public bool isLeft;

    private Vector2 clickPosition;

    private float radius;


    void Awake()
    {
        //设置半径
        radius = 300;

    }

    void Start()
    {
        ChangeAlpha(1);
    }

    void Update()
    {
        JoystickController();
    }

    public void JoystickController()
    {
        if (isClick == true)
        {
            float dis = Vector2.Distance(new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960, joystickRect.anchoredPosition);
            if (dis < radius)
            {
                // On a 1920-wide screen, a touch at x 1200 becomes 600; with the pad at x 400 and
                // a knob 100 wide, the knob sits at 150, so isLeft is false.
                joystickCenter.anchoredPosition = new Vector2(clickPosition.x / Screen.width * 960 - joystickRect.anchoredPosition.x - joystickCenter.sizeDelta.x / 2,
                 clickPosition.y / Screen.width * 960 - joystickRect.anchoredPosition.y);

                if (joystickCenter.anchoredPosition.x > 0)
                {
                    isLeft = false;
                }
                else
                {
                    isLeft = true;
                }

                // During the move lesson, the pad always reports right, wherever the knob is.
                if (GamePanel.self.beTeachMove)
                {
                    isLeft = false;
                }
            }
            else
            {
                // Moving farther than the radius from the pad releases it and resets the knob,
                // while isLeft keeps its last value.
                OnEndDrag(null);
            }
        }

        showDirectionFlag();
    }


    /// <summary>
    /// 让方向标志跟随摇杆物体而转动
    /// </summary>
    private void showDirectionFlag()
    {
        if (isClick == true)
        {
            // The side being moved toward is drawn at 1.2 scale: moving right enlarges rightFlag,
            // and moving left enlarges leftFlag.
            if (!isLeft)
            {
                leftFlag.localScale = Vector3.one;
                rightFlag.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                leftFlag.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                rightFlag.localScale = Vector3.one;
            }

            leftFlag0.SetActive(!isLeft);
            leftFlag1.SetActive(isLeft);

            rightFlag0.SetActive(isLeft);
            rightFlag1.SetActive(!isLeft);
        }
        else
        {
            leftFlag0.SetActive(true);
            leftFlag1.SetActive(false);

            rightFlag0.SetActive(true);
            rightFlag1.SetActive(false);
            leftFlag.localScale = Vector3.one;
            rightFlag.localScale = Vector3.one;
        }

    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        ChangeAlpha(1);

        clickPosition = eventData.position;

        isClick = true;
        // The lesson pointer follows the press: it is switched on here and off again in OnEndDrag.
        PanelTeach.self.SetPointTeachBtn(true, TeachEnum.Teach_Move);
        GamePanel.self.SetFreeTeachClose();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isClick == false)
        {
            return;
        }
        ChangeAlpha(1);

        joystickCenter.anchoredPosition = Vector2.zero;

        isClick = false;

        PanelTeach.self.SetPointTeachBtn(false, TeachEnum.Teach_Move);
    }

    public void OnDrag(PointerEventData eventData)
    {
        clickPosition = eventData.position;

        GamePanel.self.SetFreeTeachClose();
    }

    /// <summary>
    /// A click without a drag has no end-drag event, so the pad is released here.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnEndDrag(null);
    }

    private void ChangeAlpha(float alphaValue)
    {
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    public void SetEndMove()
    {
        // Lets other code release the pad with the same resets and lesson update as a real
        // release.
        OnEndDrag(null);
    }

}
