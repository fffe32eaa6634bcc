/*
 * Scrolls a renderer's main texture offset each frame at MoveX/MoveY units per second, using
 * scaled or unscaled time according to isIgnoreTimeScale. SetDoubleSpeed starts a two-second
 * linear ramp from the current speed to x,y times a factor and ends with an exact snap to the
 * target; setMove sets the speed directly.
 */
using UnityEngine;

public class ChangeMaterialOffest : MonoBehaviour {

    public float x;
    public float y;

    Renderer thisRenderer;

    public bool isIgnoreTimeScale;

    float MoveX;
    float MoveY;
    Vector2 V2 = Vector2.zero;
    Vector2 moveDis;
    void Awake()
    {
        thisRenderer = GetComponent<Renderer>();
    }

    void OnEnable()
    {
        MoveX = x;
        MoveY = y;
        V2 = thisRenderer.material.mainTextureOffset;
    }

    void Update()
    {

        // Once the ramp's end time passes, the speed is set to the target so it ends exactly
        // there.
        if (isChangeSpeed)
        {
            if (Tool.time >= endChangeTm)
            {
                isChangeSpeed = false;

                MoveX = targetX;
                MoveY = targetY;
            }
        }

        if (isChangeSpeed)
        {
            MoveX += changeSpeedX * (isIgnoreTimeScale ? Tool.unscaledDeltaTime : Tool.deltaTime);
            MoveY += changeSpeedY * (isIgnoreTimeScale ? Tool.unscaledDeltaTime : Tool.deltaTime);
        }

        if (isIgnoreTimeScale)
        {
            moveDis = new Vector2(MoveX * Tool.unscaledDeltaTime, MoveY * Tool.unscaledDeltaTime);
        }
        else
        {
            moveDis = new Vector2(MoveX * Tool.deltaTime, MoveY * Tool.deltaTime);
        }

        V2 += moveDis;

        // The offset is pulled back by one when it passes ±1, so the value stays bounded during
        // long scrolling.
        if (V2.x > 1)
            V2.x -= 1;
        else if (V2.x < -1)
            V2.x += 1;

        if (V2.y > 1)
            V2.y -= 1;
        else if (V2.y < -1)
            V2.y += 1;

        thisRenderer.material.mainTextureOffset = V2;
    }

    public void setMove(float moveX, float moveY)
    {
        MoveX = moveX;
        MoveY = moveY;
    }
    float changeSpeedX, changeSpeedY;
    float targetX;
    float targetY;
    bool isChangeSpeed;
    float endChangeTm;
    public void SetDoubleSpeed(float speedAdd)
    {
        if (speedAdd>0)
        {
            targetX = x * speedAdd;
            targetY = y * speedAdd;
        }
        else
        {
            targetX = x;
            targetY = y;
        }

        // Dividing by 2 spreads the change over the two seconds set below; e.g. x=1, MoveX=1,
        // speedAdd=3 gives target 3 and a ramp of +1 per second.
        changeSpeedX = (targetX - MoveX) / 2;
        changeSpeedY = (targetY - MoveY) / 2;

        isChangeSpeed = true;
        endChangeTm = Tool.time + 2;
    }
}
