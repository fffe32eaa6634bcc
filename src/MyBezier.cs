/*
 * Samples a quadratic Bézier curve defined by the first three control points into 11 evenly spaced
 * points.
 */
using UnityEngine;

public static class MyBezier
{
    // 获取贝塞尔曲线上的点
    public static Vector3[] GetBezier(Vector3[] controlPoints)
    {
        int interpolationCount = 50;
        Vector3[] bezierPoints = new Vector3[11];

        int  j = 0;
        for (int i = 0; i <= interpolationCount; i++)
        {
            // Every fifth step of 0..50 keeps a sample, so there are 11 points at t = 0, 0.1 …
            // 1.0, which fills bezierPoints exactly.
            if (i % 5 == 0)
            {
                float t = (float)i / interpolationCount;
                bezierPoints[j] = CalculateCubicBezierPoint(t, controlPoints[0], controlPoints[1], controlPoints[2]);
                j++;
            }
        }

        return bezierPoints;
    }

    // 计算二次贝塞尔曲线上的点
    private static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // Computes (1-t)²p0 + 2(1-t)t·p1 + t²p2; at t = 0.5 the weights are 0.25, 0.5 and 0.25.
        float u = 1f - t;
        float tt = t * t;
        float uu = u * u;
        float uut = u * t;

        Vector3 p = uu * p0;
        p += 2f * uut * p1;
        p += tt * p2;
        return p;
    }
}
