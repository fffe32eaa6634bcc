/*
 * Ends the level intro, either by gliding the intro camera into the main camera's pose or by
 * skipping straight to the start. StartMove records the starting pose, and Update interpolates
 * until the time runs out. Skip instead places the player at endTra and, for a rider, seats it
 * back on the current car. Both routes hide this object and schedule the game panel's start after
 * 0.2 s unless Data.self.curCarI is 5.
 */
using UnityEngine;
using DG.Tweening;

//开始游戏
public class StartPoint : MonoBehaviour
{
    public Transform sheepTra;
    public Transform carTra;
    public Transform endTra;
    public Transform comeCamera;

    public GameObject tryCar;
    [HideInInspector]
    public bool isCome = false;

    private float mMoveTime;
    private float mDt;

    private Vector3 startPos;
    private Quaternion startRatate;

    private bool isMove;
    public void Awake()
    {
        isCome = false;
    }

    public void StartMove(float time)
    {
        mMoveTime = time;
        mDt = Time.time;
        startPos = comeCamera.position;
        startRatate = comeCamera.rotation;
        isMove = true;
        // The Animator is turned off so it does not overwrite the interpolated pose each frame.
        comeCamera.GetComponent<Animator>().enabled = false;
    }

    public void Skip()
    {
        gameObject.SetActive(false);
        ChapterMgr.self.GameStart = true;
        if (Data.self.curCarI != 5)
        {
            Tool.SetCoroutine(GamePanel.self, () =>
            {
                GamePanel.self.SetStartGame();
            }, 0.2f, false);
        }
        if (Data.self.CurPlayer.curType == RoleType.T_Car)
        {
            if (Data.self.CurPlayer.id == 5)
            {
                Player_CarAndRobot car = Data.self.CurPlayer.transform.parent.GetComponent<Player_CarAndRobot>();
                car.playerCar.transform.localPosition = Vector3.zero;
                car.playerRobort.transform.localPosition = Vector3.zero;
                // Recentres both children, then moves their parent to half a unit past endTra
                // along z.
                Data.self.CurPlayer.transform.parent.position = endTra.position+new Vector3(0,0,0.5f);
            }
            else
            {
                Data.self.CurPlayer.SetState(Player.StateEnum.Move);
                Data.self.CurPlayer.transform.position = endTra.position;
            }
        }
        else
        {
            Data.self.CurCar.myTF.position = endTra.position;
            if (Data.self.CurPlayer.moveTween != null)
            {
                Data.self.CurPlayer.moveTween.Kill();
            }

            if (Data.self.CurPlayer.scaleTween != null)
            {
                Data.self.CurPlayer.scaleTween.Kill();
            }
            
            //修复从Car11进关卡乘客职业在空中
            Data.self.CurPlayer.isComeEnd = true;
            
            // Reverses a spring dismount: the rider is seated on the car's playerPos with its
            // physics frozen and Player disabled, and then the car becomes CurPlayer.
            Player car = Data.self.CurCar;
            //修复一进游戏就没有UI显示的问题
            car.isComeEnd = true;
            //把司机挂到左边的节点上
            car.sheepObj = Data.self.CurPlayer.gameObject;
            // Uses the same scale that the car's upSpring applies to the object it moves.
            Data.self.CurPlayer.transform.localScale =
                Vector3.one * (car as Vehicle).upSpring.playerScale;
            Data.self.CurPlayer.transform.SetParent(car.playerPos);
            Data.self.CurPlayer.transform.localPosition = Vector3.zero;
            Data.self.CurPlayer.transform.localRotation = Quaternion.Euler(Vector3.zero);
            Player player = Data.self.CurPlayer;
            player.thisRigidbody.useGravity = false;
            player.thisRigidbody.isKinematic = true;
            player.myTF.eulerAngles = Vector3.zero;
            player.thisRigidbody.velocity = Vector3.zero;
            player.enabled = false;
            
            Data.self.CurPlayer.transform.GetComponent<Sheep>().enabled = true;
            Data.self.CurPlayer = car;
            Data.self.CurPlayer.isComeEnd = true;
        }
        // Control and camera follow go to whichever object is CurPlayer after the branch above,
        // which is the car when a rider was seated.
        Data.self.CurPlayer.IsDisControl = false;
        Data.self.CurPlayer.enabled = true;
        CameraMgr.self.SetFollowTarget(Data.self.CurPlayer.myTF);
    }

    public void Update()
    {
        if (isMove)
        {
            // t = elapsed / mMoveTime; with mMoveTime 2 and 1 s elapsed, the camera is halfway,
            // and Lerp clamps t at 1 on the last frame.
            comeCamera.position = Vector3.Lerp(startPos, Camera.main.transform.position, (Time.time - mDt) / mMoveTime);
            comeCamera.rotation = Quaternion.Lerp(startRatate, Camera.main.transform.rotation, (Time.time - mDt) / mMoveTime);
            if (Time.time - mDt >= mMoveTime)
            {
                isMove = false;
                gameObject.SetActive(false);

                // The FirstSkip key is written only the first time an intro finishes.
                if (LPlayerUtils.GetInt("FirstSkip", 0) == 0)
                {
                    LPlayerUtils.Save("FirstSkip", 1);
                }

                if (Data.self.curCarI != 5)
                {
                    Tool.SetCoroutine(GamePanel.self, () =>
                    {
                        GamePanel.self.SetStartGame();
                    }, 0.2f, false);
                }
                if (SkipCamera.self != null)
                {
                    SkipCamera.self.ClosePanel();
                }
            }
        }
    }
}
