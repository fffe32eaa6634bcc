/*
 * A press-and-hold move button. Pointer events set isClick, and each frame the button is drawn at
 * 1.2 times its size while held and at normal size otherwise. The press point is kept in
 * clickPosition and cleared on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayMoveBtn : MonoBehaviour, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler, IPointerClickHandler
{
    public RectTransform joystickRect;

    public RectTransform thisTF;
    public bool beLeftBtn;
    [System.NonSerialized]
    public bool isClick;

    private Vector3 clickPosition;

    void Update()
    {
        JoystickController();

    }

    public void JoystickController()
    {
        if (isClick == true)
        {
            thisTF.localScale = new Vector3(1.2f,1.2f,1.2f);
        }
        else
        {
            thisTF.localScale = Vector3.one;
        }
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        isClick = true;
        if (eventData != null)
        {
            clickPosition = eventData.position;

        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isClick == false)
        {
            return;
        }

        isClick = false;
        clickPosition = Vector3.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {

        isClick = true;
        if (eventData != null)
        {
            clickPosition = eventData.position;
        }

    }

    /// <summary>
    /// A press that ends without a drag raises only a click, so the release goes through here;
    /// OnEndDrag never reads its argument, so null works.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        OnEndDrag(null);
    }

}
