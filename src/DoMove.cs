/*
 * Tweens the object's local position from its start point by addLocalMoveV3 over time seconds with
 * DOTween, optionally looping and ignoring time scale. Awake stores the start point, and each
 * enable resets to it before building the tween; disabling kills the transform's tweens. When
 * loopdelaytime and stilltime are both nonzero, ShowDelayTime lets the tween run for stilltime,
 * pauses it for loopdelaytime, resumes it, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DoMove : MonoBehaviour
{
    /// <summary>
    /// 速度
    /// </summary>
    public float time = 1;

    public LoopType _looptype = LoopType.Yoyo;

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

    /// <summary>
    /// 每次播放间延时，暂停
    /// </summary>
    public float loopdelaytime;

    /// <summary>
    /// 位置均延时
    /// </summary>
    public float stilltime;

    Tweener tweener;

    void Awake()
    {
        ThisTF = transform;

        InitLocalPositionV3 =  ThisTF.localPosition;
    }

    void OnEnable()
    {
        ThisTF.localPosition = InitLocalPositionV3;

        tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(Ease.InOutQuad);

        if (isLoop)
        {
             tweener.SetLoops(-1, _looptype);
        }

        if (isUnscaled)
        {
            tweener.SetUpdate(true);
        }

        if(loopdelaytime!=0&& stilltime!=0)
        {          
            StartCoroutine(ShowDelayTime());
        }
    }

    void OnDisable()
    {
        ThisTF.DOKill();
    }

    IEnumerator ShowDelayTime()
    {
        // A negative stilltime passes the nonzero check in OnEnable but ends here, so no pausing
        // happens.
        if (stilltime > 0)
        {
          yield return  StartCoroutine(Data.self.GameDelayTime(stilltime));
          tweener.Pause();
          yield return StartCoroutine(Data.self.GameDelayTime(loopdelaytime));
          tweener.Play();
          // Each round starts a fresh coroutine, so the run-pause cycle has no end condition of
          // its own.
          StartCoroutine(ShowDelayTime());
        }
     
    }
}
