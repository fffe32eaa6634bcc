/*
 * Moves a transform with DOTween along the points held in realPoints, which are built from two or
 * three path transforms. GetThreePoint turns the path transforms into three control points. The
 * editor gizmo pass passes them to MyBezier.GetBezier to fill realPoints, then draws the curve.
 * SetPathMove tweens a target along whatever realPoints holds when it is called.
 */
using UnityEngine;
using DG.Tweening;

public class BezierPathBase : MonoBehaviour {

    public float speed;
    // 路径点
    public Transform[] pathPointTFs = new Transform[0];
    [System.NonSerialized]
    // 实时计算并且保存 路径点  
    public Vector3[] realPoints = new Vector3[11];
    // 运动曲线类型
    public Ease ease = Ease.Linear;

    // 三个点数组
    protected Vector3[] threePoints = new Vector3[3];

    // 设置 移动目标
    public Tween SetPathMove(Transform moveTF) {
        TweenParams tweenParams = new TweenParams();
        // Speed-based mode makes DOPath read speed as a rate in units per second rather than as a
        // duration.
        tweenParams.SetSpeedBased();
        Tween tween = moveTF.DOPath(realPoints, speed, PathType.CatmullRom, PathMode.Full3D).SetAs(tweenParams).SetEase(ease).SetOptions(false);

        return tween;
    }

    // 获取 三个点 
    protected Vector3[] GetThreePoint(Transform[] points) {
        Vector3[] tempPoints = new Vector3[3];

        tempPoints[0] = points[0].position;

        if (points.Length > 2) {
            tempPoints[1] = points[1].position;
            tempPoints[2] = points[2].position;
        }
        else {
            // With only two transforms, the middle control point is their midpoint; for example,
            // (0,0,0) and (4,0,2) give (2,0,1).
            tempPoints[2] = points[1].position;
            tempPoints[1] = (tempPoints[0] + tempPoints[2]) / 2;
        }
        return tempPoints;
    } 

    // draw 显示
    private void OnDrawGizmos() {
        // realPoints is also rebuilt here, in the editor gizmo pass.
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);

        Gizmos.color = Color.red;
        Tool.SetDrawGizmosCurved(realPoints);
    }
}
