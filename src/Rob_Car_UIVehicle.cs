/*
 * Animates a UI car that transforms into a robot and back. SetState sets the Animator's IsRobot,
 * StateI and transformStep parameters and raises one-shot flags. Each frame, SubUpdate polls the
 * base layer; while it is in one of the four transform or gift-arrival states, it fires each flag
 * once the normalized time passes its threshold. Firing a flag swaps car and robot objects, tweens
 * scales with DOTween, moves the driver's parent through PanelCarport or shows effects.
 * SubOnEnable resets to the car pose, SetRobotShow jumps straight to the robot pose, and
 * SetDriverParamsFalse cancels pending driver switches.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class Rob_Car_UIVehicle : UiVehicle
{
    /// <summary>
    /// Anchor for the driver in robot form, passed to SetDriverParentInfo and
    /// PanelCarport.SetDriverParent; the base class's driverPosTF plays this role in car form.
    /// </summary>
    public Transform robDriverPosTF;
    /// <summary>
    /// Set to carInitScale in car form and robotInitScale in robot form; during a transform the
    /// change is tweened.
    /// </summary>
    public Transform scaleChangeTarget;
    public float carInitScale = 1.3f;
    public float robotInitScale = 1f;
    /// <summary>
    /// Thresholds in Animator normalized time, from 0 to 1, of the current transform clip. For
    /// example, a hideCarTime of 0.4 hides the car objects once 40% of the clip has played.
    /// </summary>
    [Range(0, 1)]
    public float hideCarTime;
    [Range(0, 1)]
    public float hideRobotTime;
    [Range(0, 1)]
    public float showCarTime;
    [Range(0, 1)]
    public float showRobotTime;
    /// <summary>
    /// One-shot flags raised by SetState and cleared in SubUpdate when their threshold passes.
    /// </summary>
    bool showCar;
    bool hideCar;
    bool showRobot;
    bool hideRobot;


    /// <summary>
    /// Driver placement entries matched against the carport's current driver name. Entry 0 is the
    /// fallback, so the list must not be empty when the object is enabled.
    /// </summary>
    public List<DriverParentInfo> robotDriverParentInfoLst = new List<DriverParentInfo>();
    /// <summary>
    /// Stays true until SubOnEnable finds a matching entry.
    /// </summary>
    bool isDefault2 = true;

    public Transform carDriverParent;
    public Transform robDriverParent;
    [Range(0, 1)]
    public float hideCarDriverParentTime;
    [Range(0, 1)]
    public float showRobDriverParentTime;
    [Range(0, 1)]
    public float hideRobDriverParentTime;
    [Range(0, 1)]
    public float showCarDriverParentTime;

    /// <summary>
    /// Durations in seconds of the DOScale tweens started when each driver parent threshold fires.
    /// </summary>
    public float hideCarDriverParentLastTime;
    public float showRobDriverParentLastTime;
    public float hideRobDriverParentLastTime;
    public float showCarDriverParentLastTime;

    bool hideCarDriverParent;
    bool showRobDriverParent;
    bool hideRobDriverParent;
    bool showCarDriverParent;

    public GameObject[] carObjs;
    public GameObject[] robotObjs;
    public GameObject[] lunTaiEffect;
    public GameObject[] jiGuangEffects;
    [Range(0, 1)]
    public float showJiGuangEffectTime;

    bool showJiGuangEffect;
    public GameObject bianXingEffect;
    [Range(0, 1)]
    public float showBianXingEffectTime;
    bool showBianXingEffect;

    public GameObject[] robotHandEffect;
    /// <summary>
    /// Each entry is given its parent's world x scale whenever the robot hand effects are switched
    /// on.
    /// </summary>
    public MyParticleScaler[] robotHandScaler;

    public AudioClip carToRobAC;
    public AudioClip robToCarAC;
    public AudioClip gunAC;
    /// <summary>
    /// Duration of the scale tween from car size to robot size; the reverse tween is fixed at 0.3
    /// s.
    /// </summary>
    public float changeScaleToRobotTime = 1f;

    public GameObject[] wingEffects;

    /// <summary>
    /// Sets every object in the array active or inactive; neither the array nor its entries may be
    /// null.
    /// </summary>
    void ObjsShowOrHide(GameObject[] objs, bool isShow)
    {
        for (int i = 0, max = objs.Length; i < max; i++)
        {
            objs[i].SetActive(isShow);
        }
    }

    public override void SubOnEnable()
    {
        isDefault2 = true;
        for (int i = 0, max = robotDriverParentInfoLst.Count; i < max; i++)
        {
            // Outside the gift showcase, the first entry whose driver matches the carport's
            // current driver name is used.
            if (!beShowInGift && PanelCarport.self.GetCurDriverName() == robotDriverParentInfoLst[i].driver)
            {
                isDefault2 = false;
                SetDriverParentInfo(robDriverPosTF, robotDriverParentInfoLst[i]);
                break;
            }
        }
        if (isDefault2)
        {
            SetDriverParentInfo(robDriverPosTF, robotDriverParentInfoLst[0]);
        }
        showCar = false;
        hideCar = false;
        showRobot = false;
        hideRobot = false;

        // Driver parents return to full scale and all pending flags are cleared, so a transform
        // cut off by disabling does not resume on the next enable.
        carDriverParent.localScale = Vector3.one;
        robDriverParent.localScale = Vector3.one;
        hideCarDriverParent = false;
        showRobDriverParent = false;
        hideRobDriverParent = false;
        showCarDriverParent = false;

        showBianXingEffect = false;
        showJiGuangEffect = false;

        // IsRobot false, car objects and tire effects shown, and robot objects and effects hidden
        // together give the car pose at carInitScale.
        if (myAnimator)
        {
            myAnimator.SetBool("IsRobot", false);
        }
        ObjsShowOrHide(carObjs, true);
        scaleChangeTarget.localScale = carInitScale * Vector3.one;
        ObjsShowOrHide(lunTaiEffect, true);
        ObjsShowOrHide(robotObjs, false);
        ObjsShowOrHide(jiGuangEffects, false);
        ObjsShowOrHide(robotHandEffect, false);
        ObjsShowOrHide(wingEffects, false);

        bianXingEffect.SetActive(false);

        robDriverPosTF.gameObject.SetActive(true);
        driverPosTF.gameObject.SetActive(true);
    }

    public override void SubUpdate()
    {
        // When a transform or arrival clip ends, the final car or robot visibility is applied from
        // IsRobot and the carport's special-animation flag is cleared. Then transformStep moves to
        // 1 for the gift arrival states, or StateI is reset to 0 for the transform states.
        if (needBackToIdle)
        {
            AnimatorStateInfo state = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("car_Transform") || state.IsName("rob_Transform") || state.IsName("GiftCome") ||
                state.IsName("LiBao_Come"))
            {
                // normalizedTime counts completed loops, so 1 means the first full play has ended.
                if (state.normalizedTime >= 1f)
                {
                    needBackToIdle = false;
                    if (myAnimator.GetBool("IsRobot"))
                    {
                        ObjsShowOrHide(carObjs, false);
                        ObjsShowOrHide(robotObjs, true);
                    }
                    else
                    {
                        ObjsShowOrHide(carObjs, true);
                        ObjsShowOrHide(robotObjs, false);
                        ObjsShowOrHide(lunTaiEffect, true);
                    }
                    if (!beShowInGift && PanelCarport.self && PanelCarport.self.isShowingSpeciualAnim)
                    {
                        PanelCarport.self.isShowingSpeciualAnim = false;
                    }
                    if (state.IsName("GiftCome") || state.IsName("LiBao_Come"))
                    {
                        myAnimator.SetInteger("transformStep", 1);
                    }
                    else
                    {
                        myAnimator.SetInteger("StateI", 0);
                    }
                }
            }
        }
        // Each threshold check is independent, so several can fire in the same frame. Outside the
        // four named states nothing fires and the flags stay pending.
        if (showRobot || showCar || hideCar || hideRobot)
        {
            AnimatorStateInfo state = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("car_Transform") || state.IsName("rob_Transform") || state.IsName("GiftCome") ||
                state.IsName("LiBao_Come"))
            {
                if (showRobot && state.normalizedTime >= showRobotTime)
                {
                    showRobot = false;
                    ObjsShowOrHide(robotObjs, true);
                    // Robot objects appear and the model tweens toward robot size; the car objects
                    // are hidden by their own threshold, so both can be visible in between.
                    scaleChangeTarget.DOScale(robotInitScale, changeScaleToRobotTime);
                }
                if (hideCar && state.normalizedTime >= hideCarTime)
                {
                    hideCar = false;
                    ObjsShowOrHide(carObjs, false);
                }
                if (showCar && state.normalizedTime >= showCarTime)
                {
                    showCar = false;
                    ObjsShowOrHide(carObjs, true);
                    scaleChangeTarget.DOScale(carInitScale, 0.3f);
                }
                if (hideRobot && state.normalizedTime >= hideRobotTime)
                {
                    hideRobot = false;
                    ObjsShowOrHide(robotObjs, false);
                }
            }
        }
        if (showBianXingEffect || showJiGuangEffect)
        {
            AnimatorStateInfo state = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("car_Transform") || state.IsName("rob_Transform") || state.IsName("GiftCome") ||
                state.IsName("LiBao_Come"))
            {
                if (showJiGuangEffect && state.normalizedTime >= showJiGuangEffectTime)
                {
                    showJiGuangEffect = false;
                    ObjsShowOrHide(jiGuangEffects, true);
                    ObjsShowOrHide(wingEffects, true);
                    if (gunAC)
                    {
                        // The gun sound is muted when a VIP or gift panel is open and this model's
                        // parent is named CarPos; the laser and wing effects are still shown.
                        if ((PanelVip.bePanelActive()||PanelGiftRoleAll.bePanelActive()||PanelGiftCarAll.bePanelActive()) && transform.parent.name == "CarPos")
                        {

                        }
                        else
                        {
                            SoundEffectMgr.self.SetPlayEffectAC(gunAC);
                        }
                    }
                }
                if (showBianXingEffect && state.normalizedTime >= showBianXingEffectTime)
                {
                    showBianXingEffect = false;
                    bianXingEffect.SetActive(true);
                }
            }
        }
        // A driver switch has two parts. The old parent shrinks to 0. The new parent becomes the
        // carport's driver parent, grows to 1 and sets animation 31 on the current driver.
        if (hideCarDriverParent || showRobDriverParent || hideRobDriverParent || showCarDriverParent)
        {
            AnimatorStateInfo state = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName("car_Transform") || state.IsName("rob_Transform") || state.IsName("GiftCome") ||
                state.IsName("LiBao_Come"))
            {
                if (hideCarDriverParent && state.normalizedTime >= hideCarDriverParentTime)
                {
                    hideCarDriverParent = false;
                    carDriverParent.DOScale(0, hideCarDriverParentLastTime);
                }
                if (showRobDriverParent && state.normalizedTime >= showRobDriverParentTime)
                {
                    showRobDriverParent = false;
                    // In the gift showcase the carport is not touched and only the scale tween
                    // runs.
                    if (!beShowInGift)
                    {
                        PanelCarport.self.SetDriverParent(robDriverPosTF);
                    }
                    robDriverParent.DOScale(1, showRobDriverParentLastTime);
                    if (!beShowInGift)
                    {
                        PanelCarport.self.SetCurDriverAnim(31,false);
                    }
                }
                if (hideRobDriverParent && state.normalizedTime >= hideRobDriverParentTime)
                {
                    hideRobDriverParent = false;
                    robDriverParent.DOScale(0, hideRobDriverParentLastTime);
                }
                if (showCarDriverParent && state.normalizedTime >= showCarDriverParentTime)
                {
                    showCarDriverParent = false;
                    if (!beShowInGift)
                    {
                        PanelCarport.self.SetDriverParent(driverPosTF);
                    }
                    carDriverParent.DOScale(1, showCarDriverParentLastTime);
                    if (!beShowInGift)
                    {
                        PanelCarport.self.SetCurDriverAnim(31, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cancels pending driver parent switches without touching the transform visuals or effects.
    /// </summary>
    public void SetDriverParamsFalse()
    {

        hideCarDriverParent = false;
        showRobDriverParent = false;
        hideRobDriverParent = false;
        showCarDriverParent = false;
    }

    /// <summary>
    /// needBackToIdle is stored first so that SubUpdate can finish the clip. After the switch,
    /// StateI is set to the requested state for every value, including values with no case.
    /// </summary>
    public override void SetState(int state, bool needBackToIdle)
    {
        this.needBackToIdle = needBackToIdle;
        switch (state)
        {
            // State 39 only plays a voice clip chosen by the current car and player indices, and
            // skips it while a VIP or gift panel is open.
            case 39:
                if (!PanelVip.bePanelActive() && !PanelGiftRoleAll.bePanelActive() && !PanelGiftCarAll.bePanelActive())
                {
                    SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UI_CarI_PlayerI[Data.self.curCarI].playerI_Audio[Data.self.curPlayerI]);
                }
                break;
            // States 16, 44 and 42 start the car-to-robot transform with the same flags. 44 also
            // resets transformStep, and 42 resets it and plays GiftCome from its start.
            case 16:
                myAnimator.SetBool("IsRobot", true);
                showRobot = true;
                hideCar = true;
                hideCarDriverParent = true;
                showRobDriverParent = true;
                showJiGuangEffect = true;
                showBianXingEffect = true;

                ObjsShowOrHide(lunTaiEffect, false);
                ObjsShowOrHide(robotHandEffect, true);
                for (int i = 0; i < robotHandScaler.Length; i++)
                {
                    robotHandScaler[i].SetParticleScale(robotHandScaler[i].transform.parent.transform.lossyScale.x);
                }

                // The robot driver parent starts at zero scale so that its threshold tween grows
                // it from nothing.
                robDriverParent.localScale = Vector3.zero;
                if (carToRobAC)
                {
                    if ((PanelVip.bePanelActive() || PanelGiftRoleAll.bePanelActive() || PanelGiftCarAll.bePanelActive()) && transform.parent.name == "CarPos")
                    {
                    }
                    else
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(carToRobAC);
                    }
                }
                break;

            case 44:
                myAnimator.SetInteger("transformStep", 0);
                myAnimator.SetBool("IsRobot", true);
                showRobot = true;
                hideCar = true;
                hideCarDriverParent = true;
                showRobDriverParent = true;
                showJiGuangEffect = true;
                showBianXingEffect = true;

                ObjsShowOrHide(lunTaiEffect, false);
                ObjsShowOrHide(robotHandEffect, true);
                for (int i = 0; i < robotHandScaler.Length; i++)
                {
                    robotHandScaler[i].SetParticleScale(robotHandScaler[i].transform.parent.transform.lossyScale.x);
                }

                robDriverParent.localScale = Vector3.zero;
                if (carToRobAC)
                {
                    if ((PanelVip.bePanelActive() || PanelGiftRoleAll.bePanelActive() || PanelGiftCarAll.bePanelActive()) && transform.parent.name == "CarPos")
                    {
                    }
                    else
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(carToRobAC);
                    }
                }
                break;
            case 42:
                myAnimator.SetInteger("transformStep", 0);
                myAnimator.Play("GiftCome", -1, 0);
                myAnimator.SetBool("IsRobot", true);
                showRobot = true;
                hideCar = true;
                hideCarDriverParent = true;
                showRobDriverParent = true;
                showJiGuangEffect = true;
                showBianXingEffect = true;

                ObjsShowOrHide(lunTaiEffect, false);
                ObjsShowOrHide(robotHandEffect, true);
                for (int i = 0; i < robotHandScaler.Length; i++)
                {
                    robotHandScaler[i].SetParticleScale(robotHandScaler[i].transform.parent.transform.lossyScale.x);
                }

                robDriverParent.localScale = Vector3.zero;
                if (carToRobAC)
                {
                    if ((PanelVip.bePanelActive() || PanelGiftRoleAll.bePanelActive() || PanelGiftCarAll.bePanelActive()) && transform.parent.name == "CarPos")
                    {
                    }
                    else
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(carToRobAC);
                    }
                }
                break;
            // State 18 reverses the transform. The laser and bianXing effects are not raised, and
            // the hand and wing effects turn off at once.
            case 18:
                myAnimator.SetBool("IsRobot", false);
                showCar = true;
                hideRobot = true;
                hideRobDriverParent = true;
                showCarDriverParent = true;

                ObjsShowOrHide(robotHandEffect, false);
                ObjsShowOrHide(wingEffects, false);
                if (robToCarAC)
                {
                    if ((PanelVip.bePanelActive() || PanelGiftRoleAll.bePanelActive() || PanelGiftCarAll.bePanelActive()) && transform.parent.name == "CarPos")
                    {
                    }
                    else
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(robToCarAC);
                    }
                }
                break;
        }
        myAnimator.SetInteger("StateI", state);
    }

    /// <summary>
    /// Applies the robot pose at once, with no clip and no thresholds, and sets IsRobot so the
    /// Animator agrees.
    /// </summary>
    public void SetRobotShow()
    {
        myAnimator.SetBool("IsRobot", true);

        ObjsShowOrHide(lunTaiEffect, false);
        ObjsShowOrHide(robotHandEffect, true);
        robDriverParent.localScale = Vector3.one;
        ObjsShowOrHide(carObjs, false);
        ObjsShowOrHide(robotObjs, true);
        for (int i = 0; i < robotHandScaler.Length; i++)
        {
            robotHandScaler[i].SetParticleScale(robotHandScaler[i].transform.parent.transform.lossyScale.x);
        }

        robDriverPosTF.gameObject.SetActive(true);
        driverPosTF.gameObject.SetActive(true);


        ObjsShowOrHide(wingEffects, true);
        scaleChangeTarget.localScale = robotInitScale * Vector3.one;
    }

    /// <summary>
    /// roleI indexes robotDriverParentInfoLst directly and must be below its count.
    /// </summary>
    public void SetRobotShowRole(int roleI)
    {
        SetDriverParentInfo(robDriverPosTF, robotDriverParentInfoLst[roleI]);
    }
};
