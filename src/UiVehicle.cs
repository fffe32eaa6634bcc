/*
 * Display model of a vehicle for the carport and gift screens. On enable it places the driver
 * mount from a per-driver table, resets its timers and sets up effects. In the carport, Update
 * waits for the camera and turntable animators to reach named states and then, after configurable
 * unscaled delays, clears PanelCarport's change-animation flag and enables its start and back
 * buttons. SetState drives the "StateI" animator parameter with sound and effects for some states;
 * when needBackToIdle is set, Update returns the model to state 0 once the come or special idle
 * clip has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiVehicle : MonoBehaviour
{
    /// <summary>
    /// Each entry maps a driver to a local pose for driverPosTF; entry 0 is the fallback, so the
    /// list must not be empty.
    /// </summary>
    public List<DriverParentInfo> driverParentInfoLst = new List<DriverParentInfo>();
    public Transform driverPosTF;

    public VehicleName name;

    [NonSerialized]
    public Animator myAnimator;

    //需要 等过切换动画完成 驾驶位置才需要修改
    public float canChangeCarTime = 1f;
    private float changeCarTimer = 0f;

    //需要 等过切换动画完成 开始挑战任务Btn才可以点击
    public float canClickStartBtnTime = 1f;
    private float startBtnClickTimer = 0f;

    //需要 等过切换动画完成 返回按钮才可以点击
    public float canClickBackBtnTime = 1f;
    private float backBtnClickTimer = 0f;

    [NonSerialized]
    public bool beShowInGift;

    //选中state 播回待机动画
    [NonSerialized]
    public bool needBackToIdle;

    //一直显示的特效
    public MyParticleScaler[] alwaysShowEffectParticleScalers;
    //Idle Speciual 状态时才显示的特效
    public MyParticleScaler[] uiIdleSpeciualEffect;

    /// <summary>
    /// Stays true until a driver entry matching the carport's current driver is found.
    /// </summary>
    bool isDefault = true;
    void Awake()
    {
        myAnimator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        isDefault = true;

        int driverParentInfoLstMax = driverParentInfoLst.Count;
        for (int i = 0; i < driverParentInfoLstMax; i++)
        {
            // In gift display the carport's driver is ignored, so entry 0 is always used.
            if (!beShowInGift && PanelCarport.self.GetCurDriverName() == driverParentInfoLst[i].driver)
            {
                isDefault = false;
                SetDriverParentInfo(driverPosTF, driverParentInfoLst[i]);
                break;
            }
        }
        if (isDefault)
        {
            SetDriverParentInfo(driverPosTF, driverParentInfoLst[0]);
        }

        changeCarTimer = 0f;
        startBtnClickTimer = 0f;
        backBtnClickTimer = 0f;

        // Subclass hook, run after the driver pose and timers are reset and before the gift state
        // and effects are applied.
        SubOnEnable();

        if (beShowInGift)
        {
            // A gift display model starts in state 0 and is flagged to return to idle.
            SetState(0, true);
        }

        // Always-on effects appear only when this is the vehicle the open carport panel is
        // showing, scaled by lossyScale.x to match the model's world size.
        if (PanelCarport.self && PanelCarport.self.gameObject.activeSelf && PanelCarport.self.isPanleCarportUICar(this))
        {
            for (int i = 0; i < alwaysShowEffectParticleScalers.Length; i++)
            {
                alwaysShowEffectParticleScalers[i].gameObject.SetActive(true);
                alwaysShowEffectParticleScalers[i].SetParticleScale(transform.lossyScale.x);
            }
        }
        else
        {
            for (int i = 0; i < alwaysShowEffectParticleScalers.Length; i++)
            {
                alwaysShowEffectParticleScalers[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < uiIdleSpeciualEffect.Length; i++)
        {
            uiIdleSpeciualEffect[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// localSize is a uniform scale, e.g. 1.5 gives (1.5, 1.5, 1.5).
    /// </summary>
    public void SetDriverParentInfo(Transform driverParent,DriverParentInfo info)
    {
        driverParent.localPosition = info.localPos;
        driverParent.localEulerAngles = info.localRot;
        driverParent.localScale = info.localSize * Vector3.one;
    }
    public virtual void SubOnEnable()
    {
        //逻辑更新 或 数据初始化
    }

    public void Update()
    {
        // Gift display models never touch the carport's gating flags.
        if (!beShowInGift)
        {
            if (PanelCarport.self && PanelCarport.self.beChangeVehicleAni)
            {
                // Each of the three gates needs the camera in a named state and the turntable in
                // "YuanPan_Idle". Timers add unscaled time, so they advance even when the time
                // scale is zero, and they keep their progress on frames where the states do not
                // match. With canChangeCarTime 1 at 60 fps, about 60 qualifying frames are needed.
                if(PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowVehicle")
                    || PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_VehicleUpdate"))
                {
                    if (PanelCarport.self.yuanPanAnimator.GetCurrentAnimatorStateInfo(0).IsName("YuanPan_Idle"))
                    {
                        changeCarTimer += Time.unscaledDeltaTime;
                        if (changeCarTimer >= canChangeCarTime)
                        {
                            changeCarTimer = 0f;
                            PanelCarport.self.beChangeVehicleAni = false;
                        }
                    }
                }
            }
            // The start and back gates only count once the change-animation flag is cleared and
            // the camera is specifically in Cam_ShowVehicle.
            if (PanelCarport.self && !PanelCarport.self.beChangeVehicleAni && !PanelCarport.self.isCanClickVehicleStartBtn)
            {
                if (PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowVehicle"))
                {
                    if (PanelCarport.self.yuanPanAnimator.GetCurrentAnimatorStateInfo(0).IsName("YuanPan_Idle"))
                    {
                        startBtnClickTimer += Time.unscaledDeltaTime;
                        if (startBtnClickTimer >= canClickStartBtnTime)
                        {
                            startBtnClickTimer = 0f;
                            PanelCarport.self.isCanClickVehicleStartBtn = true;
                        }
                    }
                }
            }
            if (PanelCarport.self && !PanelCarport.self.beChangeVehicleAni && !PanelCarport.self.isCanClickVehicleBackBtn)
            {
                if (PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowVehicle"))
                {
                    if (PanelCarport.self.yuanPanAnimator.GetCurrentAnimatorStateInfo(0).IsName("YuanPan_Idle"))
                    {
                        backBtnClickTimer += Time.unscaledDeltaTime;
                        if (backBtnClickTimer >= canClickBackBtnTime)
                        {
                            backBtnClickTimer = 0f;
                            PanelCarport.self.isCanClickVehicleBackBtn = true;
                        }
                    }
                }
            }
        }

        if (needBackToIdle)
        {
            AnimatorStateInfo info = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("UI_come") || info.IsName("UI_IdleSpecial"))
            {
                // normalizedTime of 1 or more means the current clip has played through at least
                // once.
                if (info.normalizedTime >= 1)
                {
                    needBackToIdle = false;
                    if (!beShowInGift && PanelCarport.self && PanelCarport.self.isShowingSpeciualAnim)
                    {
                        PanelCarport.self.isShowingSpeciualAnim = false;
                    }
                    if (!beShowInGift)
                    {
                        // Outside gift mode the turntable rotation is switched back on.
                        PanelCarport.self.DoRotateYuan.enabled = true;
                    }
                    myAnimator.SetInteger("StateI", 0);
                    if (name == VehicleName.汽车人)
                    {
                        // Stopping by name first prevents two copies of the transform sequence
                        // from running; the string form is used so the string-based StopCoroutine
                        // calls can cancel it.
                        StopCoroutine("ShowTransformToRobot");
                        StartCoroutine("ShowTransformToRobot");
                    }
                }
            }
        }

        SubUpdate();
    }

    IEnumerator ShowTransformToRobot()
    {
        // WaitForSeconds uses scaled time, unlike the unscaled timers in Update.
        yield return new WaitForSeconds(0.2f);
        if (!PanelCarport.self.isShowingSpeciualAnim)
        {
            // Plays state 16 only if no special animation is already showing; SetState with true
            // re-arms the return to idle.
            SetState(16, true);
            PanelCarport.self.isShowingSpeciualAnim = true;
        }                     
    }

    public void SetDriverBack()
    {
        // Cancels both the pending return to idle and any queued transform.
        needBackToIdle = false;
        StopCoroutine("ShowTransformToRobot");
    }

    public void OnDisable()
    {
        if (!beShowInGift)
        {
            StopCoroutine("ShowTransformToRobot");
        }
    }

    public virtual void SubUpdate()
    {
        //逻辑更新
    }

    public virtual void SetState(int state, bool needBackToIdle)
    {
        // Stored first so Update watches the clip started by this state.
        this.needBackToIdle = needBackToIdle;

        // States 39 and 40 play a voice clip chosen by the current car and player indices, unless
        // the VIP or either gift-all panel is open.
        if (state == 39 || state == 40)
        {
            if (!PanelVip.bePanelActive() && !PanelGiftRoleAll.bePanelActive() && !PanelGiftCarAll.bePanelActive())
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_CarI_PlayerI[Data.self.curCarI].playerI_Audio[Data.self.curPlayerI]);
            }
        }

        if (state == 40)
        {
            for (int i = 0; i < uiIdleSpeciualEffect.Length; i++)
            {
                // Turning the effects off and on restarts them each time state 40 is entered; any
                // other state hides them.
                uiIdleSpeciualEffect[i].gameObject.SetActive(false);
                uiIdleSpeciualEffect[i].SetParticleScale(transform.lossyScale.x);
                uiIdleSpeciualEffect[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < uiIdleSpeciualEffect.Length; i++)
            {
                uiIdleSpeciualEffect[i].gameObject.SetActive(false);
            }
        }

        myAnimator.SetInteger("StateI", state);
    }
    public void SetGiftPose()
    {
        // Jumps straight to GiftPose from its start, then sets StateI to 43 without a return to
        // idle.
        myAnimator.Play("GiftPose", -1, 0);
        SetState(43, false);
    }

    public void SetShowEffectParticle()
    {
        for(int i = 0; i < alwaysShowEffectParticleScalers.Length; i++)
        {
            alwaysShowEffectParticleScalers[i].gameObject.SetActive(true);
            alwaysShowEffectParticleScalers[i].SetParticleScale(transform.lossyScale.x);
        }
    }
}
/// <summary>
/// Serializable so the driver pose table can be edited in the inspector; localSize is applied as a
/// uniform scale.
/// </summary>
[Serializable]
public class DriverParentInfo {
    public RoleName driver;
    public Vector3 localPos;
    public Vector3 localRot;
    public float localSize = 1f;
}
