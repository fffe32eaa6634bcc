/*
 * Plays an Appear or Idle state on enable, then alternates between a Special state played for a
 * set number of loops and an Idle wait, timed through Data.self.GameDelayTime coroutines.
 * DelayToShowSpecial starts Special and raises the flag that lets Update count its loops; Update
 * returns to Idle and schedules the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoAnimatorIdleToSpecial : MonoBehaviour
{
    public Animator thisAni;

    /// <summary>
    /// 是否有初始动画
    /// </summary>
    public bool beHasAniAppear;

    /// <summary>
    /// 开始特殊动画时间
    /// </summary>
    [CNName("开始特殊动画", false)]
    public float startSpecialTime;

    /// <summary>
    /// 播放次数
    /// </summary>
    [CNName("特殊动画播放次数", false)]
    public float continueSpecialLoopTimes;

    /// <summary>
    /// 循环时间间隔
    /// </summary>
    [CNName("特殊动画播放间隔时间", false)]
    public float intervalIdleTime;

    bool beShowSpecialAni;

    private void OnEnable()
    {    
        if (beHasAniAppear)
        {
            thisAni.Play("Appear", -1, 0f);
        }
        else
        {
            thisAni.Play("Idle", -1, 0f);
        }
        
        StartCoroutine(DelayToShowSpecial(startSpecialTime));
    }

    IEnumerator DelayToShowSpecial(float delayTM)
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delayTM));

        thisAni.Play("Special", -1, 0f);

        beShowSpecialAni = true;      
    }

    void Update()
    {
        if (beShowSpecialAni)
        {
            AnimatorStateInfo info = thisAni.GetCurrentAnimatorStateInfo(0);

            // Checking the state name keeps a previous state, still reported right after Play,
            // from ending the round early.
            if (info.IsName("Special"))
            {
                // Normalized time counts clip passes, so a value of 2 ends Special after two full
                // loops.
                if (info.normalizedTime >= continueSpecialLoopTimes)
                {
                    beShowSpecialAni = false;
                    thisAni.Play("Idle", -1, 0f);
                    StartCoroutine(DelayToShowSpecial(intervalIdleTime));
                }
            }        
        }
     
    }
}
