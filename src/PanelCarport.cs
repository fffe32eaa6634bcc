/*
 * Runs a garage display scene: it clones driver, vehicle and rabbit prefabs once, keeps them
 * hidden under fixed anchors, and shows the ones picked by Data.self.curPlayerI and
 * Data.self.curCarI. Public Set* methods only start a transition by setting a flag, a camera
 * "StateI" value and carportState. Update then advances up to four polled state machines each
 * frame, moving to the next step when an animator state reaches normalizedTime >= 1 or a tween
 * completion callback fires. The driver-to-vehicle, vehicle-to-driver and change-vehicle machines
 * share the single carportState step counter, so starting one resets the step of any other.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using GMGSDK;
using LitJson;
using DG.Tweening;

public class PanelCarport : MonoBehaviour
{

    /// <summary>
    /// These values are cast to int and written to the camera animator's "StateI" parameter, so the
    /// position of each name (Cam_ShowDriver = 0 up to Cam_VehicleToUpdateBack = 9) is the number
    /// sent; reordering changes what is written.
    /// </summary>
    public enum CameraChange
    {
        Cam_ShowDriver, Cam_ShowVehicle, Cam_ChangeToVehicle, Cam_ChangeToDriver, Cam_DriverUpdate, Cam_DriverToUpdate, Cam_VehicleUpdate, Cam_VehicleToUpdate, Cam_DriverToUpdateBack, Cam_VehicleToUpdateBack
    }

    /// <summary>
    /// Singleton assigned in Awake; other code reaches the panel through it.
    /// </summary>
    public static PanelCarport self;
    [CNName("镜头动画")]
    public Animator cameraAnimator;
    public Animator shanYeAnimator;
    public Animator yuanPanAnimator;
    public SpringPath driverMovePath;
    public SpringPath driverMoveBackPath;
    [CNName("角色位置")]
    public Transform driverPosTF;
    [CNName("载具位置")]
    public Transform vehiclePosTF;
    [CNName("兔子位置")]
    public Transform[] rabbitPosTFs;
    public DoRotate DoRotateYuan;
    /// <summary>
    /// Prefabs cloned once into driverList; a clone's list index is the value compared with
    /// Data.self.curPlayerI.
    /// </summary>
    public List<UiDriver> driverCreate;
    public List<UiVehicle> vehicleCreate;
    public List<Transform> rabbitCreate;
    /// <summary>
    /// This flag and the isCanClick* flags below are only written when a transition starts; this
    /// class never sets them back.
    /// </summary>
    [System.NonSerialized]
    public bool beChangeAni;
    [System.NonSerialized]
    public bool isCanClickDriverStartBtn;
    [System.NonSerialized]
    public bool isCanClickDriverBackBtn;
    [System.NonSerialized]
    public bool beChangeVehicleAni;
    [System.NonSerialized]
    public bool isCanClickVehicleStartBtn;
    [System.NonSerialized]
    public bool isCanClickVehicleBackBtn;

    /// <summary>
    /// Step counter for the transition machines: 0 after ShowVehicle settles, 1 to 4 for steps, and
    /// -1 while a path tween runs so Update does not re-enter the step that started it.
    /// </summary>
    private int carportState;
    private Transform lastDriver;
    /// <summary>
    /// Gates UpdateDriverToVehicle; cleared by OnEnable, ShowDriver, ShowVehicle and
    /// SetShowVehicleToDriver.
    /// </summary>
    private bool beShowDriverToVehicle;
    //特殊处理
    public Texture2D lightMap;
    [System.NonSerialized]
    public bool isShowingRabbit;
    /// <summary>
    /// Duration in seconds of the sideways and drop-in slide tweens used when switching drivers.
    /// </summary>
    public float changeMoveTime = 0.5f;
    [System.NonSerialized]
    public List<UiDriver> driverList = new List<UiDriver>();
    [System.NonSerialized]
    public List<UiVehicle> vehicleList = new List<UiVehicle>();
    [System.NonSerialized]
    public List<Transform> rabbitList = new List<Transform>();
    private bool beChangeVehicle;
    private bool beShowVehicleToDriver;
    [System.NonSerialized]
    public bool isShowingSpeciualAnim;
    //处理界面展示
    private bool beDriverUpdate;//是否是英雄
    /// <summary>
    /// Gates UpdateShow while the camera moves to or from the upgrade view.
    /// </summary>
    private bool beShowUpdate;
    /// <summary>
    /// True while the camera returns from the upgrade view; ShowVehicle then skips re-seating the
    /// driver and the vehicle's Happy animation.
    /// </summary>
    private bool beShowUpdateBack;

    /// <summary>
    /// DontDestroyOnLoad keeps this object and its clones across scene loads. The clones are made
    /// here so the lists are filled before any Show call indexes them.
    /// </summary>
    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
        CreateDriverVehicle();
    }

    /// <summary>
    /// Overrides the global lightmap and flat ambient light each time the panel is enabled. The
    /// ambient colour works out to about (0.49, 0.81, 1.0). It also cancels any half-run
    /// driver/vehicle transition and stops the platform rotation.
    /// </summary>
    void OnEnable()
    {
        LightmapData[] tempLight = new LightmapData[1];
        tempLight[0] = new LightmapData();
        tempLight[0].lightmapNear = null;
        tempLight[0].lightmapFar = lightMap;
        LightmapSettings.lightmaps = tempLight;
        LightmapSettings.lightmapsMode = LightmapsMode.NonDirectional;

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(124 / 255f, 206 / 255f, 255 / 255f);
        RenderSettings.ambientIntensity = 1.24f;

        beShowDriverToVehicle = false;
        beShowVehicleToDriver = false;
        DoRotateYuan.enabled = false;
    }

    /// <summary>
    /// Each poller returns at once unless its own flag is set.
    /// </summary>
    void Update()
    {
        UpdateDriverToVehicle();
        UpdateVehicleToDriver();
        UpdateChangeVehicle();
        UpdateShow();
    }

    /// <summary>
    /// SetParent(..., false) keeps each clone's local transform, so it sits at the prefab's local
    /// offset from the anchor. Every clone starts inactive.
    /// </summary>
    private void CreateDriverVehicle()
    { 
        //创建
        for (int i = 0; i < driverCreate.Count; ++i)
        {
            driverList.Add(Instantiate(driverCreate[i]) as UiDriver);
            driverList[i].gameObject.SetActive(false);
            driverList[i].transform.SetParent(driverPosTF, false);
        }
        for (int i = 0; i < vehicleCreate.Count; ++i)
        {
            vehicleList.Add(Instantiate(vehicleCreate[i]) as UiVehicle);
            vehicleList[i].gameObject.SetActive(false);
            vehicleList[i].transform.SetParent(vehiclePosTF, false);
        }
        for (int i = 0; i < rabbitCreate.Count; ++i)
        {
            rabbitList.Add(Instantiate(rabbitCreate[i]) as Transform);
            rabbitList[i].gameObject.SetActive(false);
            rabbitList[i].transform.SetParent(rabbitPosTFs[i], false);
        }
    }

    public RoleName GetCurDriverName()
    {
        return driverList[Data.self.curPlayerI].roleName;
    }

    public void SetCurDriverAnim(int state, bool needBackToIdle)
    {
        driverList[Data.self.curPlayerI].SetState(state, needBackToIdle);
    }

    /// <summary>
    /// Hides every driver and vehicle except the current ones, whose active state is left as it is,
    /// plus all rabbits; callers activate the current ones themselves.
    /// </summary>
    private void HideObj()
    {
        for (int i = 0; i < driverList.Count; ++i)
        {
            if (Data.self.curPlayerI != i)
            {
                driverList[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < vehicleList.Count; ++i)
        {
            if (Data.self.curCarI != i)
            {
                vehicleList[i].gameObject.SetActive(false);
            }

        }
        for (int i = 0; i < rabbitList.Count; ++i)
        {
            rabbitList[i].gameObject.SetActive(false);
        }
        isShowingRabbit = false;
    }

    /// <summary>
    /// SetParent keeps the world pose, then local position and rotation are zeroed and scale set to
    /// one, snapping the driver exactly onto the new anchor.
    /// </summary>
    public void SetDriverParent(Transform parentTF)
    {
        driverList[Data.self.curPlayerI].transform.SetParent(parentTF);
        driverList[Data.self.curPlayerI].transform.localPosition = Vector3.zero;
        driverList[Data.self.curPlayerI].transform.localScale = Vector3.one;
        driverList[Data.self.curPlayerI].transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Resets the scene to the driver view: shutters idle, platform hidden, driver out of the car.
    /// With showUIComeAnim the driver plays an entrance, otherwise the rabbit is shown instead.
    /// </summary>
    public void ShowDriver(bool setCam, bool showUIComeAnim = false)
    {
        //显示角色
        HideObj();
        driverList[Data.self.curPlayerI].gameObject.SetActive(true);
        SetDriverParent(driverPosTF);
        if (setCam)
        {
            //镜头
            cameraAnimator.Play("Cam_ShowDriver", -1, 0);
            cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ShowDriver);
        }
        driverList[Data.self.curPlayerI].SetUpToCar(false);
        //机甲
        shanYeAnimator.Play("ShanYe_Idle", -1, 0);
        yuanPanAnimator.gameObject.SetActive(false);

        beShowDriverToVehicle = false;
        DoRotateYuan.enabled = false;
        if (showUIComeAnim)
        {
            // These two roles appear in place; any other role starts 20 units above and tweens
            // down over changeMoveTime.
            if (driverList[Data.self.curPlayerI].roleName == RoleName.暖羊羊 || driverList[Data.self.curPlayerI].roleName == RoleName.美羊羊)
            {
                driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(0, 0, 0);
                driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Happy, true);
            }
            else
            {
                driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(0, 20, 0);
                driverList[Data.self.curPlayerI].transform.DOLocalMove(Vector3.zero, changeMoveTime);
                driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Happy, true);
            }
        }
        else
        {
            ShowRabbit();
        }

    }

    /// <summary>
    /// On screens 4:3 or narrower while PanelTankUpdate is open, the rabbit is hidden. For example
    /// 1024x768 gives 1.333 &lt;= 1.333 and is hidden, while 1920x1080 gives 1.78 and is shown. An
    /// already active rabbit returns early so Rabbit_Come is not replayed.
    /// </summary>
    public void ShowRabbit()
    {
        //处理平板分辨率问题
        float tempRate = 1f * Screen.width / Screen.height;
        float tankUpdateRate = 4f / 3f;
        if (PanelTankUpdate.bePanelActive() && tempRate <= tankUpdateRate)
        {
            rabbitList[Data.self.curPlayerI].gameObject.SetActive(false);
            return;
        }
        if (rabbitList[Data.self.curPlayerI].gameObject.activeSelf)
        {
            return;
        }
        isShowingRabbit = true;
        //兔子
        rabbitList[Data.self.curPlayerI].gameObject.SetActive(true);
        driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Rabbit_Come, true);
    }

    public bool IsRabbitShow()
    {
        return rabbitList[Data.self.curPlayerI].gameObject.activeSelf;
    }

    /// <summary>
    /// lastIndex is the driver being replaced, and Data.self.curPlayerI must already hold the new
    /// one. The old driver slides 20 units toward the chosen side, then the new one enters: with
    /// right set, the old one moves to +20 and the first role below enters from -20.
    /// </summary>
    public void SetChangeDriver(bool right, int lastIndex)
    {
        beChangeAni = true;
        isCanClickDriverStartBtn = false;
        isCanClickDriverBackBtn = false;
        //角色换角色动画
        lastDriver = driverList[lastIndex].transform;
        lastDriver.DOLocalMove(lastDriver.localPosition + (right ? new Vector3(20, 0, 0) : new Vector3(-20, 0, 0)), changeMoveTime).OnComplete(() =>
        {
            HideObj();
            driverList[Data.self.curPlayerI].gameObject.SetActive(true);
            if (driverList[Data.self.curPlayerI].roleName == RoleName.暖羊羊)
            {
                driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(right ? -20 : 20, 0, 0);
                driverList[Data.self.curPlayerI].transform.DOLocalMove(Vector3.zero, changeMoveTime).OnComplete(() =>
                {
                    driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Happy, true);
                });
            }
            else if (driverList[Data.self.curPlayerI].roleName == RoleName.美羊羊)
            {
                driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(0, 0, 0);
                driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Happy, true);
            }
            else
            {
                // Other roles drop in from 25 units above.
                driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(0, 25, 0);
                driverList[Data.self.curPlayerI].transform.DOLocalMove(Vector3.zero, changeMoveTime);
                driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Happy, true);
            }
        });
    }

    /// <summary>
    /// roleId only chooses which driver is activated; Data.self.curPlayerI is not changed.
    /// </summary>
    public void SetShowDriver(int roleId)
    {
        HideObj();
        driverList[roleId].gameObject.SetActive(true);
        driverList[Data.self.curPlayerI].transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Killing the driver's tweens stops a pending slide or drop-in from fighting the later path
    /// move. The camera is sent toward Cam_ChangeToVehicle and UpdateDriverToVehicle takes over
    /// from step 1.
    /// </summary>
    public void SetShowDriverToVehicle()
    {
        beChangeVehicleAni = true;
        isCanClickVehicleStartBtn = false;
        isCanClickVehicleBackBtn = false;
        beShowVehicleToDriver = false;
        
        driverList[Data.self.curPlayerI].transform.DOKill();
        //角色转机甲
        carportState = 1;
        cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ChangeToVehicle);

        beShowDriverToVehicle = true;
    }

    /// <summary>
    /// Step 1 waits for the camera clip, then opens the shutters and raises the platform. Step 2
    /// waits for the platform to finish rising. Step 3 seats the driver. Step 4 settles everything
    /// through ShowVehicle, which clears the flag and sets carportState to 0.
    /// </summary>
    private void UpdateDriverToVehicle()
    {
        if (!beShowDriverToVehicle)
        {
            return;
        }
        var shanyeInfo = shanYeAnimator.GetCurrentAnimatorStateInfo(0);
        var yuanpanInfo = yuanPanAnimator.GetCurrentAnimatorStateInfo(0);
        var cameraInfo = cameraAnimator.GetCurrentAnimatorStateInfo(0);
        switch (carportState)
        {
            case 1:
                // Both checks are needed: normalizedTime alone could refer to an earlier clip that
                // also finished before the animator switched states.
                if (cameraInfo.normalizedTime >= 1 && cameraInfo.IsName("Cam_ChangeToVehicle"))
                {
                    cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ShowVehicle);
                    shanYeAnimator.Play("ShanYe_Open", -1, 0);
                    yuanPanAnimator.gameObject.SetActive(true);
                    yuanPanAnimator.Play("YuanPan_Up", -1, 0);
                    // The two vehicle kinds checked here stay hidden during the reveal;
                    // ShowVehicle activates any kind at the end.
                    if (vehicleList[Data.self.curCarI].name != VehicleName.战车 && vehicleList[Data.self.curCarI].name != VehicleName.汽车人)
                    {
                        vehicleList[Data.self.curCarI].gameObject.SetActive(true);
                    }
                    else
                    {
                        vehicleList[Data.self.curCarI].gameObject.SetActive(false);
                    }
                    carportState = 2;
                }
                break;
            case 2:
                if (shanyeInfo.normalizedTime >= 1 && shanyeInfo.IsName("ShanYe_Open"))
                {
                    shanYeAnimator.Play("ShanYe_OpenEnd", -1, 0);
                }
                if (yuanpanInfo.normalizedTime >= 1 && yuanpanInfo.IsName("YuanPan_Up"))
                {
                    yuanPanAnimator.Play("YuanPan_Idle", -1, 0);
                    carportState = 3;
                }
                break;
            case 3:
                // Set to -1 before starting the path so later frames do not start a second path;
                // only the OnComplete callback moves on to step 4.
                carportState = -1;
                if (vehicleList[Data.self.curCarI].name != VehicleName.战车 && vehicleList[Data.self.curCarI].name != VehicleName.机甲 && vehicleList[Data.self.curCarI].name != VehicleName.汽车人)
                {
                    // Reparenting keeps the world position, so the path starts from where the
                    // driver stands and ends at the seat anchor given to SetEndPoint.
                    driverList[Data.self.curPlayerI].transform.SetParent(vehicleList[Data.self.curCarI].driverPosTF);
                    driverList[Data.self.curPlayerI].transform.DOScale(Vector3.one, 0.5f);
                    driverList[Data.self.curPlayerI].transform.DOLocalRotate(Vector3.one, 0.5f);
                    driverList[Data.self.curPlayerI].SetUpToCar(true, true);
                    driverMovePath.SetEndPoint(vehicleList[Data.self.curCarI].driverPosTF);
                    driverMovePath.SetPathMove(driverList[Data.self.curPlayerI].transform).OnComplete(() =>
                    {
                        carportState = 4;
                    });
                }
                else
                {
                    // Three vehicle kinds skip the path and snap the driver straight onto the
                    // seat.
                    SetDriverParent(vehicleList[Data.self.curCarI].driverPosTF);
                    carportState = 4;
                }
                break;
            case 4:
                // Passes false because step 1 already set the camera to Cam_ShowVehicle.
                ShowVehicle(false);
                break;
        }
    }

    /// <summary>
    /// Snaps the scene to the finished vehicle view. It is used at the end of transitions and
    /// directly when setCam replays the camera clip from the start. It clears both direction flags
    /// and sets carportState to 0.
    /// </summary>
    public void ShowVehicle(bool setCam)
    {
        //角色入座
        HideObj();
        if (setCam)
        {
            cameraAnimator.Play("Cam_ShowVehicle", -1, 0);
            cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ShowVehicle);
        }
        //机甲
        shanYeAnimator.Play("ShanYe_OpenEnd", -1, 0);
        yuanPanAnimator.gameObject.SetActive(true);
        yuanPanAnimator.Play("YuanPan_Idle", -1, 0);
        vehicleList[Data.self.curCarI].gameObject.SetActive(true);
        driverList[Data.self.curPlayerI].gameObject.SetActive(true);
        driverList[Data.self.curPlayerI].SetUpToCar(true);
        if (!beShowUpdateBack)
        {
            SetDriverParent(vehicleList[Data.self.curCarI].driverPosTF);
            vehicleList[Data.self.curCarI].SetState((int)UiVehicleEnum.Happy, true);
        }
        beShowDriverToVehicle = false;
        beShowVehicleToDriver = false;
        carportState = 0;
    }

    /// <summary>
    /// Starts a vehicle swap by closing the shutters and lowering the platform. It reuses
    /// carportState but has its own beChangeVehicle flag.
    /// </summary>
    public void SetChangeVehicle()
    {
        beChangeVehicleAni = true;
        isCanClickVehicleStartBtn = false;
        isCanClickVehicleBackBtn = false;
        //开启机甲动画
        beChangeVehicle = true;
        carportState = 1;
        yuanPanAnimator.Play("YuanPan_Down", -1, 0);
        shanYeAnimator.Play("ShanYe_Close", -1, 0);
        DoRotateYuan.transform.DOKill();
    }

    /// <summary>
    /// Step 1 waits until the shutters are closed, then swaps to the new vehicle and seats the
    /// driver at once. Step 2 waits for the platform to rise. Step 3 ends the swap. ShowVehicle
    /// runs only when a plane panel is open; otherwise carportState stays at 3.
    /// </summary>
    private void UpdateChangeVehicle()
    {
        if (!beChangeVehicle)
        {
            return;
        }
        var shanyeInfo = shanYeAnimator.GetCurrentAnimatorStateInfo(0);
        var yuanpanInfo = yuanPanAnimator.GetCurrentAnimatorStateInfo(0);
        switch (carportState)
        {
            case 1:
                if (shanyeInfo.normalizedTime >= 1 && shanyeInfo.IsName("ShanYe_Close"))
                {
                    shanYeAnimator.Play("ShanYe_Open", -1, 0);
                    yuanPanAnimator.Play("YuanPan_Up", -1, 0);
                    HideObj();
                    // As in the driver-to-vehicle reveal, the two checked kinds are not activated
                    // here.
                    if (vehicleList[Data.self.curCarI].name != VehicleName.战车 && vehicleList[Data.self.curCarI].name != VehicleName.汽车人)
                    {
                        vehicleList[Data.self.curCarI].gameObject.SetActive(true);
                    }
                    SetDriverParent(vehicleList[Data.self.curCarI].driverPosTF);
                    driverList[Data.self.curPlayerI].SetUpToCar(true);
                    carportState = 2;
                    DoRotateYuan.enabled = false;
                }
                break;
            case 2:
                if (yuanpanInfo.normalizedTime >= 1 && yuanpanInfo.IsName("YuanPan_Up"))
                {
                    yuanPanAnimator.Play("YuanPan_Idle", -1, 0);
                    carportState = 3;
                }
                if (shanyeInfo.normalizedTime >= 1 && shanyeInfo.IsName("ShanYe_Open"))
                {
                    shanYeAnimator.Play("ShanYe_OpenEnd", -1, 0);
                }
                break;
            case 3:
                beChangeVehicle = false;
                if (PanelSelectPlane.bePanelActive() || PanelPlaneUpdate.bePanelActive())
                {
                    ShowVehicle(false);
                }
                break;
        }
    }

    /// <summary>
    /// The 汽车人 vehicle kind also needs its driver and Rob_Car_UIVehicle parameters reset before the
    /// driver leaves.
    /// </summary>
    public void SetShowVehicleToDriver()
    {
        beChangeAni = true;
        isCanClickDriverStartBtn = false;
        isCanClickDriverBackBtn = false;
        //机甲转角色
        beShowDriverToVehicle = false;
        driverList[Data.self.curPlayerI].transform.DOKill();
        carportState = 1;
        if (vehicleList[Data.self.curCarI].name == VehicleName.汽车人)
        {
            vehicleList[Data.self.curCarI].SetDriverBack();
            vehicleList[Data.self.curCarI].GetComponent<Rob_Car_UIVehicle>().SetDriverParamsFalse();
        }
        beShowVehicleToDriver = true;
        DoRotateYuan.transform.DOKill();
    }

    /// <summary>
    /// Step 1 walks the driver back along the return path; it is -1 while walking, and the callback
    /// snaps the driver and lowers the platform. Step 2 waits for the platform, hides it, closes
    /// the shutters and turns the camera. Step 3 waits for the camera clip. Step 4 ends in
    /// ShowDriver(true), which leaves carportState at 4.
    /// </summary>
    private void UpdateVehicleToDriver()
    {
        if (!beShowVehicleToDriver)
        {
            return;
        }
        var shanyeInfo = shanYeAnimator.GetCurrentAnimatorStateInfo(0);
        var yuanpanInfo = yuanPanAnimator.GetCurrentAnimatorStateInfo(0);
        var cameraInfo = cameraAnimator.GetCurrentAnimatorStateInfo(0);
        switch (carportState)
        {
            case 1:
                carportState = -1;
                driverList[Data.self.curPlayerI].SetUpToCar(false, true);
                driverList[Data.self.curPlayerI].transform.SetParent(driverPosTF);
                driverList[Data.self.curPlayerI].transform.DOScale(Vector3.one, 0.5f);
                driverList[Data.self.curPlayerI].transform.DOLocalRotate(Vector3.one, 0.5f);
                // The return path starts from the driver's current seat position, so it works for
                // any vehicle.
                driverMoveBackPath.SetStartPoint(driverList[Data.self.curPlayerI].transform);
                driverMoveBackPath.SetPathMove(driverList[Data.self.curPlayerI].transform).OnComplete(() =>
                {
                    SetDriverParent(driverPosTF);
                    carportState = 2;
                    yuanPanAnimator.Play("YuanPan_Down", -1, 0);
                });
                break;
            case 2:
                if (yuanpanInfo.normalizedTime >= 1 && yuanpanInfo.IsName("YuanPan_Down"))
                {
                    yuanPanAnimator.gameObject.SetActive(false);
                    carportState = 3;
                    cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ChangeToDriver);
                    shanYeAnimator.Play("ShanYe_Close", -1, 0);
                    DoRotateYuan.enabled = false;
                }
                break;
            case 3:
                if (cameraInfo.normalizedTime >= 1 && cameraInfo.IsName("Cam_ChangeToDriver"))
                {
                    cameraAnimator.SetInteger("StateI", (int)CameraChange.Cam_ShowDriver);
                    carportState = 4;
                }
                // Runs in the same frame as the camera check, so the shutters can settle before or
                // after the camera finishes.
                if (shanyeInfo.normalizedTime >= 1 && shanyeInfo.IsName("ShanYe_Close"))
                {
                    shanYeAnimator.Play("ShanYe_Idle", -1, 0);
                }
                break;
            case 4:
                beShowVehicleToDriver = false;
                ShowDriver(true);
                break;
        }
    }

    /// <summary>
    /// Does nothing while a rabbit is arriving or a special animation is flagged.
    /// isShowingSpeciualAnim is never cleared in this class. A driver special needs the rabbit
    /// object active; a vehicle special always plays except on the 汽车人 kind.
    /// </summary>
    public void SetShowSpeicalAnima(bool beDriver)
    {
        if (isShowingRabbit)
        {
            return;
        }
        if (isShowingSpeciualAnim)
        {
            return;
        }
        if (beDriver)
        {
            if (!IsRabbitShow())
            {
                return;
            }
            driverList[Data.self.curPlayerI].SetState((int)UIDriverEnum.Special, true);
            isShowingSpeciualAnim = true;
        }
        else
        {
            if (vehicleList[Data.self.curCarI].name != VehicleName.汽车人)
            {
                vehicleList[Data.self.curCarI].SetState((int)UiVehicleEnum.Special, true);
                isShowingSpeciualAnim = true;
            }
            else
            {
                // The 汽车人 kind plays a special only from its car_Move or rob_Move state. Its
                // IsRobot bool chooses RobSpecial2 (robot form) or RobSpecial.
                var tempA = vehicleList[Data.self.curCarI].myAnimator.GetCurrentAnimatorStateInfo(0);
                if (tempA.IsName("car_Move") || tempA.IsName("rob_Move"))
                {
                    if (vehicleList[Data.self.curCarI].myAnimator.GetBool("IsRobot"))
                    {
                        vehicleList[Data.self.curCarI].SetState((int)UiVehicleEnum.RobSpecial2, true);
                    }
                    else
                    {
                        vehicleList[Data.self.curCarI].SetState((int)UiVehicleEnum.RobSpecial, true);
                    }
                    isShowingSpeciualAnim = true;
                }
            }
        }
    }

    /// <summary>
    /// beShow true moves the camera toward the upgrade view; false moves it back, and UpdateShow
    /// later restores the normal view. The narrow-screen rabbit rule from ShowRabbit applies to the
    /// driver case.
    /// </summary>
    public void SetShowUpdate(bool beDriver, bool beShow)
    {
        beShowUpdate = true;
        beDriverUpdate = beDriver;
        if (beShow)
        {
            cameraAnimator.SetInteger("StateI", beDriver ? (int)CameraChange.Cam_DriverToUpdate : (int)CameraChange.Cam_VehicleToUpdate);
            beShowUpdateBack = false;
        }
        else
        {
            cameraAnimator.SetInteger("StateI", beDriver ? (int)CameraChange.Cam_DriverToUpdateBack : (int)CameraChange.Cam_VehicleToUpdateBack);
            beShowUpdateBack = true;
        }
        //处理平板分辨率问题
        if (beDriver)
        {
            float tempRate = 1f * Screen.width / Screen.height;
            float tankUpdateRate = 4f / 3f;
            if (PanelTankUpdate.bePanelActive() && tempRate <= tankUpdateRate)
            {
                rabbitList[Data.self.curPlayerI].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Waits until any of the four transit clips has finished. Going back restores the driver or
    /// vehicle view (ShowVehicle reads beShowUpdateBack before it is cleared); otherwise the camera
    /// settles on the matching Update state. Camera speed is reset to 1 either way.
    /// </summary>
    private void UpdateShow()
    {
        if (!beShowUpdate)
        {
            return;
        }
        var cameraInfo = cameraAnimator.GetCurrentAnimatorStateInfo(0);
        if (cameraInfo.normalizedTime >= 1)
        {
            if (cameraInfo.IsName("Cam_DriverToUpdate") || cameraInfo.IsName("Cam_VehicleToUpdate") || cameraInfo.IsName("Cam_DriverToUpdateBack") || cameraInfo.IsName("Cam_VehicleToUpdateBack"))
            {
                if (beShowUpdateBack)
                {
                    if (beDriverUpdate)
                    {
                        ShowDriver(true);
                    }
                    else
                    {
                        ShowVehicle(true);
                    }
                }
                else
                {
                    cameraAnimator.SetInteger("StateI", beDriverUpdate ? (int)CameraChange.Cam_DriverUpdate : (int)CameraChange.Cam_VehicleUpdate);
                }
                beShowUpdate = false;
                beShowUpdateBack = false;
                cameraAnimator.speed = 1f;
            }
        }
    }

    /// <summary>
    /// Compares by reference against the instantiated clones, so a prefab asset or any other
    /// instance gives false.
    /// </summary>
    public bool isPanleCarportUICar(UiVehicle uiVehicle)
    {
        for (int i = 0; i < vehicleList.Count; ++i)
        {
            if (uiVehicle == vehicleList[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool isPanelCarportUIDriver(UiDriver uiDriver)
    {
        for (int i = 0; i < driverList.Count; ++i)
        {
            if (uiDriver == driverList[i])
            {
                return true;
            }
        }
        return false;
    }
}
