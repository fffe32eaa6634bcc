/*
 * Rebuilds the bezier points from pathPointTFs each time the path is enabled, so points moved
 * while it was off are picked up.
 */
using UnityEngine;
using DG.Tweening;
public class HelicopterComePath : BezierPathBase{
    public Transform thisTF;
    private void Awake() {
        thisTF = transform;
    }
    void OnEnable(){
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);
    }
}
