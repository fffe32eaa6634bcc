/*
 * Drives the Move state of a RabbitFyy from the animator. Unless the state has changed or the
 * player is on board, each update tries these in order: chase and attack a set target, catch up
 * when too far from moveTar, follow a moving player. If none applies, the rabbit stands facing the
 * player's way until specialIdleCd seconds of stillness start IdleSpecial. A check that returns
 * true has already issued a move and ends that frame.
 */
using UnityEngine;
public class MoveFtt : StateMachineBehaviour {
    private RabbitFyy rb;
    private float specialIdleTm = 0; //特殊待机状态触发计时器
    public float specialIdleCd;      //特殊待机状态触发CD
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitFyy>();
        // MoveI is reset to 0 on entry; CheckCanAttack raises it to 1 while a target is chased.
        rb.myAnimator.SetInteger("MoveI",0);
        specialIdleTm = 0;
        rb.shootTm = 0;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.Move || Data.self.isOnBoard){ //状态修复
            return;
        }
        if(CheckCanAttack()){
            return;
        }
        if(CheckOutOffPlayer()){
            specialIdleTm = 0;
            return;
        }
        if(CheckPlayerMove()){
            specialIdleTm = 0;
        }else{
            specialIdleTm += Tool.deltaTime;
            if(specialIdleTm > specialIdleCd){
                rb.SetState(RabbitBase.StateEnum.IdleSpecial);
            }else{
                animator.SetFloat("Foward",0);
                rb.SetRotation(Data.self.CurPlayer.IsLookRight);
            }
        }
    }

    //检查是否能直接攻击
    private bool CheckCanAttack(){
        // Goes on only when target is set, since the move below reads target.
        if(rb.target == null){ //如果当前没有敌人，不能攻击
            return false;
        }
        rb.DoMove(rb.target.transform);
        rb.myAnimator.SetInteger("MoveI",1);
        Vector3 tarDis = rb.target.transform.position;
        // Only z distance counts. E.g. with canAttackDis 2, target z 10 and rabbit z 8.5 give a
        // gap of 1.5, so it attacks; at rabbit z 7 the gap is 3 and it only moves. Returns true
        // either way, so a set target blocks all following.
        if(Mathf.Abs(tarDis.z - rb.myTF.position.z)< rb.canAttackDis){ //如果到了攻击范围，就开始打
            rb.DoAttack();
        }
        return true;
    }
    //检查是否需要追人
    private bool CheckPlayerMove(){
        if(Data.self.CurPlayer != null && Data.self.CurPlayer.isMove){
            rb.DoMove(rb.moveTar);
            return true;
        }
        return false;
    }
    //检查是否因为与兔兔距离过远而需要追击
    private bool CheckOutOffPlayer(){
        // Returning true with no player ends the update before the idle branch reads CurPlayer.
        if(Data.self.CurPlayer == null){ //假如player还没有出来
            return true;
        }
        Vector3 RabbitDis = rb.myTF.position;
        if(Mathf.Abs(RabbitDis.z - rb.moveTar.position.z) >= rb.distanceWithHero){
            rb.DoMove(rb.moveTar);
            return true;
        }
        return false;
    }

    //出屏追赶
    private bool CheckOutOffScreen(){
        Vector3 RabbitDis = rb.myTF.position;
        if(Mathf.Abs(RabbitDis.z - rb.moveTar.position.z) < rb.maxDisFormPlayer){ //只有在和player拉开到相机可视范围的时候再追
            if(CameraMgr.self.IsInCameraView3(rb.myTF.position.z ,rb.myTFWidth)){ //判断兔子主胴体在屏幕内
                return false;
            }
        }
        rb.DoMove(rb.moveTar);
        return true;
    }
}
