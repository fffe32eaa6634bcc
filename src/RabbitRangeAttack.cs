/*
 * Applies one hit to the rabbit's current attack target each time the object is enabled, using the
 * rabbit's damage. An optional z-distance check can cancel the hit. Otherwise the first
 * beatEnemyData entry matching the enemy's type scales the damage and supplies the hurt type and
 * debuff time; with no match, the base damage and attackType are used.
 */
using UnityEngine;
using KV;
/// <summary>
/// 范围攻击力控制脚本
/// </summary>
public class RabbitRangeAttack : MonoBehaviour
{
    public HurtType attackType;
    public bool isThinkDis;                             //是否会计算和敌人的距离
    public float attackDis;                             //设置攻击范围
    public RabbitBase rb;                               //需要拿到RabbitBase脚本来获取攻击力
    public RabiitBeatEnmeyData[] beatEnemyData;         //克制敌人组数据
    // Use this for initialization
    void Awake()
    {

    }

    private void OnEnable()
    {
        bool isCanAttack = true;
        int damage = rb.GetDamage();
        Biont enemy = rb.curAttackEnemy;

        //敌人不为空
        if (enemy && !enemy.isDead)
        {
            if (isThinkDis)
            {
                Vector3 rabbitPosition = rb.myTF.position;
                // Only the z gap counts: attackDis 5, with the rabbit at z 0 and the enemy at z 6,
                // skips the hit.
                if (Mathf.Abs(rabbitPosition.z - enemy.myTF.position.z) > attackDis)
                {
                    isCanAttack = false;
                }
            }
        }

        if (isCanAttack)
        {
            //敌人不为空
            if (enemy && !enemy.isDead)
            {
                //设定是否克制敌人的标签
                bool isBeatEnemy = false;

                //找到要克制的敌人，执行伤害
                for (int i = 0; i < beatEnemyData.Length; i++)
                {
                    // The scaled damage is truncated by the int cast, so 101 × 1.25 = 126.25
                    // becomes 126.
                    if (enemy.biontType == beatEnemyData[i].enemyType)
                    {
                        //如果克制敌人，转为克制技能伤害
                        enemy.SetReceiveAttack((int)(damage * beatEnemyData[i].enemyDamageAdd), Vector3.zero, false, beatEnemyData[i].enemyHurtType, beatEnemyData[i].enemyDebuffTime);
                        isBeatEnemy = true;
                        break;
                    }
                }

                //若没有克制的敌人，全部按通用伤害处理
                if (!isBeatEnemy)
                {
                    enemy.SetReceiveAttack(damage, Vector3.zero, false, attackType);
                }
            }
        }

    }
}
