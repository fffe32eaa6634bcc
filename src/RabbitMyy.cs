/*
 * Sends each state to the Animator's StateI integer and records it, calling AddAnger first when
 * the state is Attack.
 */
using UnityEngine;

//蛇皮袋兔
public class RabbitMyy : RabbitBase
{

    public float landheight;
    public float landSpeed;


     
    public override void SetAnimParam(StateEnum stateEnum)
    {
        StateEnum stateE = (StateEnum)stateEnum;
        //抛汽球 
        if (stateE == StateEnum.Attack)
        {
            AddAnger();
        }
        myAnimator.SetInteger("StateI", (int)stateEnum);
        curStateType = (StateEnum)stateEnum;

    }
}
