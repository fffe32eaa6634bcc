/*
 * Deals damage when a collider on the enemy layer that has an Enemy component enters this trigger.
 * The damage scales with the current player's stored T_Sheep level.
 */
using UnityEngine;

public class BubbleBullet : MonoBehaviour{
    public int damageBase = 1;   //设置基础伤害值
    public int damageAddWithLevel = 1;   //设置每次增加的等级伤害值
    public HurtType hurtType = HurtType.HardHurt;   //设置伤害类型
    public float debuffTm; //设置debuff时间
    [CNName("设置死亡引导线", false)]
    public bool isUseDeadLine;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.enemyLayer) return;

        Enemy codeObj = other.gameObject.GetComponent<Enemy>();
        if (codeObj)
        {
            int level = GameDataSave.GetLevel(RoleType.T_Sheep, Data.self.CurPlayer.id);
            // Damage grows linearly with level. For example, a base of 1, 1 per level and level 3
            // give 1 + 1 * 3 = 4.
            int Damage = damageBase + damageAddWithLevel * level;   //获取等级后进行伤害加成
            codeObj.SetReceiveAttack(Damage, Vector3.zero, false, hurtType, debuffTm, isUseDeadLine);
        }
    }
}
