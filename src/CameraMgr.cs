/*
 * Drives the main gameplay camera as a static singleton. LateUpdate keeps the camera at an x/y/z
 * offset from a follow target, by default the current player, and eases toward that spot each
 * frame. Between a start door and an end door, following freezes when the projected view edge
 * reaches a door. Update reports the camera's per-frame displacement, zeroed while frozen.
 * GetCorners projects the view rectangle used by the visibility tests and the stored view extents.
 * SetCameraMove and MoveToTarget run DOTween moves that pause following and player control, then
 * hand both back in their completion callbacks.
 */
using UnityEngine;
using DG.Tweening;
using System;

/// <summary>
/// Selects which shake object shakeScreen activates.
/// </summary>
public enum ShakeType {
    shakeType1,
    shakeType2
}

public class CameraMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the CameraMgr that awoke last is the one other scripts reach.
    /// </summary>
    public static CameraMgr self;

    public delegate void OnMoveEnd();

    [System.NonSerialized]
    public Camera thisCamera;
    [System.NonSerialized]
    public Transform myTF;

    public Transform doorS;
    public Transform doorE;

    public Transform ShakeScreenCamera;
	public Transform ShakeScreenCamera2;
    public Transform SkillCamera;
    public Transform ComeCamera;

    [System.NonSerialized]
    public Vector3 CurDoorSPos;
    [System.NonSerialized]
    public Vector3 CurDoorEPos;
    public Transform lookTarget;
    [System.NonSerialized]
    public Vector3 lastPositonV3;
    [System.NonSerialized]
    public Vector3 curMoveV3;

    /// <summary>
    /// Z and y spans of the projected view rectangle. They are refreshed only when a target is
    /// first found and when a SetCameraMove tween completes.
    /// </summary>
    [System.NonSerialized]
    public float TheCameraZArea;
    [System.NonSerialized]
    public float TheCameraYArea;
    [System.NonSerialized]
    public float[] AreaLeftPos = new float[2];

    public float cameraDampSpeed = 10f;
    public float Oriheigh;   //相机的高度
    public float Oriwide;    //相机的间距
    public float Orideepth;  //相机的深度

    /// <summary>
    /// The save fields are the offsets in use. They start from the Ori values and are replaced by
    /// SetCameraMove. tempWide is the z offset actually applied; it equals savewide except while a
    /// door lock holds the current offset.
    /// </summary>
    private float savedeepth;
    private float savewide;
    private float saveHeigh;
    private float tempWide;
    [System.NonSerialized]
    public bool isCanMove;
    private bool isFindTarget;
    private bool isLockScene;
    private Vector3 oriEuler;

    public GameObject bossComeCamera;

    void Awake()
    {
        self = this;
        myTF = transform;
        // Captured once so MoveToTarget can rotate back to the starting angle.
        oriEuler = myTF.eulerAngles;
        thisCamera = GetComponent<Camera>();
        isCanMove = true;

        if (bossComeCamera)
        {
            bossComeCamera.SetActive(false); //获取Boss出场相机
        }
    }

    void Start()
    {
        savewide = Oriwide;   //给相机的距离赋值基础距离，沿Z轴走动 
        savedeepth = Orideepth;//x轴
        saveHeigh = Oriheigh; // y轴
        tempWide = savewide;

        lastPositonV3 = myTF.position;
        // Default door setup reads doorS and doorE, so both must be assigned in the scene.
        SetDoor(true, Vector3.zero, Vector3.zero);
    }

    void Update()
    {
        // Displacement since the previous frame. It is forced to zero while a door lock holds the
        // camera, but the last position is still updated so no jump appears on release.
        curMoveV3 = myTF.position - lastPositonV3;
        if (isLockScene)
            curMoveV3 = Vector3.zero;

        lastPositonV3 = myTF.position;
    }

    //帧后运行，着重处理相机逻辑
    void LateUpdate()
    {
        //寻找Player对象
        if (lookTarget == null)
        {
            // isFindTarget makes the automatic player lookup happen at most once.
            if (isFindTarget) return;
            if (Data.self.CurPlayer == null) return;

            isFindTarget = true;
            lookTarget = Data.self.CurPlayer.myTF;
            SetMoveToLookTarget();

            //获取相机看到的距离
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
        }

        if (!isCanMove) return;

        // Door locking only applies while the target's z lies strictly between the two doors.
        if (lookTarget.position.z > CurDoorSPos.z && lookTarget.position.z < CurDoorEPos.z)
        {
            // The left view edge has reached or passed the start door. The camera freezes, keeping
            // the current camera-minus-player z offset, until that offset is at or below savewide
            // again. At that point the default offset is restored and following resumes.
            if ((CurDoorSPos.z - GetCorners(savedeepth)[0].z) >= 0)
            {
                tempWide = myTF.position.z - Data.self.CurPlayer.myTF.position.z;
                isLockScene = true;

                if (myTF.position.z - lookTarget.position.z <= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }

            // Mirror check for the end door, with a 1-unit tolerance. Because it runs after the
            // start-door check, it overwrites tempWide and the lock flag when both conditions hold
            // in the same frame.
            if ((CurDoorEPos.z - GetCorners(savedeepth)[1].z) <= 1)
            {
                tempWide = myTF.position.z - Data.self.CurPlayer.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z >= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }
        }

        // Lerp factor is cameraDampSpeed * deltaTime. For example, 10 * 0.016 = 0.16 closes 16% of
        // the remaining gap per frame, and a factor of 1 or more snaps (Vector3.Lerp clamps t).
        // Following also stops once the game is won.
        if (!isLockScene && !Data.self.isGameWin)
        {
            myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
        }
    }
    /// <summary>
    /// Places the camera at the full offset with no easing. Used when the target is first found.
    /// </summary>
    private void SetMoveToLookTarget()
    {
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
    }
    /// <summary>
    /// Does not move the camera itself; LateUpdate eases toward the new target on the next frames.
    /// </summary>
    public void SetFollowTarget(Transform targetTF)  //设置跟随对象
    {
        lookTarget = targetTF;
    }
    public void SetDoor(bool isDefault, Vector3 doorSPos, Vector3 doorEPos)
    {
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;

            // In endless mode the end door z becomes float.MaxValue, so the end-door lock
            // condition cannot be met.
            if (Data.self.endlessMode)
            {
                CurDoorEPos.z = float.MaxValue;
            }
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
        }

        // Any door change resets the applied offset and clears a lock, so the camera resumes
        // following at once.
        tempWide = savewide;
        isLockScene = false;
    }

    /// <summary>
    /// True when posZ lies between the left and right view edges on z. If the corners are oriented
    /// so that corner 0 has the larger z, this is always false.
    /// </summary>
    public bool IsInCameraView(float posZ)
    {
        if (posZ <= GetCorners(savedeepth)[1].z && posZ >= GetCorners(savedeepth)[0].z)
        {
            return true;
        }
        return false;
    }

    public bool IsInCameraView2(float posY)
    {
        if (posY <= GetCorners(savedeepth)[0].y && posY >= GetCorners(savedeepth)[2].y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test with the range shrunk by width on each side. For example, edges at z 0 and 20 with
    /// width 2 accept z from 2 to 18; a negative width widens the range.
    /// </summary>
    public bool IsInCameraView3(float posZ,float width)
    {
        if (posZ <= GetCorners(savedeepth)[1].z - width && posZ >= GetCorners(savedeepth)[0].z + width)   //如果物体所在位置在某角落范围内
        {
            return true;
        }
        return false;
    }

    public Vector3[] getCornersPos()
    {
        return GetCorners(savedeepth);
    }

    //确定相机所看到的画面区域
    public Vector3[] GetCorners(float distance)
    {
        // Uses Camera.main's field of view and aspect, not thisCamera's. For example, fov 60 and
        // distance 10 give height 10 * tan 30° ≈ 5.77, and aspect 16/9 gives width ≈ 10.26. The
        // corners are 0 top-left, 1 top-right, 2 bottom-left and 3 bottom-right, along this
        // transform's right and up axes.
        Vector3[] corners = new Vector3[4];
        float fov = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
        float aspect = Camera.main.aspect;
        float height = distance * Mathf.Tan(fov);
        float width = height * aspect;
        corners[0] = myTF.position - myTF.right * width;
        corners[0] += myTF.up * height;
        corners[0] += myTF.forward * distance;
        corners[1] = myTF.position + myTF.right * width;
        corners[1] += myTF.up * height;
        corners[1] += myTF.forward * distance;
        corners[2] = myTF.position - myTF.right * width;
        corners[2] -= myTF.up * height;
        corners[2] += myTF.forward * distance;
        corners[3] = myTF.position + myTF.right * width;
        corners[3] -= myTF.up * height;
        corners[3] += myTF.forward * distance;
        AreaLeftPos[0] = corners[2].y;
        AreaLeftPos[1] = corners[0].z;
        return corners;
    }

    /// <summary>
    /// 镜头切换移动接口
    /// </summary>
    /// <param name="isDeafult">是否为默认镜头设置</param>
    /// <param name="deepth">镜头深度</param>
    /// <param name="heigh">镜头高度</param>
    /// <param name="wide">镜头距离</param>
    /// <param name="tm">切换时间</param>
    public void SetCameraMove(bool isDeafult, float deepth, float heigh, float Twide, float tm)
    {
        // Following stops during the tween, and player control is taken unless the player is
        // showing the tank entrance. lookTarget must be set, because its position is read now.
        // DOMove fixes the end point at call time, so a player who moves during the tween is
        // caught up afterwards by the LateUpdate easing.
        isCanMove = false;
        if (Data.self.CurPlayer.curStateType != Player.StateEnum.ShowTankCome)
        {
            Data.self.CurPlayer.IsDisControl = true;
        }

        if (isDeafult)
        {
            savedeepth = Orideepth;
            saveHeigh = Oriheigh;
            savewide = Oriwide;
        }
        else
        {
            savedeepth = deepth;
            saveHeigh = heigh;
            savewide = Twide;
        }

        tempWide = savewide;

        // On completion the view extents are recomputed for the new offsets before following is
        // re-enabled.
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm).OnComplete(() =>
        {
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
            isCanMove = true;

            //在BOSS出场下，不应该直接解开
            if (Data.self.CurPlayer.curStateType != Player.StateEnum.ShowTankCome && !PanelEndLessGetTreasure.bePanelActive() && !Data.self.BeBossComeCamera)
            {
                Data.self.CurPlayer.IsDisControl = false;
            }
        });
    }

    /// <summary>
    /// Only activates the chosen shake object, skipping a missing one; this method never turns
    /// either off.
    /// </summary>
    public void shakeScreen(ShakeType shakeType) {
        switch (shakeType)
        {
            case ShakeType.shakeType1:
                if (ShakeScreenCamera)
                {
                    ShakeScreenCamera.gameObject.SetActive(true);
                }
                break;
            case ShakeType.shakeType2:
                if (ShakeScreenCamera2)
                {
                    ShakeScreenCamera2.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    public void SetSkillCamera(bool isShow)
    {
        SkillCamera.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Moves the camera to pos, optionally rotating it, then after stayTm returns it to the player.
    /// Camera depth is raised to 5 for the excursion and set to -1 when the return finishes. A rot
    /// of Vector3.zero means no rotation.
    /// </summary>
    public void MoveToTarget(Vector3 pos, Vector3 rot, float stayTm, float goTm, float backTm, bool isStopCamera = true, OnMoveEnd moveEndCallBack = null)
    {
        if (isStopCamera)
            isCanMove = false;

        Vector3 targetPos = pos;
        thisCamera.depth = 5;
        // Kills running tweens on this transform without completing them, so an earlier move's
        // OnComplete, such as the one that re-enables following in SetCameraMove, does not run.
        transform.DOKill(false);
        transform.DOMove(targetPos, goTm).OnComplete(() =>
        {
            if (!isStopCamera)
                isCanMove = true;
        });

        if (rot != Vector3.zero)
            transform.DORotate(rot, goTm, RotateMode.Fast);

        // A negative stayTm skips the return, so the camera stays at pos with depth 5 and the
        // callback never runs.
        if (stayTm >= 0)
        {
            // The delay is stayTm + goTm counted from this call, so the stay starts when the
            // outbound move ends. The return point is the player's position at that moment plus
            // the saved offsets, using savewide rather than tempWide.
            Tool.SetCoroutine(this, () =>
            {
                targetPos = Data.self.CurPlayer.myTF.position + new Vector3(savedeepth, saveHeigh, savewide);

                if (rot != Vector3.zero)
                    transform.DORotate(oriEuler, backTm, RotateMode.Fast);

                transform.DOMove(targetPos, backTm).OnComplete(() =>
                {
                    // Player control is always handed back here, and the callback runs once and is
                    // cleared.
                    isCanMove = true;
                    Data.self.CurPlayer.IsDisControl = false;

                    if (moveEndCallBack != null)
                    {
                        moveEndCallBack();
                        moveEndCallBack = null;
                    }

                    thisCamera.depth = -1;
                });

            }, stayTm + goTm);
        }
    }

    public void StartComeCamera(bool isShow){
        ComeCamera.gameObject.SetActive(isShow);
    }
}
