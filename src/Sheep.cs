/*
 * Drives an Animator through the integer parameter StateI and returns certain states to Idle once
 * their clip has played through. OnEnable starts the Show state and hides every gun, and OnDisable
 * shows them again. Update samples layer 0, keeps the object's rotation at zero and runs
 * CheckState.
 */
using UnityEngine;

/// <summary>
/// 兔子的基础信息
/// </summary>
public class Sheep : MonoBehaviour
{
    public enum StateType
    {
        /// <summary>
        /// Values start at 30, so Idle is 31, Hurt 32 and Show 33; these numbers are what StateI
        /// receives.
        /// </summary>
        None = 30,      //无状态
        Idle,           //闲置状态
        Hurt,           //失血
        Show,           //出场
        Stun,           //眩晕
        Summon,         //吸取
        Win,            //胜利
        SpecialIdle,    //特殊待机
        JumpOff,        //跳下车子
        UI_Come,        //ui出场
        UI_IdleSpecial, //ui 特殊待机
        UI_Interact,    //ui 交互
        GiftCome,       //至尊卡出来
        GiftPose,       //至尊卡POSE
        LiBaoCome,      //礼包出来
        LiBaoIdle,      //礼包待机
    }

    public Transform[] guns;

    private StateType curStateType;                     //我的当前状态
    private Animator animator;                          //兔子动画控制器
    private AnimatorStateInfo stateInfo;                //控制状态信息

    // Use this for initialization
    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    private void OnEnable()
    {
        //进入就是出场状态
        SetAnimator(StateType.Show);
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].gameObject.SetActive(false);
        }
    }


    // Update is called once per frame
    void Update()
    {
        //持续检测状态
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);

        // Checks world angles but resets the local rotation, so under a rotated parent the reset
        // runs every frame.
        if (transform.eulerAngles != Vector3.zero)
        {
            transform.localRotation = Quaternion.Euler(Vector3.zero);
        }
        CheckState();
    }

    //设定兔子状态
    public void SetStateType(StateType state)
    {
        SetAnimator(state);
    }

    //设定动画状态
    void SetAnimator(StateType state)
    {
        animator.SetInteger("StateI", (int)state);
        curStateType = state;
    }

    //检测目前状态
    private void CheckState()
    {
        // Show, Hurt, Win and SpecialIdle end when the current layer-0 state has the matching clip
        // name and normalizedTime reaches 1. Other states stay until SetStateType changes them.
        switch (curStateType)
        {
            case StateType.Show:
                // The name check matters because, right after SetAnimator, the animator may still
                // report the previous state, whose normalizedTime can already be past 1.
                if (stateInfo.IsName("ShowOnCar") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;

            case StateType.Hurt:
                if (stateInfo.IsName("HurtOnCar") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;
            
            case StateType.Win:
                if (stateInfo.IsName("WinOnCar") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;

            case StateType.SpecialIdle:
                if (stateInfo.IsName("SpecialIdleOnCar") && stateInfo.normalizedTime >= 1)
                {
                    SetStateType(StateType.Idle);
                }
                break;
        }
    }

    public void OnDisable()
    {
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i].gameObject.SetActive(true);
        }
    }


}
