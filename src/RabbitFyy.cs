/*
 * A rabbit that attacks by dropping a bomb. DoAttack enters the Attack state, CreatBomb spawns
 * bombObj at the first shoot point and hides the bomb on the model, and DoAttackEnd marks the
 * rabbit dead and spawns a dead line bound to it. Update keeps a pooled marker on the live enemy.
 * FindAttackTarget picks the nearest in-camera ground enemy along z and falls back to cages in
 * SmashCage chapters. Incoming attacks are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

//大炸弹
public class RabbitFyy : RabbitBase
{
    [CNName("炸弹")]
    public GameObject bombObj;
    [CNName("人物模型上的炸弹")]
    public GameObject bombObjNeedHide;

    [System.NonSerialized]
    public GameObject target;
    [CNName("目标点")]
    public GameObject targetObj;

    [Range(0f, 1f)]
    public float attackAnimPoint;
    [System.NonSerialized]
    public bool isCreatBomb = false;

    public override void OnEnable()
    {
        base.OnEnable();
        isCreatBomb = false; 
    }

    public void DoAttack()
    {
        SetState(StateEnum.Attack);
    }
    public void CreatBomb()
    {
        isCreatBomb = true;
        Data.self.objectPool.SetSpawn(bombObj, shootpoint[0].transform.position, Quaternion.identity);
        bombObjNeedHide.SetActive(false);

    }
    public void DoAttackEnd()
    {
        // isDead is set before the state change. The dead line spawned is the last entry of
        // Data.self.deadLines, and it receives this rabbit through SetDeadMove.
        isDead = true;
        SetState(StateEnum.AttackEnd);

        //DeadLine
        GameObject obj = Data.self.objectPool.SetSpawn(Data.self.deadLines[Data.self.deadLines.Length - 1], myTF.position, Quaternion.identity);
        obj.GetComponent<DeadLine>().SetDeadMove(this);

    }
    protected override void Update()
    {
        base.Update();

        if (curAttackEnemy != null && !curAttackEnemy.isDead)
        {
            if (target == null)
            {
                // The marker is spawned once and then moved onto the enemy each frame. Once the
                // enemy is gone it stays where it was until OnDisable recycles it.
                target = Data.self.objectPool.SetSpawn(targetObj, myTF.position, Quaternion.identity);

            }
            target.transform.position = curAttackEnemy.myTF.position;

        }
    }


    public override void SetAnimParam(StateEnum stateEnum)
    {
        myAnimator.SetInteger("StateI", (int)stateEnum);
        curStateType = (StateEnum)stateEnum;
    }


    public override void FindAttackTarget()
    {
        //当前目标不在镜头外取消目标
        if (curAttackEnemy != null && !curAttackEnemy.GetBeInCamera())
        {
            curAttackEnemy = null;
        }

        //优先刷出来的
        if (curAttackEnemy != null && !curAttackEnemy.isDead)
        {
            return;
        }
        //1 过滤出来所有的镜头里目标(用两个list分出来地面和空中)
        List<Biont> skyBionts = Data.self.curSkyEnemyBionts;
        List<Biont> groundBionts = Data.self.curGroundEnemyBionts;
        float maXDis = foundMonsterDis;
        float curDis = 0;
        curAttackEnemy = null;


        if (curAttackEnemy == null)
        {
            ///优先找地面
            maXDis = foundMonsterDis;
            for (int i = 0; i < groundBionts.Count; i++)
            {
                if (groundBionts[i] && groundBionts[i].GetBeInCamera() && !groundBionts[i].isDead && groundBionts[i].isAwake && !groundBionts[i].BeInvincible && groundBionts[i].GetShootTarPos() != Vector3.zero)
                {
                    // Only the z gap counts as distance. The strict < keeps the first of equal
                    // candidates and rejects any at exactly foundMonsterDis. Example: a rabbit at
                    // z 10 with enemies at 14 and 7 gets gaps 4 and 3, so the enemy at 7 wins.
                    curDis = (groundBionts[i].myTF.position.z) - (myTF.position.z);

                    ///找最小的
                    if (Mathf.Abs(curDis) < maXDis)
                    {
                        maXDis = Mathf.Abs(curDis);
                        curAttackEnemy = groundBionts[i];
                    }
                }
            }

        }

        //地面没有目标时，攻击笼子
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.SmashCage && curAttackEnemy == null)
        {
            maXDis = foundMonsterDis;
            List<Biont> cageBionts = Data.self.curCages;

            for (int i = 0; i < cageBionts.Count; i++)
            {
                if (cageBionts[i] && cageBionts[i].GetBeInCamera() && !cageBionts[i].isDead && !cageBionts[i].BeInvincible)
                {
                    curDis = (cageBionts[i].myTF.position.z) - (myTF.position.z);
                    if (Mathf.Abs(curDis) < maXDis)
                    {
                        maXDis = Mathf.Abs(curDis);
                        curAttackEnemy = cageBionts[i];
                    }
                }
            }


        }

    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        //do nothing
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Shows the model's bomb again, and clears target so the next enemy spawns a fresh marker.
        bombObjNeedHide.SetActive(true);

        if (target != null)
        {
            Pool.SetRecycleOrDestroy(target);
        }
        target = null;

    }
}
