/*
 * Drives the Move state of a RabbitBase rabbit. Each update adds frame time to shootTm and tries,
 * in order: catch up when off screen, chase or attack the current enemy, or catch up beyond
 * distanceWithHero. Failing those, it follows a moving player, or stands facing the player's way
 * until specialIdleCd seconds pass and IdleSpecial starts. shootTm is cleared on entry, so Attack
 * waits perShootTime of Move time.
 */
using UnityEngine;
using DG.Tweening;
public class MoveRabbit : StateMachineBehaviour {
    private RabbitBase rb;
    private float specialIdleTm = 0; //特殊待机状态触发计时器
    public float specialIdleCd;      //特殊待机状态触发CD
    override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        rb = animator.GetComponentInParent<RabbitBase>();
        specialIdleTm = 0;
        rb.shootTm = 0;
    }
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
        // An enemy outside canAttackDis on z is chased only while it stays within maxDisFormPlayer
        // + canAttackDis of moveTar, so the rabbit does not leave the player for a far enemy. E.g.
        // 8 and 2 allow enemies up to 10 away.
        if(Mathf.Abs(tarDis.z - rb.myTF.position.z)> rb.canAttackDis){ //如果进入攻击范围
            tarDis = rb.curAttackEnemy.myTF.position;
            if(Mathf.Abs(tarDis.z - rb.moveTar.position.z) < rb.maxDisFormPlayer + rb.canAttackDis){ //只有在和player拉开到相机可视范围的时候再追
                rb.DoMove(rb.curAttackEnemy.myTF);
                return true;
            }
        }
        tarDis = rb.curAttackEnemy.myTF.position;
        // In range the rabbit stops and returns true even while shootTm is below perShootTime,
        // holding position instead of following until Attack is allowed.
        if(Mathf.Abs(tarDis.z - rb.myTF.position.z)< rb.canAttackDis){ //如果到了攻击范围，就开始打
            rb.myAnimator.SetFloat("Foward",0);
            if(rb.shootTm > rb.perShootTime){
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
            // The z given to the view check is shifted forward by myTFWidth.
            if(CameraMgr.self.IsInCameraView3(rb.myTF.position.z+ rb.myTFWidth,rb.myTFWidth)){ //判断兔子主胴体在屏幕内
                return false;
            }
        }
        rb.DoMove(rb.moveTar);
        return true;
    }
}
