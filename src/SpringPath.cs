/*
 * Keeps a Bézier path up to date from its point Transforms. GetPoints feeds the three points
 * GetThreePoint returns to MyBezier, and the setters move the first or last point and then
 * rebuild.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 弹簧的路径
/// </summary>
public class SpringPath : BezierPathBase
{
    //当前对象的Transform组件[不要在脚本内部改对象的位置,因为Spring调用路径类使用的DoTween.Path可能会用到这里的pathPointTFs]
    [System.NonSerialized]
    public Transform thisTF;

    private void Awake()
    {
        thisTF = transform;
        GetPoints();
    }

    public void GetPoints()
    {
        threePoints = GetThreePoint(pathPointTFs);
        realPoints = MyBezier.GetBezier(threePoints);
    }

    public void SetStartPoint(Transform posTF)
    {
        // Copies only the position, so the path point is not parented to posTF and will not follow
        // it later.
        pathPointTFs[0].position = new Vector3(posTF.position.x, posTF.position.y, posTF.position.z);
        GetPoints();
    }
    
    public void SetEndPoint(Transform posTF)
    {
        pathPointTFs[pathPointTFs.Length - 1].position = new Vector3(posTF.position.x, posTF.position.y, posTF.position.z);
        GetPoints();
    }
}
