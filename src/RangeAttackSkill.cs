/*
 * Each time it is enabled, hits the owner's current attack target once if that target exists and
 * is alive. When isThinkDis is set, the target must also be close enough along Z.
 */
using UnityEngine;

/// <summary>
/// 设置范围性攻击，攻击范围内的角色
/// </summary>
public class RangeAttackSkill : MonoBehaviour {
    public HurtType attackType; //受击动作
    public float debuffTm;      //减益持续时间
    public bool isThinkDis;     //是否考虑距离
    [KV.VisibilityWithBool("isThinkDis",true)]
    public float attackDis;     //攻击的范围

    public bool isSelfDamege;
    [KV.VisibilityWithBool("isSelfDamege",true)]
    public int damageBase;
    [KV.VisibilityWithBool("isSelfDamege",true)]
    public int damageAddWithLevel;

    Biont biont;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        bool isCanAttack = true;

        int damageDef = 0;
        if (isSelfDamege) {
            // Example: damageBase 10, damageAddWithLevel 5 and chapter level 3 give 25.
            damageDef = damageBase + damageAddWithLevel * Data.self.GetChapterLv();
        } else {
            damageDef = biont.GetDamage();
        }
        Biont selectObj = biont.attackTargetObj;
        if (selectObj && !selectObj.isDead) {
            if (isThinkDis) {
                Vector3 bioPos = biont.myTF.position;
                // Only the Z gap is compared; X and Y offsets are ignored.
                if (Mathf.Abs(bioPos.z - selectObj.myTF.position.z) > attackDis)
                {
                    isCanAttack = false;
                }
            }

            if (isCanAttack) {
                selectObj.SetReceiveAttack(damageDef, Vector3.zero, false, attackType, debuffTm,false);  //容器类攻击的伤害有施放者属性决定
            }
        }
    }
}
