/*
 * A one-shot trigger that swings the camera to a point near target the first time a player enters.
 * targetPos is fixed in Awake from addPos in target's local space, so later moves of target are
 * ignored. After an optional delayTm, the camera goes, stays and returns over goTm, stayTm and
 * backTm. ActiveEnemy is the callback that wakes sceneEnemy.
 */
using UnityEngine;

public class ColliderCameraLook : MonoBehaviour
{
    public Transform target;
    public float delayTm = 0;
    public float goTm = 1;
    public float stayTm;
    public float backTm = 1;
    private bool isColliderOnce;
    public Vector3 addPos;
    private Vector3 targetPos;
    public Vector3 targetRot;
    public Transform stopPlayerTF;
    public SceneEnemyCreat sceneEnemy;
    private void Awake()
    {
        isColliderOnce = false;
        targetPos = target.TransformPoint(addPos);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer || other.gameObject.GetComponent<Player>() == null)
            return;
        if (isColliderOnce)
            return;
        isColliderOnce = true;
        if (delayTm > 0)
        {
            Tool.SetCoroutine(Data.self, () =>
            {
                if (CameraMgr.self)
                    CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true, ActiveEnemy);
            }, delayTm);
        }
        else
        {
            if (CameraMgr.self)
                CameraMgr.self.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm, true, ActiveEnemy);
        }
        // The player is locked for any stayTm of zero or more; nothing in this class unlocks it.
        if (stayTm >= 0)
            Data.self.CurPlayer.IsDisControl = true;
        if (stopPlayerTF != null)
        {
            Tool.SetCoroutine(this, () =>
            {
                stopPlayerTF.gameObject.SetActive(false);
            }, stayTm);
        }
    }
    private void ActiveEnemy()
    {
        if (sceneEnemy)
        {
            sceneEnemy.ActiveEnemies();
        }
    }
}
