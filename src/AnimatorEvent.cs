/*
 * Fires each configured effect point once as an animation plays, when the state's normalized time
 * reaches that point's aniTime. The fired flags reset whenever the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorEvent : MonoBehaviour {
    /// <summary>
    /// 播放特效节点
    /// </summary>
    public AnimaPointEffect[] pointEffects;

    int pointEffI;
    /// <summary>
    /// Parallel to pointEffects: pointIns[i] becomes true once pointEffects[i] has fired since the
    /// last SetInit.
    /// </summary>
    List<bool> pointIns = new List<bool>();

    private void OnEnable() {
        SetInit();
    }

    public void SetInit() {
        pointEffI = 0;
        pointIns.Clear();
        for (int i = 0; i < pointEffects.Length; i++) {
            pointIns.Add(false);
        }
    }

    /// <summary>
    /// 磨人动画值控制
    /// </summary>
    public void UpdateAnima(AnimatorStateInfo stateInfo) {
        // Example: an aniTime of 0.5 fires on the first call with normalizedTime of 0.5 or more,
        // and not again even when a looping state passes 1.0.
        for (int i = 0; i < pointEffects.Length; i++) {
            if (stateInfo.normalizedTime >= pointEffects[i].aniTime && !pointIns[i]) {
                pointEffects[i].SetAnimaPoint();
                pointIns[i] = true;
            }
        }
    }
}
