using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SlideEventTrigger : MonoBehaviour
{
    Action BtnLeft;
    Action BtnRight;
    Action BtnClick; //单击
    float LastMousePositionX;

    /// <summary>
    /// 设置按键监听
    /// </summary>
    /// <param name="btnleft"></param>
    /// <param name="btnright"></param>
    /// <param name="btnclick"></param>
    public void setMoveAction(Action btnleft, Action btnright, Action btnclick)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
        BtnClick = btnclick;
    }

    public void SetBeginDrag(BaseEventData baseEventData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // With more than one touch the baseline is left unchanged and drags are ignored.
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }

    }

    public void SetDrag(BaseEventData baseEventData)
    {
        float change = 0f;
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                Touch iTouch = Input.GetTouch(0);
                change = iTouch.position.x - LastMousePositionX;
                // A move of 100 pixels or more since the drag began or the last turn counts as a
                // page turn. Swiping right calls BtnLeft.
                if (change >= 100)
                {
                    // Left and right actions must be set through setMoveAction before a drag,
                    // because they are called without a null check.
                    BtnLeft();
                    LastMousePositionX = iTouch.position.x;
                }
                else if (change <= -100)
                {
                    BtnRight();
                    LastMousePositionX = iTouch.position.x;
                }
                // The baseline resets after each turn, so each turn needs a fresh 100 pixels
                // of movement.
            }
        }
        else
        {
            change = Input.mousePosition.x - LastMousePositionX;
            if (change >= 100)
            {
                BtnLeft();
                LastMousePositionX = Input.mousePosition.x;
            }
            else if (change <= -100)
            {
                BtnRight();
                LastMousePositionX = Input.mousePosition.x;
            }
        }

    }

    public void PointClick(BaseEventData baseEventData)
    {
        if (BtnClick != null)
        {
            BtnClick();
        }
    }
}
