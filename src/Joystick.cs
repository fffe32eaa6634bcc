/*
 * Turns a drag into a virtual stick position. Pointer events record the touch point and a pressed
 * flag, and Update moves the knob toward that point, clamped to a circle. It then swaps the left
 * and right direction markers by the side the knob is on. Touch coordinates are scaled to a
 * 960-unit-wide reference by dividing by the screen width.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
	public RectTransform joystickCenter;

	public RectTransform joystickBackground;

	public RectTransform joystickRect;

	public Transform leftFlag;

	public Transform rightFlag;

	[System.NonSerialized]
	public bool isClick;

	private Vector2 clickPosition;

    private float radius;

	GameObject leftFlag1;
	GameObject leftFlag2;

	GameObject rightFlag1;
	GameObject rightFlag2;


    /// <summary>
    /// Each flag transform needs at least two children; child 0 is the marker shown while the stick
    /// is released.
    /// </summary>
    void Awake()
	{
		//设置半径
		radius = 70;

        leftFlag1 = leftFlag.GetChild(0).gameObject;
        leftFlag2 = leftFlag.GetChild(1).gameObject;
        rightFlag1 = rightFlag.GetChild(0).gameObject;
        rightFlag2 = rightFlag.GetChild(1).gameObject; 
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
		if(isClick == true)
		{          
            // Both axes are divided by Screen.width, so the aspect ratio is kept; on a 1920-wide
            // screen, a touch at (1000, 400) becomes (500, 200) before the distance to the stick
            // base is taken.
            float dis = Vector2.Distance(new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960, joystickRect.anchoredPosition);
            if (dis < radius)
			{
                joystickCenter.anchoredPosition = new Vector2(clickPosition.x / Screen.width * 960 - joystickRect.anchoredPosition.x,
                 clickPosition.y / Screen.width * 960 - joystickRect.anchoredPosition.y);
            }
			else
			{
                // Outside the radius, the offset is rescaled to length radius: an offset of (140,
                // 0) gives dis 140 and a knob at (70, 0).
                var position = (new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960 - joystickRect.anchoredPosition) * radius / dis;
                this.joystickCenter.anchoredPosition = position;
            }

            // During the move lesson, the knob cannot go left of the background's x, so the stick
            // can only point right.
            if (GamePanel.self.beTeachMove)
            {
                if (this.joystickCenter.anchoredPosition.x < joystickBackground.anchoredPosition.x)
                {
                    joystickCenter.anchoredPosition = new Vector2(joystickBackground.anchoredPosition.x, joystickCenter.anchoredPosition.y);
                }

            }
        }

		showDirectionFlag();
	}


	/// <summary>
	/// 让方向标志跟随摇杆物体而转动
	/// </summary>
	private void showDirectionFlag()
	{
		if(isClick == true)
		{
			// Checking activeSelf first skips SetActive calls on markers that are already in the
			// wanted state.
			if(joystickCenter.anchoredPosition.x > 0){
				if(!leftFlag1.activeSelf)
				leftFlag1.SetActive(true);

				if(leftFlag2.activeSelf)
				leftFlag2.SetActive(false);

				if(rightFlag1.activeSelf)
				rightFlag1.SetActive(false);

				if(!rightFlag2.activeSelf)
				rightFlag2.SetActive(true);
			}else{

				if(leftFlag1.activeSelf)
				leftFlag1.SetActive(false);

				if(!leftFlag2.activeSelf)
				leftFlag2.SetActive(true);

				if(!rightFlag1.activeSelf)
				rightFlag1.SetActive(true);

				if(rightFlag2.activeSelf)
				rightFlag2.SetActive(false);
			}

		}
		else
		{
			leftFlag1.SetActive(true);
			leftFlag2.SetActive(false);

			rightFlag1.SetActive(true);
			rightFlag2.SetActive(false);
		}
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
	{
		ChangeAlpha(1);

		clickPosition = eventData.position;

		isClick = true;
        
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if(isClick == false){
			return;
		}
		ChangeAlpha(1);

		joystickCenter.anchoredPosition = Vector2.zero;

		isClick = false;
    }

	public void OnDrag(PointerEventData eventData)
	{
        clickPosition = eventData.position;

        GamePanel.self.SetFreeTeachClose();
    }

	/// <summary>
	/// A press that never becomes a drag raises no end-drag event, so the click releases the stick
	/// here; OnEndDrag never reads its argument, so null is enough.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		OnEndDrag (null);
	}

	private void ChangeAlpha(float alphaValue)
	{
	}

}
