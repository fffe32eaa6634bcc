/*
 * Trigger volume that switches the camera framing. The first time a player-layer collider with a
 * Player component enters after each enable, it asks CameraMgr to tween, over ViewTm, to either
 * the default offsets or the three configured ones.
 */
using UnityEngine;
using DG.Tweening;

public class SetCameraView : MonoBehaviour
{
    public bool isDefault;  //是否设置默认镜头值

    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetDeepth;
    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetWide;
    [KV.VisibilityWithBool("isDefault", false)]
    public float CameraSetHeigh;

    public float ViewTm;

    private bool isCollider;
    void Start()
    {
    }

    void OnEnable()
    {
        isCollider = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (isCollider) { 
            return;
        }
        if (other.gameObject.layer == Data.self.playerLayer && other.GetComponent<Player>() != null)
        {
            // The argument order is depth, height, wide, matching SetCameraMove's parameters
            // rather than the field order.
            CameraMgr.self.SetCameraMove(isDefault, CameraSetDeepth,CameraSetHeigh,CameraSetWide,ViewTm);
            isCollider = true;
        }
    }
}
