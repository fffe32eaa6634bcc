using UnityEngine;

public class CameraTools : MonoBehaviour {
    public Camera thisCamera;
    public Transform target;
    /// <summary>
    /// X/Y extend the top and bottom lines vertically; Z/W shift the left and right ends along z.
    /// </summary>
    public Vector4 V4 = new Vector4(30f, -30f, -10f, 30f);//XY需要画线的长宽，ZW空出范围的左右和上下边界

    // Helper function that draws the corners of the outline of camera. This works in game and in editor view.
    void OnDrawGizmos()
    {
        // Outline of camera's visible area
        Vector3[] corners = Tool.GetCorners(thisCamera, Mathf.Abs(transform.position.x - target.position.x));

        Gizmos.color = new Color(1, 0, 0, 1);
        // Red outline: the camera's visible rectangle at the target's distance.
        Gizmos.DrawLine(corners[0], corners[1]);
        Gizmos.DrawLine(corners[1], corners[3]);
        Gizmos.DrawLine(corners[3], corners[2]);
        Gizmos.DrawLine(corners[2], corners[0]);

        // Yellow outline: the same rectangle offset by V4.
        Gizmos.color = new Color(1, 1, 0, 1);

        Vector3 One    = new Vector3(corners[0].x, corners[0].y + V4.x, corners[0].z+V4.z);   
        Vector3 Two    = new Vector3(corners[1].x, corners[1].y + V4.x, corners[1].z + V4.w);
        Vector3 Three  = new Vector3(corners[2].x, corners[2].y + V4.y, corners[2].z + V4.z);
        Vector3 Four   = new Vector3(corners[3].x, corners[3].y + V4.y, corners[3].z + V4.w);
        Gizmos.DrawLine(One, Two);
        Gizmos.DrawLine(Two, Four);
        Gizmos.DrawLine(Four, Three);
        Gizmos.DrawLine(Three, One);
    }
}
