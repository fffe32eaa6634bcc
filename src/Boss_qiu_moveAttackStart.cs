/*
 * Opening phase of Boss_qiu's move attack. It turns on the current skill object. For
 * attackDownTime seconds it lowers the boss at a speed chosen to cover the height gap between
 * modelStayPosition and the player, updating the shadow each frame. Exit turns the skill object
 * off again.
 */
using UnityEngine;
public class Boss_qiu_moveAttackStart : StateMachineBehaviour
{
    private Boss_qiu target;
    private float downSpeed;
    private float downEndTime;
    private NormalSkill skill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        downEndTime = Tool.time + target.attackDownTime;
        // For example, a 6-unit gap with attackDownTime 0.5 gives a speed of 12 units per second,
        // so the descent ends level with the player.
        downSpeed = Mathf.Abs(target.modelStayPosition.y - Data.self.CurPlayer.myTF.position.y) / target.attackDownTime;

        skill = target.attacks[target.curAttackI];
        if (skill)
        {
            skill.gameObject.SetActive(true);
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Attack)
        {
            return;
        }
        if (Tool.time < downEndTime)
        {
            target.myTF.Translate(Vector3.down * downSpeed * Tool.deltaTime);
            target.ShadowCheck();
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (skill)
        {
            skill.gameObject.SetActive(false);
        }
    }
}
