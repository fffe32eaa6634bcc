/*
 * Walks the stage-one robot boss forward during its entrance for a time worked out on entry. When
 * that time runs out, it hands control back to the player: it switches the boss to Provocation,
 * hides the boss camera, re-enables input, calls SetDoor around the boss and plays the QianggeCome
 * sound. "Happy" is played on huiTaiLangAnimator when the state starts.
 */
using UnityEngine;

public class EnterBossRobotStage1 : StateMachineBehaviour
{
    private BossRobot_Stage1 target;
    private float endWalkTm;

    public AudioClip QianggeCome;

    /// <summary>
    /// This is a share of the camera's z span that sets how far beyond the player the boss stops.
    /// </summary>
    public float bossEndPosOfView = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage1>();
        }
        Vector3 bossPos = target.myTF.position;
        // The walk time is the distance to the stop point divided by MoveSpeed. For example, with
        // the boss at z 100, the player at z 40, 0.5 times a span of 20, and speed 10: |100 - 40 -
        // 10| / 10 = 5 seconds.
        float moveTm = Mathf.Abs(bossPos.z - Data.self.CurPlayer.myTF.position.z- bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed;
        endWalkTm = moveTm + Tool.time;

        target.huiTaiLangAnimator.Play("Happy");
    }

   

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        // Arrival is judged by elapsed Tool.time rather than by position, so the boss stops after
        // moveTm seconds at MoveSpeed.
        if (Tool.time>=endWalkTm)
        {
            target.SetState(Enemy.StateEnum.Provocation);          
            target.BossCamera.gameObject.SetActive(false);
            Data.self.BeBossComeCamera = false;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.beBtnDisable = false;
            // SetDoor gets a z range that ends 15 units past the boss and starts one camera span
            // before that point.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea*1), target.myTF.position + new Vector3(0, 0, 15));
            
            UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.振奋,3f);
            SoundEffectMgr.self.SetPlayEffectAC(QianggeCome);
        }
        else
        {
            // Each frame the boss moves along its local forward axis by MoveSpeed times the frame
            // time.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
        }

    }
}
