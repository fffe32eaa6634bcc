/*
 * Drives a character model in the garage and gift screens through the Animator integer StateI and
 * matching effects. SetUpToCar and SetState pick states. Update waits for one-shot clips
 * (boarding, UI_come, special idle, interact) to finish, then returns to the ground or on-car
 * idle. Outside gift view, Update also counts unscaled time during PanelCarport camera states and
 * then re-enables its change-role, start-button and back-button flags. SetGiftShow and
 * SetLiBaoShow play entry clips, and Update moves those to their pose or idle clip. With
 * beShowInGift true, SetState and Update skip the PanelCarport and rabbit steps, apart from
 * Update's final null-check of isShowingRabbit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class UiDriver : MonoBehaviour {

    public GameObject[] showOnGround;
    public GameObject[] showOnCar;
    public RoleName roleName;
    [NonSerialized]
    public bool beShowInGift;
    public GameObject idleEffect;
    public GameObject uiComeEffect;
    public GameObject[] specialIdleEffect;

    public MyParticleScaler idleParticle;
    public MyParticleScaler uiComeParticle;
    public MyParticleScaler[] specialIdleParticle;
    public MyParticleScaler[] alwaysShowEffectParticleScalers;

    private Animator myAnimator;
    private Player.StateEnum curState;
    private bool beOnCar;
    private bool beChange;
    public float canChangeRoleTime = 1f;
    private float changeRoleTimer = 0;
    public float canClickStartBtnTime = 1f;
    private float startBtnClickTimer = 0;
    public float canClickBackBtnTime = 1f;
    private float backBtnClickTimer = 0;
    private bool needBackToIdle;
    //眼睛状态停顿时间
    public float eyeStopIdleTime = 4f;
    //眼睛状态idle1是左右看 停顿时间
    public float eyeMoveIdle1Time = 1.8f;
    private bool beGiftShow;
    /// <summary>
    /// Values written to StateI. SetState also reacts to 39 (come effect and sound) and 40 (special
    /// idle), and the gift entries pass -1.
    /// </summary>
    const int IDLE_STATE = 0;
    const int CAR_BOARD_STATE = 10;
    const int GROUND_BOARD_STATE = 11;
    const int ON_CAR_IDLE_STATE = 31;

    void Awake ()
    {
        myAnimator = GetComponentInChildren<Animator>();
    }

    void OnEnable () {
        // Timers restart so each enable waits the full delays. Always-shown particles are scaled
        // to the model's world x scale.
        changeRoleTimer = 0;
        startBtnClickTimer = 0;
        backBtnClickTimer = 0;
        if(idleEffect)
        {
            idleEffect.SetActive(false);
        }
        if(uiComeEffect)
        {
            uiComeEffect.SetActive(false);
        }
        for(int i = 0; i < specialIdleEffect.Length; i++)
        {
            specialIdleEffect[i].SetActive(false);
        }
        for(int i = 0; i < alwaysShowEffectParticleScalers.Length; i++)
        {
            alwaysShowEffectParticleScalers[i].SetParticleScale(transform.lossyScale.x);
        }
	}

    void Update()
    {
        if (!beShowInGift)
        {
            // During a change with the camera in Cam_ShowDriver or Cam_DriverUpdate, unscaled time
            // builds up so a zero time scale does not stall it. beChangeAni is cleared after
            // canChangeRoleTime. The timer keeps its value if the camera leaves those states.
            if (PanelCarport.self && PanelCarport.self.beChangeAni && (PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowDriver") || PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_DriverUpdate")))
            {
                changeRoleTimer += Time.unscaledDeltaTime;
                if (changeRoleTimer >= canChangeRoleTime)
                {
                    changeRoleTimer = 0;
                    PanelCarport.self.beChangeAni = false;
                }
            }
            if (PanelCarport.self && !PanelCarport.self.isCanClickDriverStartBtn)
            {
                // The start and back buttons each unlock after their own delay in Cam_ShowDriver.
                if (PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowDriver"))
                {
                    startBtnClickTimer += Time.unscaledDeltaTime;
                    if (startBtnClickTimer >= canClickStartBtnTime)
                    {
                        startBtnClickTimer = 0;
                        PanelCarport.self.isCanClickDriverStartBtn = true;
                    }
                }
            }
            if (PanelCarport.self && !PanelCarport.self.isCanClickDriverBackBtn)
            {
                if (PanelCarport.self.cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName("Cam_ShowDriver"))
                {
                    backBtnClickTimer += Time.unscaledDeltaTime;
                    if (backBtnClickTimer >= canClickBackBtnTime)
                    {
                        backBtnClickTimer = 0;
                        PanelCarport.self.isCanClickDriverBackBtn = true;
                    }
                }
            }
        }
        // Set by SetUpToCar with a change. Once Board or BoardShow has played through once
        // (normalizedTime 1), it drops to the idle matching beOnCar. Any other state keeps it
        // waiting.
        if (beChange)
        {
            AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("Board") || stateInfo.IsName("BoardShow"))
            {
                if (stateInfo.normalizedTime >= 1)
                {
                    beChange = false;
                    if (beOnCar)
                    {
                        SetState(ON_CAR_IDLE_STATE, false);
                    }
                    else
                    {
                        SetState(IDLE_STATE, false);
                    }
                }
            }
        }
        // Set when SetState is called with true. After UI_come, UI_IdleSpecial or UI_interact
        // completes, it clears PanelCarport's showing flags, returns to idle and, if no rabbit is
        // shown, calls ShowRabbit after 0.2 s.
        if(needBackToIdle)
        {
            AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("UI_come") || stateInfo.IsName("UI_IdleSpecial") || stateInfo.IsName("UI_interact"))
            {
                if (stateInfo.normalizedTime >= 1)
                {
                    needBackToIdle = false;
                    if (!beShowInGift)
                    {
                        if (PanelCarport.self && PanelCarport.self.isShowingRabbit)
                        {
                            PanelCarport.self.isShowingRabbit = false;
                        }
                        if(PanelCarport.self && PanelCarport.self.isShowingSpeciualAnim)
                        {
                            PanelCarport.self.isShowingSpeciualAnim = false;
                        }
                    }
                    if (beOnCar)
                    {
                        SetState(ON_CAR_IDLE_STATE, false);
                    }
                    else
                    {
                        SetState(IDLE_STATE, false);
                    }
                    if(!beShowInGift && !PanelCarport.self.IsRabbitShow())
                    {
                        // Started by name so OnDisable's StopCoroutine("ShowRabbit") can cancel a
                        // pending call.
                        StartCoroutine("ShowRabbit");
                    }
                }
            }
        }
        if (beGiftShow)
        {
            AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            // Each entry clip moves to its held clip only after it has passed one full play.
            if (stateInfo.IsName("GiftCome") && stateInfo.normalizedTime > 1)
            {
                myAnimator.Play("GiftPose", -1, 0);
            }
            else if(stateInfo.IsName("LiBao_Come") && stateInfo.normalizedTime > 1)
            {
                myAnimator.Play("LiBao_Idle", -1, 0);
            }
        }
    }

    IEnumerator ShowRabbit()
    {
        yield return new WaitForSeconds(0.2f);
        PanelCarport.self.ShowRabbit();
    }

    public void SetUpToCar(bool beToCar, bool beChange = false)
    {
        // With a change, the boarding state plays (10 to the car, 11 to the ground) and Update
        // later switches to idle. Without one, it goes straight to idle. Car and ground objects
        // are toggled opposite each other.
        this.beChange = beChange;
        if (beChange)
        {
            SetState(beToCar ? CAR_BOARD_STATE : GROUND_BOARD_STATE, false);
        }
        else
        {
            if(beToCar)
            {
                SetState(ON_CAR_IDLE_STATE, false);
            }
            else
            {
                SetState(IDLE_STATE, false);
            }
        }
        beOnCar = beToCar;
        for(int i = 0; i < showOnCar.Length; i++)
        {
            showOnCar[i].SetActive(beToCar);
        }
        for(int i = 0; i < showOnGround.Length; i++)
        {
            showOnGround[i].SetActive(!beToCar);
        }
    }

    public void SetState(int state, bool needBackToIdle)
    {
        this.needBackToIdle = needBackToIdle;
        // The idle effect is on only for states 0 and 40 while the rabbit is shown outside gift
        // view. Any other call turns it off. Particles are scaled before activation to match the
        // model.
        if(!beShowInGift && PanelCarport.self.IsRabbitShow() && (state == 0 || state == 40))
        {
            if(idleEffect && !idleEffect.activeSelf)
            {
                if(idleParticle)
                {
                    idleParticle.SetParticleScale(transform.lossyScale.x);
                }
                idleEffect.SetActive(true);
            }
        }
        else
        {
            if (idleEffect && idleEffect.activeSelf)
            {
                idleEffect.SetActive(false);
            }
        }
        // The come sound is picked by Data.self.curPlayerI. It is muted in gift view and while the
        // VIP or gift panels are active.
        if (state == 39)
        {
            if(uiComeEffect && !uiComeEffect.activeSelf)
            {
                if (uiComeParticle)
                {
                    uiComeParticle.SetParticleScale(transform.lossyScale.x);
                }
                uiComeEffect.SetActive(true);
            }
            if(!beShowInGift && !PanelVip.bePanelActive() && !PanelGiftRoleAll.bePanelActive() && !PanelGiftCarAll.bePanelActive())
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[Data.self.curPlayerI]);
            }
        }
        if (state == 40)
        {
            if(specialIdleEffect != null)
            {
                // Each special effect is switched off and on to restart it. It is rescaled only
                // where a scaler with the same index exists.
                for(int i = 0; i < specialIdleEffect.Length; i++)
                {
                    if(i < specialIdleParticle.Length && specialIdleEffect[i] != null)
                    {
                        specialIdleParticle[i].SetParticleScale(transform.lossyScale.x);
                    }
                    specialIdleEffect[i].SetActive(false);
                    specialIdleEffect[i].SetActive(true);
                }
            }
            if(!beShowInGift)
            {
                SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_Tank[Data.self.curPlayerI]);
            }
        }
        // StateI is written last, after all effects are set.
        myAnimator.SetInteger("StateI", state);
    }

    public void OnDisable()
    {
        StopCoroutine("ShowRabbit");
    }

    public void SetGiftShow()
    {
        beGiftShow = true;
        myAnimator.Play("GiftCome", -1, 0);
        // -1 clears needBackToIdle and turns the idle effect off, and StateI becomes -1 while the
        // entry clip plays.
        SetState(-1, false);
    }

    public void SetLiBaoShow()
    {
        beGiftShow = true;
        myAnimator.Play("LiBao_Come", -1, 0);
        SetState(-1, false);
    }
}
