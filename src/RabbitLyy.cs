/*
 * On each enable, targetTF's local position is set bombDis back along z. Whenever the Attack state
 * is entered, AddAnger is called before the state goes to the Animator's StateI integer.
 */
using UnityEngine;

//旗帜兔
public class RabbitLyy : RabbitBase
{
    [Range(0f, 1f)]
    public float startNormalAnim;
    [Range(0f, 1f)]
    public float endNormalAnim;

    [CNName("自身炸弹模型")]
    public GameObject selfBomb;

    [CNName("下落速度")]
    public float landSpeed;
    [CNName("下落到多少高度")]
    public float landheight;

    public GameObject qiqiuObj;
    public float bombDis;
    public Transform targetTF;


    public override void OnEnable()
    {
        base.OnEnable();

        targetTF.localPosition = new Vector3(0, 0, -bombDis);
    }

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
