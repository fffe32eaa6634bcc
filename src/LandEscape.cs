/*
 * Plays the pig's escape and moves the boss away. Pig id 0 pushes the boss forward each frame and,
 * escapeTm after the state was entered, calls SetOverEscape.
 */
using UnityEngine;

public class LandEscape : StateMachineBehaviour
{
    public float escapeTm = 2;
    private float endTm;
    private PigShow target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<PigShow>();
        }
        // The deadline is measured from state entry using Tool.time.
        endTm = escapeTm + Tool.time;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curShowEnum != PigShow.ShowEnum.LandEscape)
        {
            return;
        }
        // Only the animator state named LandEscape1 drives the escape.
        if (!stateInfo.IsName("LandEscape1"))
        {
            return;
        }
        animator.SetInteger("StateI", -1);//一定要在结束前设置，不然上一个会起作用
        // Pigs with id above 0 only clear StateI. Only id 0 or below moves the boss, so it moves
        // once per frame.
        if (target.id > 0)
        {
            return;
        }

        // Moves along the boss's local forward axis at escapeSpeed units per Tool time unit.
        target.bossShoePig.myTF.Translate(Vector3.forward * target.bossShoePig.escapeSpeed * Tool.deltaTime);

        if (Tool.time >= endTm)
        {
            target.bossShoePig.SetOverEscape();
        }
    }
}
