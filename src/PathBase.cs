/*
 * Moves a Transform through the positions of pathPointTFs with a DOTween path tween, and draws
 * that path as scene gizmos. SetPathMove reads the point positions at the moment it is called.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 通过多点进行直线或曲线运动
/// </summary>
public class PathBase : MonoBehaviour
{
    public Transform[] pathPointTFs = new Transform[0];
    private Vector3[] pathPoints;
    public PathType pathType = PathType.CatmullRom;
    public bool isClosePath;

    public float duation;
    
    public Tween SetPathMove(Transform moveTF)
    {
        pathPoints = new Vector3[pathPointTFs.Length ];
        for (int i = 0; i < pathPoints.Length; i++)
        {
            pathPoints[i] = pathPointTFs[i].position;
        }
        
        // The mover is snapped to the first point so the tween starts there, not from wherever the
        // mover was.
        moveTF.position = pathPoints[0];
        Tween moveTween = moveTF.DOPath(pathPoints, duation, pathType, PathMode.Full3D, 10) //第五个参数：路径精度
            .SetEase(Ease.Linear)//匀速
            .SetOptions(isClosePath, AxisConstraint.None, AxisConstraint.None);//第一个参数：是否闭合路径
        
        return moveTween;
    }

    #region 编辑器下画线

    private void OnDrawGizmos()
    {
        // Needs at least two points, and any unassigned point below skips drawing altogether.
        if (pathPointTFs.Length <= 1)
            return;

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null)
                return;
        }
        
        // A closed path gets one extra slot that repeats the first point, so the drawn line
        // returns to the start.
        Vector3[] points = new Vector3[pathPointTFs.Length + (isClosePath ? 1 : 0)];
        
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            points[i] = pathPointTFs[i].position;
        }

        if (isClosePath)
        {
            points[points.Length - 1] = points[0];
        }

        Gizmos.color = Color.red;
        if (pathType == PathType.Linear)
        {
            Tool.SetDrawGizmosStraight(points);
        }
        else
        {
            Tool.SetDrawGizmosCurved(points);
        }
    }
    
    #endregion
}
