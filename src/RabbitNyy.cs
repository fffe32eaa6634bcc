/*
 * A RabbitBase subclass that only adds two 0–1 attack animation time points and a SpecialAttack
 * override that does nothing.
 */
using UnityEngine;

/// <summary>
/// 尼尼
/// </summary>
public class RabbitNyy : RabbitBase
{
    [Range(0.0f, 1.0f)]
    public float startNormalAnim;                       //开始攻击动作的时间点
    [Range(0.0f, 1.0f)]
    public float endNormalAnim;                         //结束攻击动作的时间点


    public override void SpecialAttack() { }
}
