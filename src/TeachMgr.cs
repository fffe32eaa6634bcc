/*
 * Holds tutorial step settings and decides whether a step should run, using a per-step play count
 * kept in a static array and persisted to PlayerPrefs. A count of -2 marks a step as closed
 * whatever its maximum. GetTeachItemTimes must be called to load saved counts before the checks
 * rely on them, and every change saves the whole array.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TeachControl
{
    public TeachEnum teachEnum;//教学枚举
    public int teachChaperI;//章节开始teach
    public int teachMaxTime;// -1无限次数
    public TeachLimit teachLimit;//操作限制
    public string teachWord;//教学文字

    public bool beTeachBtn;//指示按钮
    /// <summary>
    /// Runtime-only references, not serialized with the component.
    /// </summary>
    [NonSerialized]
    public Transform teachBtn;
    [NonSerialized]
    public Transform teachBtnParent;

    [KV.VisibilityWithEnumAttribute("teachLimit", true, new int[] { 2})]
    public float limitTime;
    [KV.VisibilityWithEnumAttribute("teachLimit", true, new int[] { 2 })]
    public float clickDelayTime; // 持续点击的时间间隔

    public bool beTeachFinger;
    //手指特效
    [KV.VisibilityWithBoolAttribute("beTeachFinger", true)]
    public TeachFingerDic fingerDic;
    [KV.VisibilityWithBoolAttribute("beTeachFinger", true)]
    public Vector3 fingerPos;//手指 按钮 位置
    [KV.VisibilityWithBoolAttribute("beTeachFinger", true)]
    public bool beFingerLight;//按钮 特效

    //对话
    public TeachDialogEnum dialogEnum;//xiao,centre,spBig
    [KV.VisibilityWithEnumAttribute("dialogEnum", true, new int[] { 1,2 })]
    public Vector2 dialogPos;//对话框 位置

    public bool bePlayAudio;//是否播放音效
    [KV.VisibilityWithBoolAttribute("bePlayAudio", true)]
    public AudioClip audioClip_teach;//对应音效

    public bool beStopTime;

}

public class TeachMgr : MonoBehaviour {

    public static TeachMgr self;
    public TeachControl[] teachControl;


    /// <summary>
    /// One slot per TeachEnum value, indexed by its integer value, so the enum must stay below 25.
    /// </summary>
    private static int[] saveTeachItemTimes = new int[25];
    void Awake()
    {
        self = this;
    }

    public int getTeachTimes(TeachEnum teachEnum)
    {
        return saveTeachItemTimes[(int)teachEnum];
    }
    /// <summary>
    /// Passing -2 overwrites the count to close the step. Any other value is added, so 1 counts one
    /// more play.
    /// </summary>
    public void setTeachTimes(TeachEnum teachEnum, int timenum)
    {
        if (timenum == -2)
        {
            saveTeachItemTimes[(int)teachEnum] = -2;
        }
        else { saveTeachItemTimes[(int)teachEnum] += timenum; }
        SaveTeachItemTimes();
    }

    /// <summary>
    /// Returns the first config for this step whose chapter matches exactly, is -1, or (for
    /// Teach_YSQ) is at or below chapterI, and which still has plays left and is not closed.
    /// Example: teachMaxTime 2 with count 1 is returned; with count 2 it is not.
    /// </summary>
    public TeachControl CheckTeach(TeachEnum teachenum,int chapterI)
    {
        for (int i = 0; i < self.teachControl.Length; i++)
        {
            if (teachenum == teachControl[i].teachEnum)
            {
                if (chapterI == teachControl[i].teachChaperI || teachControl[i].teachChaperI == -1|| (teachenum == TeachEnum.Teach_YSQ&&chapterI>=teachControl[i].teachChaperI))
                {
                    if (teachControl[i].teachMaxTime == -1 || teachControl[i].teachMaxTime > self.getTeachTimes(teachenum))
                    {
                        if (self.getTeachTimes(teachenum) != -2)
                        {
                            return teachControl[i];
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Unlimited steps are over only when closed with -2. Limited ones are over once the count
    /// reaches teachMaxTime. A config where neither holds lets the loop go on, and no match returns
    /// false.
    /// </summary>
    public bool CheckTeachOver(TeachEnum teachenum)
    {
        for (int i = 0; i < self.teachControl.Length; i++)
        {
            if (teachenum == teachControl[i].teachEnum)
            {
                if (teachControl[i].teachMaxTime == -1&&self.getTeachTimes(teachenum) != -2)
                {
                    return false;
                }
                else if(teachControl[i].teachMaxTime <= self.getTeachTimes(teachenum) || self.getTeachTimes(teachenum) == -2)
                {
                    return true;
                }
             }

        }
        return false;
    }

    #region 缓存操作
    /// <summary>
    /// Keys run from teachTimes1 to teachTimes25, one above the slot index.
    /// </summary>
    public static void GetTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i++)
        {
            saveTeachItemTimes[i] = PlayerPrefs.GetInt("teachTimes" + (i + 1), 0);
        }
    }
    public static void SaveTeachItemTimes()
    {
        for (int i = 0; i < saveTeachItemTimes.Length; i++)
        {
            PlayerPrefs.SetInt("teachTimes" + (i + 1), saveTeachItemTimes[i]);
        }
    }
    #endregion
}
