/*
 * Blinks ControlObj on and off by chaining two coroutines. DelayHide waits showTm and then hides
 * the object. DelayShow waits the current gap and then shows it, and each coroutine starts the
 * other. After every ShowNum shows, the next gap is ShowDelayTm once; otherwise the gap is hideTm.
 * With beIgnoreTime set, waits go through Data.self.GameDelayTime instead of WaitForSeconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//初始活动的对象添加跳动 
public class DealyHideOrShow : MonoBehaviour
{
    [CNName("控制对象")]
    public GameObject ControlObj;//控制对象（此脚本会挂一个子对象上 而控制对象可以挂在父的身上）
    [CNName("显示时间")]
    public float showTm;       //明确ShowTm 关联显示时间
    [CNName("每次隐藏时间")]
    public float hideTm;       //明确HideTm 每次隐藏的时间
    [CNName("每轮显示次数")]
    public int ShowNum;      //明确ShowNum 每轮显示的次数
    [CNName("每轮隐藏间隔时间")]
    public float ShowDelayTm;  //明确ShowDelayTm 每轮显示完成后隐藏的间隔时间

    public bool beIgnoreTime = false;//忽略时间倒退

    int curT = 0;
    float curTm = 0;

    void OnEnable()
    {
        curT = 0;
        curTm = hideTm;

        if (ControlObj != null && ControlObj.activeSelf)
        {
            StartCoroutine(DelayHide());
        }
        else//避免状态对象为失活状态时死循环
        {
            StartCoroutine(DelayShow());
        }
    }

    IEnumerator DelayHide()
    {
        if (beIgnoreTime)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(showTm));
        }
        else
        {
            yield return new WaitForSeconds(showTm);
        }

        if (ControlObj != null)
        {
            ControlObj.SetActive(false);
        }


        StartCoroutine(DelayShow());
    }

    IEnumerator DelayShow() 
    {
        if (beIgnoreTime)
        {
            yield return StartCoroutine(Data.self.GameDelayTime(curTm));
        }
        else
        {
            yield return new WaitForSeconds(curTm);
        }
        
        curT += 1;

        // curTm set here is the gap after the show that follows. Example with ShowNum 3: the gaps
        // run hideTm, hideTm, hideTm, then ShowDelayTm, as curT counts 1, 2, 3 and resets to 0.
        if (curT >= ShowNum)
        {
            curTm = ShowDelayTm;
            curT = 0;
        }
        else
        {
            curTm = hideTm;
        }

        if (ControlObj != null)
        {
            ControlObj.SetActive(true);
        }

        StartCoroutine(DelayHide());
    }

}
