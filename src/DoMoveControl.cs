/*
 * Tweens the object's local position by addLocalMoveV3 over time seconds with a chosen ease,
 * optionally looping with _looptype and ignoring time scale. Awake records the start point, and
 * every enable resets to it so repeated enables don't drift. Disabling kills the transform's
 * tweens.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour
{
    /// <summary>
    /// 速度
    /// </summary>
    public float time = 1;

    public LoopType _looptype = LoopType.Yoyo;

    public Ease ease = Ease.InOutQuad;

    Transform ThisTF;

    Vector3 InitLocalPositionV3;

    public Vector3 addLocalMoveV3;
    /// <summary>
    /// 是否循环
    /// </summary>
    public bool isLoop;
    /// <summary>
    /// 是否不缩放时间
    /// </summary>
    public bool isUnscaled;

    void Awake()
    {
        ThisTF = transform;

        InitLocalPositionV3 =  ThisTF.localPosition;
    }

    void OnEnable()
    {
        ThisTF.localPosition = InitLocalPositionV3;

        Tweener tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(ease);

        if (isLoop)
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
        ThisTF.DOKill();
    }

}
