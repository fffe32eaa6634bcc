/*
 * Scrolls an object along world z at moveSpeed and, once it leaves the camera's view, moves it to
 * the opposite edge so it loops across the screen; only the horizontal move type moves. OnEnable
 * restarts the timers that hold movement off for delayStartTime and after each wrap for
 * nextDelayTime. GetArea measures the object's world width and the view range once per enable,
 * when a main camera exists.
 */
using UnityEngine;

public class ChangeInCameraMove : MonoBehaviour
{
    public MoveType moveType = MoveType.horizontal;
    public float delayStartTime;
    public float nextDelayTime;
    public float moveSpeed;

    float myHeight, myWidth;
    Transform myTF;

    float limitZ, limitWidth;
    float startDelay, nextDelay;

    Vector3[] Areas;

    void Awake()
    {
        myTF = transform;
    }

    void OnEnable()
    {
        startDelay = delayStartTime;
        nextDelay = 0;
        // Clearing Areas makes GetArea measure the object and view again on the next moving frame.
        Areas = null;
    }

    void Update()
    {
        startDelay -= UnityEngine.Time.deltaTime;
        if (startDelay > 0)
            return;

        nextDelay -= Time.deltaTime;
        if (nextDelay > 0)
            return;
        GetArea();

        if (moveType == MoveType.horizontal)
        {
            Tool.SetPositionZ(myTF, myTF.position.z + moveSpeed * Tool.deltaTime);

            //向左移动
            if (moveSpeed < 0)
            {
                // Once it has left past the low edge, it is placed beyond the high edge by its own
                // width, at limitZ + limitWidth + myWidth, and then pauses.
                if (myTF.position.z + myWidth < limitZ)
                {
                    myTF.position = new Vector3(myTF.position.x, myTF.position.y, limitZ + limitWidth + myWidth);
                    nextDelay=nextDelayTime;
                }
            }
            //向右移动
            else if(moveSpeed>0)
            {
                if (myTF.position.z - myWidth > limitZ + limitWidth)
                {
                    myTF.position = new Vector3(myTF.position.x, myTF.position.y, limitZ - myWidth);
                    nextDelay = nextDelayTime;
                }
            }
        }
    }

    void GetArea()
    {
        if (Camera.main == null || Areas != null)
            return;

        // The texture's pixel size, with width doubled, is used as the on-screen extent; half of
        // it is offset from the object's screen point and mapped back to world to get half the
        // world size.
        myWidth = GetComponent<Renderer>().material.mainTexture.width * 2;
        myHeight = GetComponent<Renderer>().material.mainTexture.height;

        Vector3 v = Camera.main.WorldToScreenPoint(myTF.position);

        Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(v.x - myWidth / 2, v.y - myHeight / 2, v.z));

        myWidth = Mathf.Abs(myTF.position.z - worldPos.z) * 2;
        myHeight = Mathf.Abs(myTF.position.y - worldPos.y) * 2;

        // The view corners are taken at the x distance between object and camera; corner 2 gives
        // the low z edge, and corners 0 and 1 give the span.
        Areas = Tool.GetCorners(Camera.main, Mathf.Abs(myTF.position.x - Camera.main.transform.position.x));

        limitZ = Areas[2].z;
        limitWidth = Areas[1].z - Areas[0].z;
    }
}
