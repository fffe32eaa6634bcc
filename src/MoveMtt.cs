/*
 * Drives the Move state of a rabbit whose attack is a timed special attack, with no enemy check.
 * Each update adds frame time to shootTm and tries, in order: catch up when off screen, start
 * SpecialAttack once shootTm passes perShootTime, or catch up beyond distanceWithHero of moveTar.
 * Failing those, it follows a moving player or stands and counts toward IdleSpecial. normalAttack
 * is hidden on entry, and on exit unless the rabbit is set to Attack.
 */
using UnityEngine;
public class MoveMtt : StateMachineBehaviour {
    private RabbitBase rb;
    private float specialIdleTm = 0; //特殊待机状态触发计时器
    public float specialIdleCd;      //特殊待机状态触发CD
    private Vector3 PlayerPos = Vector3.zero;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
        rb.normalAttack.SetActive(false);
        // shootTm is not cleared on entry, so the cooldown carries across Move entries; here it is
        // cleared when the special attack fires.
        specialIdleTm = 0;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.Move || Data.self.isOnBoard){ //状态修复
            return;
        }
        rb.shootTm += Tool.deltaTime;
        // The off-screen check runs first, so a rabbit out of view catches up before any special
        // attack can fire.
        if(CheckOutOffScreen()){
            specialIdleTm = 0;
            return;
        }
        if(CheckCanAttack()){ //攻击的优先级大于跟随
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

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Compared against the state the rabbit has already been set to, so normalAttack stays
        // visible only when leaving for Attack.
        if(rb.curStateType != RabbitBase.StateEnum.Attack){
            rb.normalAttack.SetActive(false);
        }
    } 

    //检查是否能直接攻击
    private bool CheckCanAttack(){
        // E.g. with perShootTime 5, the first Move update after shootTm passes 5 starts
        // SpecialAttack and puts shootTm back to 0.
        if(rb.shootTm > rb.perShootTime){
            rb.SetState(RabbitBase.StateEnum.SpecialAttack);
            rb.shootTm = 0;
            return true;
        }
        return false;
    }
    //检查是否需要追人
    private bool CheckPlayerMove(){
        if(Data.self.CurPlayer != null && Data.self.CurPlayer.isMove){
            PlayerPos = Data.self.CurPlayer.myTF.position;
            rb.DoMove(rb.moveTar);
            return true;
        }
        return false;
    }
    //检查是否因为与兔兔距离过远而需要追击
    private bool CheckOutOffPlayer(){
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
