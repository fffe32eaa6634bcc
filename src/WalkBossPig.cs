/*
 * Walks the pig boss forward after its entrance for a time worked out on entry from its distance
 * to a stop point. The stop point lies bossEndPosOfView camera spans beyond the player. When the
 * time is up, it switches the boss to Idle, plays the optional XiongErSpeak sound, hides the boss
 * camera and gives control back to the player. It also clears BeInvincible, records stayPos, calls
 * SetDoor around the boss and moves the "zudang" object behind the boss. While walking, it also
 * calls playMoveAudio every frame.
 */
using UnityEngine;

public class WalkBossPig : StateMachineBehaviour
{

    private BOSSPig target;

    public AudioClip XiongErSpeak;

    private float endWalkTm;
    public float bossEndPosOfView = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BOSSPig>();
        }
        Vector3 bossPos = target.myTF.position;
        // For example, with the boss at z 90, the player at z 30, 0.5 times a span of 20 and speed
        // 5: |90 - 30 - 10| / 5 = 10 seconds.
        float moveTm = Mathf.Abs(bossPos.z - Data.self.CurPlayer.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed;
        endWalkTm = moveTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
        {
            return;
        }

        // Arrival is decided by time, not by distance, so the boss stops where moveTm seconds of
        // walking at MoveSpeed took it.
        if (Tool.time >= endWalkTm)
        {
            target.SetState(Enemy.StateEnum.Idle);

            if (XiongErSpeak)
            {
                SoundEffectMgr.self.SetPlayEffectAC(XiongErSpeak);
            }
            if (target.bossCamera)
            {
                target.bossCamera.gameObject.SetActive(false);
            }
            Data.self.BeBossComeCamera = false;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.beBtnDisable = false;
            target.BeInvincible = false;
            // stayPos is taken after the walk ends, so it holds the boss's final stop position.
            target.stayPos = target.myTF.position;
            // The z range passed ends 15 units past the boss and starts one camera span before
            // that point.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea * 1), target.myTF.position + new Vector3(0, 0, 15));
            CreateObstacle();
        }
        else
        {
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            target.playMoveAudio();
        }

    }

    /// <summary>
    /// Finds the scene object named "zudang" by name and puts it 10 units behind the boss along z.
    /// If no such object exists, it logs a message and does nothing.
    /// </summary>
    void CreateObstacle()
    {
        GameObject go= GameObject.Find("zudang");
        if(go == null)
        {
            Debug.Log("屌丝，有蓝胖子boss的关卡，记得放一个zudang碰撞体");
            return;
        }
            
        go.transform.position =target.myTF.position-new Vector3(0,0,10);
   
    }
}
