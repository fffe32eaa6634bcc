using UnityEngine;
using System;

/// <summary>
/// 一句对话详情
/// </summary>
[Serializable]
public class DialogDetails
{
    /// <summary>
    /// 对话角色类型
    /// </summary>
    public DialogRole roleType;
    /// <summary>
    /// 对话文本
    /// </summary>
    public string dialogTx;
    /// <summary>
    /// 角色表情
    /// </summary>
    public int dialogRoleFace;
    /// <summary>
    /// 音效
    /// </summary>
    public AudioClip dialogAudioClip;
    /// <summary>
    /// 偏移位置
    /// </summary>
    public Vector3 offestPosV3;
    /// <summary>
    /// 显示时间
    /// </summary>
    public float delaytime = 5;
}
