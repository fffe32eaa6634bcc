/*
 * Plays an Animator after an optional start delay, then, for the two interval types, repeats a
 * cycle: play for a set number of loops, then pause for a set time. OnEnable resets the cycle
 * flags and either shows the animation at once or starts StartTimesDelay. While that delay runs,
 * UpdateAnimator freezes the animator once and returns early. After it, UpdateAnimator watches
 * layer 0's normalized time and ends each play phase by hiding the object or disabling the
 * Animator. It then starts IntervalTimeDelay once, which restores playback and resets the flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoAnimator : MonoBehaviour
{
    public Animator thisAni;

    /// <summary>
    /// 动画循环一次类型
    /// </summary>
    public AnimatorShowType aniShowType;

    /// <summary>
    /// 动画播放时间
    /// </summary>
    public float startTime;

    /// <summary>
    /// 动画播放次数
    /// </summary>
    public float continueTimes;

    /// <summary>
    /// 间隔时间
    /// </summary>
    public float intervalTime;

    /// <summary>
    /// 是否一直显示
    /// </summary>
    public bool beAlwaysShow;

    /// <summary>
    /// 当前动画状态
    /// </summary>
    AnimatorStateInfo curAnimatorStateInfo;

    /// <summary>
    /// 开始播放
    /// </summary>
    bool bestartani;

    /// <summary>
    /// One-shot flag so the frozen state during the start delay is applied on the first Update
    /// only, not every frame.
    /// </summary>
    bool ani;

    /// <summary>
    /// 间隔播放
    /// </summary>
    bool beIntervalTime;


    /// <summary>
    /// 开始间隔播放
    /// </summary>
    bool startintervaltime;

    /// <summary>
    /// 开始的时间
    /// </summary>
    int normalizedTime;

    private void OnEnable()
    {     
        beIntervalTime = true;

        startintervaltime = false;

        normalizedTime = 0;

        if (startTime == 0)
        {
            bestartani = false;
            initTimes();
        }
        else
        {
            bestartani = true;

            thisAni.gameObject.SetActive(beAlwaysShow);

            thisAni.enabled = true;

            ani = true;

            StartCoroutine(StartTimesDelay());
        }     
    }

    void initTimes()
    {
        if(AnimatorShowType.NORMAL == aniShowType)
        {
            thisAni.enabled = true;

            thisAni.gameObject.SetActive(true);
        }   
        else if (AnimatorShowType.INTERVAL_APPEAR == aniShowType)
        {
            thisAni.enabled = true;

            thisAni.gameObject.SetActive(true);
        }
        else if (AnimatorShowType.INTERVAL_PLAY == aniShowType)
        {
            thisAni.enabled = true;

            thisAni.gameObject.SetActive(true);
        }
    }

    void Update()
    {
        UpdateAnimator();
    }


    void UpdateAnimator()
    {
        if (bestartani)
        {
            if (ani)
            {
                ani = false;
                thisAni.gameObject.SetActive(beAlwaysShow);
                thisAni.enabled = false;
            }
          
            return;
        }


        // NORMAL has no stop or pause; only the two interval types cycle.
        if (aniShowType == AnimatorShowType.INTERVAL_PLAY || aniShowType == AnimatorShowType.INTERVAL_APPEAR)
        {
            if (!beIntervalTime)
            {
                // startintervaltime keeps later frames from starting a second delay coroutine
                // while the first is still waiting.
                if (!startintervaltime)
                {
                    startintervaltime = true;
                    StartCoroutine(IntervalTimeDelay());
                }
            }
            else
            {
                curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);


                // Example: with continueTimes 2 and a baseline of 0, the phase ends once
                // normalized time reaches 2.0, after two full passes of a looping clip.
                if (curAnimatorStateInfo.normalizedTime >= normalizedTime+continueTimes)
                {
                    beIntervalTime = false;



                    if (aniShowType == AnimatorShowType.INTERVAL_APPEAR)
                    {
                        thisAni.gameObject.SetActive(false);
                    }
                    else if (aniShowType == AnimatorShowType.INTERVAL_PLAY)
                    {
                        thisAni.enabled = false;
                    }

                }
            }
        }      
    }

    IEnumerator StartTimesDelay()
    {
        // Waits the start delay through Data.self.GameDelayTime, then clears the frozen state and
        // shows the animation.
        yield return StartCoroutine(Data.self.GameDelayTime(startTime));


        bestartani = false;

        initTimes();
    }

    IEnumerator IntervalTimeDelay()
    {             
        if (Data.self)
        {
              yield return StartCoroutine(Data.self.GameDelayTime(intervalTime));          
              // The flags are reset only after the wait, so Update can begin the next play phase
              // and, when it ends, the next delay.
              beIntervalTime = true;

              startintervaltime = false;

              if (aniShowType == AnimatorShowType.INTERVAL_APPEAR)
              {
                  thisAni.gameObject.SetActive(true);
              }
              else if (aniShowType == AnimatorShowType.INTERVAL_PLAY)
              {
                  thisAni.enabled = true;
                  curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
                  // Truncating keeps the whole loops already played; a normalized time of 2.3
                  // gives a baseline of 2, so with continueTimes 2 the next phase stops at 4.0.
                  normalizedTime = (int)curAnimatorStateInfo.normalizedTime;
              }
         }           
    }

}
