/*
 * Runs the stage-two robot boss's entrance. On entry it activates every object in bodyMaterials.
 * When the clip has played once, it switches the boss to ComeIdle, gives input and control back to
 * the player, and brings in bossHTL with its "Enter" clip and its body hidden.
 */
using UnityEngine;

public class EnterBossRobotStage2 : StateMachineBehaviour
{
    private BossRobot_Stage2 target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();
        }

        for (int i = 0; i < target.bodyMaterials.Length; i++)
        {
            target.bodyMaterials[i].gameObject.SetActive(true);
        }
      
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

        // The ComeIdle switch presumably ends the Enter state, and the curStateType check above
        // keeps this block from repeating on later frames.
        if (stateInfo.normalizedTime >= 1)
        {
            target.SetState(Enemy.StateEnum.ComeIdle);
            Data.self.beBtnDisable = false;
            // bossHTL is activated before SetPlay is called on it, so its "Enter" clip is started
            // on an active object.
            target.bossHTL.gameObject.SetActive(true);  
            target.bossHTL.SetPlay("Enter");
            target.bossHTL.SetBodyShow(false);
            Data.self.CurPlayer.IsDisControl = false;
        }


    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
