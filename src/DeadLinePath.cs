/*
 * Rebuilds its Bezier points from pathPointTFs on every enable, picking up moved control points.
 */
using UnityEngine;

public class DeadLinePath : BezierPathBase
{
    [System.NonSerialized]
    public Transform thisTF;
    void Awake()
    {
        thisTF = transform;
    }

    void OnEnable()
    {
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);
    }
}
