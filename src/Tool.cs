/*
 * Static helpers used across the game. Per-frame time snapshots are copied in by ToolUpdate. There
 * are surface distances, single-axis Transform setters and delayed-call coroutines, plus timing
 * loops and angle conversion. Gizmo path drawing uses a Catmull-Rom spline, alongside camera
 * frustum corners and visibility checks and main-to-UI camera projection. Code that reads the
 * snapshot fields, such as StartDelay's unscaled wait, depends on a ToolUpdate being active.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 工具
/// </summary>
public static class Tool
{
    
    #region 静态变量
    /// <summary>
    /// Copied from UnityEngine.Time in ToolUpdate.Update. They may hold the previous frame's values
    /// depending on script execution order.
    /// </summary>
    public static float deltaTime;
    public static float unscaledDeltaTime;
    public static float frameCount;
    public static float time;
    public static float unscaledTime;
    public static float timeScale;
    /// <summary>
    /// 角度转弧度的常量
    /// </summary>
    private static float angleToRadianConstant = 0.017453292f;
    #endregion

    #region 计算数学间距距离(Float)   
    /// <summary>
    /// 算2个对象的距离（有碰撞的）
    /// </summary>
    /// <param name="targetV3">目标的位置</param>
    /// <param name="selfV3">自己的位置</param>
    /// <param name="targetBodyRadius">目标碰撞体的最大边</param>
    /// <returns>返回向量的距离</returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3,
        float targetBodyRadius, float selfBodyRadius)
    {
        // Gap between the two bodies' surfaces, negative when they overlap. For example, centres 5
        // apart with radii 1 and 1.5 give 2.5.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }
    /// <summary>
    /// 算2个对象的距离（有碰撞的）
    /// </summary>
    /// <param name="targetV3">目标的位置</param>
    /// <param name="selfV3">自己的位置</param>
    /// <param name="targetBodyRadius">目标碰撞体的最大边</param>
    /// <returns>返回向量的距离</returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3,
        float targetBodyRadius)
    {
        // Single-radius form: centre distance minus only the target's radius.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }
    #endregion

    #region 转换器
    /// <summary>
    /// 单独改变X轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newX">新的X的值</param>
    public static void SetPositionX(this Transform t, float newX)
    {
        // Transform.position returns a Vector3 copy, so changing one axis means assigning a whole
        // new vector. The same holds for each setter below.
        t.position = new Vector3(newX,t.position.y,t.position.z);
    }
    /// <summary>
    /// 单独改变Y轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newY">新的Y的值</param>
    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }
    /// <summary>
    /// 单独改变Z轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newZ">新的Z的值</param>
    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x,t.position.y, newZ);
    }
    /// <summary>
    /// 单独改变本地坐标X轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newX">新的X的值</param>
    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }
    /// <summary>
    /// 单独改变本地坐标轴Y轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newY">新的Y的值</param>
    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }
    /// <summary>
    /// 单独改变Z轴
    /// </summary>
    /// <param name="t">哪个对象</param>
    /// <param name="newZ">新的Z的值</param>
    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    } 
    #endregion

    #region 协程===================================   
    /// <summary>
    /// 启用协程
    /// </summary>
    /// <param name="action">方法</param>
    /// <param name="delayTime">启用协程的时间</param>
    /// <returns></returns>
    public static Coroutine SetCoroutine(this MonoBehaviour m,Action action,float delayTime=0,bool isIgnoreTimeScale=false)
    {
        // Runs action after delayTime on m. Like any coroutine, it stops if m's GameObject is
        // deactivated or destroyed first.
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }
    /// <summary>
    /// 启用协程
    /// </summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
    {
        // Starts the given enumerator on m and returns its handle so the caller can stop it.
        return m.StartCoroutine(iEnumerator);
    }
    /// <summary>
    /// 1个方法延时执行
    /// </summary>
    /// <param name="action">方法</param>
    /// <param name="delayTime">啥时候执行</param>
    /// <returns></returns>
    private static IEnumerator StartDelay(Action action, float delayTime,bool isIgnoreTimeScale=false)
    {
        // Polls Tool.unscaledTime each frame so the wait ignores time scale. That value only moves
        // while ToolUpdate runs, otherwise a positive delay never ends.
        if (isIgnoreTimeScale)
        {
            float tempTime = unscaledTime + delayTime;
            while (unscaledTime< tempTime)
            {
                yield return null;
            }
        }
        else
        {
            // With a zero or negative delay the action still waits one frame. Otherwise
            // WaitForSeconds uses scaled time and stalls at time scale 0.
            if (delayTime <= 0)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(delayTime);
            }
        }
        // A null action just ends the coroutine.
        if (action != null)
        {
            action();
        }
    }
    #endregion

    #region 效率检测
    /// <summary>
    /// 检测效率
    /// </summary>
    public static void SetCheckEfficiency(Action action,int Num)
    {
        // Logs the real seconds taken by Num calls to action.
        float sketchTime = Time.realtimeSinceStartup;
        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - sketchTime));
    }
    /// <summary>
    /// 检所效率
    /// </summary>
    /// <param name="action"></param>
    public static void SetCheckEfficiency(Action action)
    {
        float sketchTime = Time.realtimeSinceStartup;
        // Fixed count of 100000 calls.
        for (int i = 0; i < 100000; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - sketchTime));
    } 
    #endregion

    #region 关于后台相关
    /// <summary>
    /// 加随机数
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int GetAddRandom(int num)
    {
        // Inputs of 1 or less always return exactly 1. Larger ones get 0 to 9 added, since the int
        // overload of Random.Range excludes its maximum, so 5 becomes 5 to 14.
        if (num <= 1)
        {
            return 1;
        }
        else
        {
            return num + UnityEngine.Random.Range(0, 10);
        }
    } 
    #endregion

    #region 数学角度转弧度
    /// <summary>
    /// 数学角度转弧度
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static float GetAngleToRadian(float angle)
    {
        
        // Multiplies by the pi/180 constant, e.g. 180 gives about 3.1416.
        return angle*angleToRadianConstant;
    }
    /// <summary>
    /// 数学弧度转角度
    /// </summary>
    /// <param name="radian"></param>
    /// <returns></returns>
    public static float GetRadianToAngle(float radian)
    {
        // Inverse of GetAngleToRadian; divides by the same constant.
        return radian / angleToRadianConstant;
    } 
    #endregion

    #region 关于数学

    #region 绘图
    /// <summary>
    /// 绘制直线路径
    /// </summary>
    /// <param name="wayPoints"></param>
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        //画出每一个路点
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            // Draws one segment per neighbouring pair, so n points give n-1 lines. Zero or one
            // point draws nothing. Gizmos only draw from gizmo callbacks.
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    /// <summary>
    /// 绘制曲线路径
    /// </summary>
    /// <param name="waypoints"></param>
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        //贝塞尔曲线实现
        Vector3[] gizmoPoints = new Vector3[waypoints.Length + 2];
        // Copies the waypoints in at offset 1, leaving slots at both ends as the extra control
        // points the spline needs. At least two waypoints are required because index 1 is read.
        waypoints.CopyTo(gizmoPoints, 1);

        //求路径的起点
        gizmoPoints[0] = waypoints[1];
        //求路径的终点
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];
        Vector3[] vector3s;
        Vector3 prevPt;
        // Sample count grows with the path. For example, 3 waypoints make 5 control points, 50
        // steps, 51 samples and 50 lines.
        int splineDetail = gizmoPoints.Length * 10;
        vector3s = new Vector3[splineDetail + 1];
        int index;
        float tempParam;
        for (index = 0; index <= splineDetail; index++)
        {
            tempParam = (float)index/(float)splineDetail;
            prevPt = GetPointOnCurve(gizmoPoints,tempParam);
            vector3s[index] = prevPt;
        }

        // Joins each sample to the previous one to draw the curve as straight pieces.
        Vector3 prevPtwo = vector3s[0];  
        for (int i = 1; i < vector3s.Length; i++)
        {
            prevPt = vector3s[i];

            //绘制各个路点  
            Gizmos.DrawLine(prevPt, prevPtwo);
            prevPtwo = prevPt;
        }

    }
    
    /// <summary>
    /// 求曲线上的点
    /// </summary>
    /// <param name="gizmoPoints"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    private static Vector3 GetPointOnCurve(Vector3[] gizmoPoints,float t)
    {
        //Depending on the value of t, we need to interpolate different parts of useful points
        int numSections = gizmoPoints.Length - 3;
        // With n control points there are n-3 spans. t picks the span, clamped so t = 1 stays in
        // the last one. For example, with 5 points and t = 1: floor(2) = 2 is clamped to 1, and u
        // = 2 - 1 = 1.
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections),(numSections - 1));
        // u is the position within the chosen span, from 0 to 1.
        float u = t * numSections - currPt;//Returns the t sectiom
        Vector3 a = gizmoPoints[currPt];
        Vector3 b = gizmoPoints[currPt + 1];
        Vector3 c = gizmoPoints[currPt + 2];
        Vector3 d = gizmoPoints[currPt + 3];
        // Catmull-Rom cubic through b and c, shaped by a and d. It gives b at u = 0 and c at u =
        // 1.
        return 0.5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }
    #endregion

    /// <summary>
    /// 获取角落的四个点（世界坐标-和摄像中心点同Z轴，飞机类）
    /// </summary>
    /// <param name="thisCamera">摄像机</param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static Vector3 [] GetCorners(Camera thisCamera, float distance)
    {
        // Without a camera it returns four zero vectors.
        if (thisCamera == null)
        {
            return new Vector3[4];
        }
        Transform transform = thisCamera.transform;
        Vector3[] corners = new Vector3[4];
        float half_fov = (thisCamera.fieldOfView / 2) *
            Mathf.Deg2Rad;
        float aspect = thisCamera.aspect;
        // Half the view height at distance, from the vertical field of view; width scales it by
        // aspect. For example, fov 60 at distance 10 gives about 5.77 high and 10.26 wide at 16:9.
        float height = distance * Mathf.Tan(half_fov);
        float width = height * aspect;
        // Corner order is 0 upper-left, 1 upper-right, 2 lower-left, 3 lower-right, along the
        // camera's own axes. Each corner is pushed forward by distance.
        corners[0] = transform.position - (transform.right * width);
        corners[0] += transform.up * height;
        corners[0] += transform.forward * distance;

        corners[1] = transform.position + transform.right * width;
        corners[1] += transform.up * height;
        corners[1] += transform.forward * distance;

        corners[2] = transform.position - transform.right * width;
        corners[2] -= transform.up * height;
        corners[2] += transform.forward * distance;

        corners[3] = transform.position + transform.right * width;
        corners[3] -= transform.up * height;
        corners[3] += transform.forward * distance;
        return corners;
    }

    public static bool CheckIsOutOfCamera(Vector3 target, float distance)
    {
        // Returns true when there is no main camera.
        if (Camera.main == null)
        {
            return true;
        }
        //显示区域的宽度的一半（可以要看的左右距离
        //显示区域的高度的一半（可以要看的左右距离
        float tempDistance, fov, minScope;

        Vector3 thisTarget = Camera.main.transform.position; ;
        tempDistance = Mathf.Abs(thisTarget.x - target.x);
        // Depth is taken as the x gap to the camera. Half the visible width is then depth ×
        // tan(half fov) × aspect, e.g. depth 10, fov 60, aspect 1.6 give about 9.24.
        fov = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;//摄像机的视角范围*0.5*转换(Deg2Rad=0.5 / 180);
        //显示区域的宽度的一半（可以要看的左右距离，经过推理是下面的公式
        minScope = tempDistance * Mathf.Tan(fov) * Camera.main.aspect;
        //判断Z轴   
        if (target.z >= Camera.main.transform.position.z - minScope-distance)
        {
            // True only when target z lies within the camera's z plus or minus that half-width
            // plus distance.
            if (target.z <= Camera.main.transform.position.z + minScope+distance)
            {
                return true;
            }
        }     
        return false;
    }
    /// <summary>
    /// 目标是否进入相机的视野范围（根目标左面的触发器进行范围修改）
    /// </summary>
    /// <param name="target">目标transform</param>
    /// <param name="distance">距离摄像机的距离</param>
    /// <returns>是否在相机可视范围</returns>
    public static bool CheckInCamera(Transform target,float distance)
    {        
        Vector3 [] corners = GetCorners(Camera.main, distance);
        //可以检测Z轴是否在相机之内是否被碰到
        if (target.position.z <= corners[1].z)
        {
            // Reads corner 0 and 1 z as left and right bounds and corner 1 and 3 y as top and
            // bottom. This assumes the camera's right axis points toward +z.
            if (target.position.z >= corners[0].z)
            { 
                //可以检测Y轴是否在相机之内是否被碰到
                if (target.position.y <= corners[1].y)
                {
                    if (target.position.y >= corners[3].y)
                    {
                        return true;
                        
                    }
                }
            }
        }
        return false;
    }
    
    /// <summary>
    ///目标是否进入相机的视野范围（2个方向有计算）
    /// </summary>
    /// <param name="target"></param>
    /// <param name="disCamera"></param>
    /// <returns></returns>
    public static bool CheckInCameraRect(Transform target, float disCamera)
    {
        Vector3 [] corners = GetCorners(Camera.main, disCamera);

        // Same test as CheckInCamera with margins from Data.self.ObjOutCameraRectV4. It uses w for
        // the upper z, z for the lower z, x for the top y and y for the bottom y.
        if (target.position.z <= corners[1].z+Data.self.ObjOutCameraRectV4.w)
        {
            if (target.position.z >= corners[0].z+Data.self.ObjOutCameraRectV4.z)
            {
                //可以检测Y轴是否在相机之内是否被碰到
                if (target.position.y <= corners[1].y+Data.self.ObjOutCameraRectV4.x)
                {
                    if (target.position.y >= corners[3].y+Data.self.ObjOutCameraRectV4.y)
                    {
                        return true;

                    }
                }
            }
        }
        return false;
    }
    
    public static float GetScreen()
    {
        float mOnScreenW = Screen.width;
        float mOnScreenH = Screen.height;
        // Width over height, e.g. 1920 by 1080 gives about 1.78.
        return mOnScreenW/ mOnScreenH;
    }
    /// <summary>
    /// 获取摄像机转换为UI的坐标
    /// </summary>
    /// <param name="worldScreenPos"></param>
    /// <param name="uiCameraType">0基础UI摄像机，1次要UI摄像机</param>
    /// <returns></returns>
    public static Vector3 GetUICameraPos(Vector3 worldScreenPos, int uiCameraType=0)
    {
        Vector3 posScreen = Vector3.zero;
        // Main camera world point to screen pixels, then screen pixels to UI camera world space.
        // The z is set to 1 so the result sits on the UI plane.
        posScreen = Camera.main.WorldToScreenPoint(worldScreenPos);//世界坐标从屏幕左下角到UI坐标左上角  
        posScreen = UiMgr.self.UICamera.ScreenToWorldPoint(posScreen);//将摄像机主屏幕坐标系下的坐标转换为摄像机坐  
        posScreen.z = 1;
        return posScreen;
    }
    #endregion
}
/// <summary>
/// 加载更新funtion
/// </summary>
public class ToolUpdate : MonoBehaviour
{
    void Update()
    {
        // Refreshes every Tool time snapshot each frame. At least one active ToolUpdate is needed
        // for them to change.
        Tool.deltaTime = Time.deltaTime;
        Tool.unscaledDeltaTime = Time.unscaledDeltaTime;
        Tool.frameCount = Time.frameCount;
        Tool.time = Time.time;
        Tool.unscaledTime = Time.unscaledTime;
        Tool.timeScale = Time.timeScale;
    }
}
