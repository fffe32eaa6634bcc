/*
 * Spins the object by RotateV3 on top of its starting local angles over time seconds with a chosen
 * ease, optionally looping and ignoring time scale. Disabling kills the tween without completing
 * it and restores the angles stored in Awake, so the next enable begins from the start pose.
 */
using DG.Tweening;
using UnityEngine;

public class TornadoRotate : MonoBehaviour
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

    public Ease ease;

    void Awake()
    {
        ThisTF = transform;

        InitV3 = ThisTF.localEulerAngles;


      
    }

    void OnEnable()
    {

        // The target is InitV3 plus RotateV3, relative to the start pose rather than an absolute
        // angle.
        Tweener  tweener =  ThisTF.DOLocalRotate(InitV3 + RotateV3, time, RotateMode.FastBeyond360).SetEase(ease);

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
