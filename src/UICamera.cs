/*
 * Second follow camera with the same door-locking and easing logic as CameraMgr, reached through
 * its own static instance. It does not check for a game win, apply endless-mode door changes or
 * touch player control. SetPlayerPos and the Vector3-based visibility tests let other scripts
 * relate positions to this camera's view.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class UICamera : MonoBehaviour
{
    public static UICamera self;
    [System.NonSerialized]
    public Camera thisCamera;
    [System.NonSerialized]
    public Transform myTF;

    public Transform doorS;
    public Transform doorE;

    public Transform ShakeScreenCamera;
    public Transform SkillCamera;

    private Vector3 CurDoorSPos;
    private Vector3 CurDoorEPos;
    public Transform lookTarget;

    [System.NonSerialized]
    public Vector3 lastPositonV3;
    [System.NonSerialized]
    public Vector3 curMoveV3;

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

    private float savedeepth;
    private float savewide;
    private float saveHeigh;
    private float tempWide;

    [System.NonSerialized]
    public bool isCanMove;
    private bool isFindTarget;
    private bool isLockScene;

    private bool isshack;

    [System.Serializable]
    public class romArea
    {
        public Transform start;
        public Transform end;
    }

    void Awake()
    {
        self = this;
        myTF = transform;
        thisCamera = GetComponent<Camera>();
        isCanMove = true;
    }

    void Start()
    {
        savewide = Oriwide;   //给相机的距离赋值基础距离，沿Z轴走动 
        savedeepth = Orideepth;//x轴
        saveHeigh = Oriheigh; // y轴
        tempWide = savewide;

        // Unlike CameraMgr, Start sets no doors. Both door positions stay at zero until SetDoor is
        // called, and door locking cannot trigger then, because the target z would need to be both
        // above and below 0.
        lastPositonV3 = myTF.position;
    }

    void Update()
    {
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
            // The player lookup happens at most once, as in CameraMgr.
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

        if (lookTarget.position.z > CurDoorSPos.z && lookTarget.position.z < CurDoorEPos.z)
        {
            // Start-door lock: freezes at the current z offset once the left view edge reaches the
            // door, and releases when the offset is at or below savewide.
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

            // End-door lock with a 1-unit tolerance. It runs second, so it wins when both checks
            // hold in one frame.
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

        // Easing factor cameraDampSpeed * deltaTime, clamped by Lerp. This camera keeps following
        // after a win.
        if (!isLockScene)
        {
            myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), cameraDampSpeed * Tool.deltaTime);
        }
    }
    private void SetMoveToLookTarget()
    {
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
    }

    /// <summary>
    /// Unlike CameraMgr, no endless-mode override is applied to the end door.
    /// </summary>
    public void SetDoor(bool isDefault, Vector3 doorSPos, Vector3 doorEPos)
    {
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
        }

        tempWide = savewide;
        isLockScene = false;
    }

    /// <summary>
    /// Compares only pos.z against the left and right view edges at distance savedeepth.
    /// </summary>
    public bool IsInCameraView(Vector3 pos)
    {
        if (pos.z <= GetCorners(savedeepth)[1].z && pos.z >= GetCorners(savedeepth)[0].z)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares only pos.y against the top and bottom view edges.
    /// </summary>
    public bool IsInCameraView2(Vector3 pos)
    {
        if (pos.y <= GetCorners(savedeepth)[0].y && pos.y >= GetCorners(savedeepth)[2].y)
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
        // Projects with Camera.main's fov and aspect from this transform, and rewrites AreaLeftPos
        // on every call.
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
        // Follow pauses during the tween and resumes, with fresh view extents, when it completes.
        // lookTarget must already be set.
        isCanMove = false;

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

        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm).OnComplete(() =>
        {
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
            isCanMove = true;
        });
    }

    /// <summary>
    /// Only activates the shake object; nothing in this class turns it off.
    /// </summary>
    public void shakeScreen()
    {
        ShakeScreenCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// Places TF at the z the follow logic aims for with the untouched offset: camera z minus
    /// savewide.
    /// </summary>
    public void SetPlayerPos(Transform TF)
    {
        Tool.SetPositionZ(TF, myTF.position.z - savewide);
    }

    public void SetSkillCamera(bool isShow)
    {
        SkillCamera.gameObject.SetActive(isShow);
    }
}
