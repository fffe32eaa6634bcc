/*
 * Drives the Move state of a RabbitLyy in the same fall-through order as the other move
 * behaviours, with a close-range rule and a shot cooldown added. Each update adds frame time to
 * shootTm. It then tries, in turn: catch up if off screen, handle the current enemy, catch up
 * beyond distanceWithHero, follow a moving player, or stand and count toward IdleSpecial.
 */
using UnityEngine;
public class MoveLtt : StateMachineBehaviour {
    //兔子小火箭
    private RabbitLyy rb;
    private float specialIdleTm = 0; //特殊待机状态触发计时器
    public float specialIdleCd;      //特殊待机状态触发CD
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitLyy>();
        specialIdleTm = 0;
        // The cooldown counts from entering Move, since Attack needs shootTm above perShootTime.
        rb.shootTm = 0;
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if(rb.curStateType != RabbitBase.StateEnum.Move || Data.self.isOnBoard){ //状态修复
            return;
        }
        rb.shootTm += Tool.deltaTime;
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

    //检查是否能直接攻击
    private bool CheckCanAttack(){
        if(rb.curAttackEnemy == null){ //如果当前没有敌人，不能攻击
            return false;
        }
        Vector3 DisToTarget = rb.curAttackEnemy.myTF.position - rb.myTF.position;
        DisToTarget.x = 0;
        Vector3 tarDis = rb.curAttackEnemy.myTF.position;
        // This difference is signed, not absolute. In Freedom creation mode, an enemy less than
        // bombDis ahead on z, or any enemy behind, sends the rabbit to targetTF instead; e.g.
        // enemy z 5 and rabbit z 8 give -3.
        if(tarDis.z - rb.myTF.position.z < rb.bombDis && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.Freedom){ //如果离小怪非常近了
            rb.DoMove(rb.targetTF);
            return true;
        }
        tarDis = rb.curAttackEnemy.myTF.position;
        // A far enemy is chased only while it is within maxDisFormPlayer + canAttackDis of
        // moveTar. With values 10 and 2, an enemy 11 from moveTar is chased and one 13 away is
        // not.
        if(Mathf.Abs(tarDis.z - rb.myTF.position.z)> rb.canAttackDis){ //如果进入攻击范围
            tarDis = rb.curAttackEnemy.myTF.position;
            if(Mathf.Abs(tarDis.z - rb.moveTar.position.z) < rb.maxDisFormPlayer + rb.canAttackDis){ //只有在和player拉开到相机可视范围的时候再追
                rb.DoMove(rb.curAttackEnemy.myTF);
                return true;
            }
        }
        tarDis = rb.curAttackEnemy.myTF.position;
        // In range the rabbit stops and returns true even while cooling down, so it holds
        // position. Out of range and unchased, it returns false and the later checks run.
        if(Mathf.Abs(tarDis.z - rb.myTF.position.z)< rb.canAttackDis){ //如果到了攻击范围，就开始打
            rb.myAnimator.SetFloat("Foward",0);
            if(rb.shootTm > rb.perShootTime){ //小火箭没冷却好不能继续攻击
                rb.SetState(RabbitBase.StateEnum.Attack);
            }
            return true;
        }else{
            rb.myAnimator.SetFloat("Foward",0);
            return false;
        }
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
        // Returns false only when the rabbit is within maxDisFormPlayer of moveTar on z and the
        // camera reports it in view; otherwise it moves toward moveTar.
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
