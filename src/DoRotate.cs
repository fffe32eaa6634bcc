/*
 * Rotates the object with DOTween to the local Euler angles in RotateV3 over time seconds,
 * optionally looping and ignoring time scale. FastBeyond360 lets targets beyond 360 degrees spin
 * fully. The angles captured in Awake are restored on every enable and disable, so each enable
 * starts from the same pose.
 */
using DG.Tweening;
using UnityEngine;

public class DoRotate : MonoBehaviour
{
    /// <summary>
    /// 速度
    /// </summary>
    public float time = 1;

    Transform ThisTF;

    Vector3 InitV3;

    /// <summary>
    /// 旋转角度
    /// </summary>
    public Vector3 RotateV3;

    /// <summary>
    /// 是否循环
    /// </summary>
    public bool IsLoop;

    public LoopType _looptype;

    /// <summary>
    /// 是否不缩放时间
    /// </summary>
    public bool isUnscaled;

    void Awake()
    {
        ThisTF = transform;

        InitV3 = ThisTF.localEulerAngles;
    }

    void OnEnable()
    {
        ThisTF.localEulerAngles = InitV3;

        Tweener tweener =  ThisTF.DOLocalRotate(RotateV3, time, RotateMode.FastBeyond360);

        if (IsLoop)
        {       
            tweener.SetLoops(-1, _looptype);
        }

        if (isUnscaled)
        {
            tweener.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        ThisTF.DOKill(false);

        ThisTF.localEulerAngles = InitV3;
    }
}
