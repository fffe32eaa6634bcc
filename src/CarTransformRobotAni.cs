/*
 * Plays a staged transformation sequence while the parent Biont's animator is in the Transform
 * state. UpdateLogic is called from outside each frame and handles at most one stage per call,
 * comparing the stage's aniTime with the Biont's cached normalized time. A stage either rescales
 * existing objects, optionally tweening and then hiding them, or spawns copies from the object
 * pool under a parent. After the last stage the component deactivates itself, and OnEnable
 * restarts the sequence from stage zero.
 */
using UnityEngine;
using System.Collections.Generic;

using DG.Tweening;

public class CarTransformRobotAni : MonoBehaviour {

    [System.Serializable]
    public class TransformAni
    {
        /// <summary>
        /// Objects the stage acts on: rescaled in place, or used as templates to spawn when
        /// beCreatObj is set.
        /// </summary>
        public Transform[] objTF;//对象

        public float aniTime;//动画播放的时间
        public bool beScaleAni;//是否进行尺寸矫正
        [KV.VisibilityWithBool("beScaleAni", true)]
        public Vector3 initScale;
        [KV.VisibilityWithBool("beScaleAni", true)]
        public Vector3 endScale;
        [KV.VisibilityWithBool("beScaleAni", true)]
        public float aniScaleTM;
        [KV.VisibilityWithBool("beScaleAni", true)]
        public bool beScaleEndDispose;
        public bool beCreatObj;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public Transform initPosTF;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public Transform createParentTF;
        [KV.VisibilityWithBool("beCreatObj", true)]
        public bool isChangeRotate;
    }

    public List<TransformAni> objAniList;

    Biont biont;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    int aniIndex = 0;
    void OnEnable()
    {
        aniIndex = 0;
    }

    public void UpdateLogic()
    {
        if (aniIndex >= objAniList.Count)
            return;

        if (!biont.curAnimatorStateInfo.IsName("Transform"))
            return;

        TransformAni tempTransAni = objAniList[aniIndex];

        if (biont.curAnimatorStateInfo.normalizedTime >= tempTransAni.aniTime)
        {
            for (int i = 0; i < tempTransAni.objTF.Length; i++)
            {
                GameObject tempGo = null;
                if (!tempTransAni.beCreatObj)
                {
                    tempGo = tempTransAni.objTF[i].gameObject;
                    // initScale is applied even when beScaleAni is off, because only aniScaleTM
                    // above zero decides whether the tween runs.
                    tempGo.transform.localScale = tempTransAni.initScale;

                    // Copies i so the OnComplete callback hides this object rather than reading
                    // the loop variable after the loop has moved on.
                    int ind = i;

                    if (tempTransAni.aniScaleTM > 0)
                    {
                        tempGo.transform.DOScale(tempTransAni.endScale, tempTransAni.aniScaleTM).OnComplete(()=> {
                            if (tempTransAni.beScaleEndDispose)
                            {
                                tempTransAni.objTF[ind].gameObject.SetActive(false);
                            }
                        });
                    }
                }
                else
                {
                    tempGo = Data.self.objectPool.SetSpawn(tempTransAni.objTF[i].gameObject, tempTransAni.initPosTF.position, tempTransAni.isChangeRotate? Quaternion.Euler(biont.myTF.eulerAngles) : Quaternion.identity, tempTransAni.createParentTF);

                    // Zeroes local offset and rotation after spawning, so the object sits at
                    // createParentTF's origin whatever position and rotation it was spawned with.
                    tempGo.transform.localPosition = Vector3.zero;
                    tempGo.transform.localEulerAngles = Vector3.zero;
                }
                if (tempGo)
                    tempGo.SetActive(true);
            }

            aniIndex++;
        }

        if (aniIndex >= objAniList.Count)
        {
            this.gameObject.SetActive(false);
        }
    }

}
