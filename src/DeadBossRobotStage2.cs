/*
 * Runs the stage-two robot boss's death state. It turns the boss toward lookQua, cues bossHTL's
 * get-out animation near the clip's end, and then, once both the clip and bossHTL's death
 * animation have finished, finishes the fight once. The outcome depends on BeHasXJJJ: if it is
 * false, the player changes to the boss car at XYYPos; if it is true, the game is marked as won
 * and the win panel is shown. The two flags are reset on each entry, so each step runs once per
 * death.
 */
using UnityEngine;

public class DeadBossRobotStage2 : StateMachineBehaviour
{

    private BossRobot_Stage2 target;
    private bool isAlreadyDead;
    private bool getOutOf;
    public float rotateSpeed = 10;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BossRobot_Stage2>();
        }

        isAlreadyDead = false;
        getOutOf = false;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }


        if (target.curStateType != Enemy.StateEnum.Dead)
        {
            return;
        }

        if (target.isHaveDeadLine)
        {
            // Slerp by rotateSpeed times the frame time eases the rotation toward lookQua rather
            // than snapping to it.
            target.myTF.rotation = Quaternion.Slerp(target.myTF.rotation, target.lookQua, rotateSpeed * Tool.deltaTime);
        }

        // At 90% of the clip, bossHTL is told once to get out, but only when BeHasXJJJ is false,
        // which is the branch that later hands the boss car to the player.
        if (stateInfo.normalizedTime >= 0.9f && !getOutOf && !target.BeHasXJJJ())
        {
            target.bossHTL.SetHuiTaiLangGetOutOf(false);
            getOutOf = true;
        }

        // The final step also waits on bossHTL.beDeadAniOver, so the death can stay at the end of
        // its clip until that animation reports it has finished.
        if (stateInfo.normalizedTime >= 1 && !isAlreadyDead && target.bossHTL.beDeadAniOver)
        {
            isAlreadyDead = true;
            DelayOver(animator);
        }
    }

    void DelayOver(Animator animator)
    {       
        if (target.speicalCamera)
        {
            target.speicalCamera.SetActive(false);
        }
        target.myRigidbody.useGravity = false;
        // Gravity is switched off and the animator's child is snapped back to its parent's origin,
        // which undoes local offsets such as the DeadBack slide.
        animator.transform.localPosition = Vector3.zero;

        if (!target.BeHasXJJJ())
        {
            Data.self.CurPlayer.ChangeBossCar(target.XYYPos, target);           
        }
        else
        {
            Data.self.isGameWin = true;
            GamePanel.self.showGameWin();
        }

    }

}
