/*
 * Pulls enemies in and damages them on a fixed interval while active. OnEnable sets damage from
 * the player's level, empties the capture list and starts a sound. OnTriggerEnter captures enemies
 * that accept being pulled and hits the others once. Update hits every captured enemy each
 * attackCD, and OnDisable releases them all and stops the sound.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 旋风控制脚本
/// </summary>
public class Tornado : MonoBehaviour
{
    List<Enemy> attractEnemies = new List<Enemy>();                                 //吸引敌人列表
    int damage;
    public int damageBase;
    public int damageAddWithLevel;
    public float attackCD = 1f;
    float attackTm;

    public Transform MiddleCenterTF;

    public AudioClip tornadoAC;

    //激活物体时赋予物体信息
    private void OnEnable()
    {
        int level = GameDataSave.GetLevel(RoleType.T_Car, Data.self.CurPlayer.id);
        // Damage grows linearly with level: base 10 plus 5 per level gives 25 at level 3.
        damage = damageBase + damageAddWithLevel * level;

        attractEnemies.Clear();

        // A timer of 0 makes the first Update deal damage as soon as Tool.time reaches it, then
        // again every attackCD.
        attackTm = 0.0f;
        SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC(tornadoAC, true, AudioClipScene.Game);
    }

    //持续调用游戏对象伤害
    void Update()
    {
        if (Tool.time >= attackTm)
        {
            attackTm = attackCD + Tool.time;
            SetDamage();
        }
    }

    /// <summary>
    /// 触发器事件检测是否有需要吸取的敌人
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.enemyLayer)
        {
            return;
        }

        var enemy = other.GetComponent<Enemy>();
        if (enemy == null)
        {
            //Boss特殊计算
            var bossFly = other.GetComponent<BossFly>();
            if (bossFly)
            {
                bossFly.SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, true);
            }
            return;
        }

        // Repeated trigger contacts are skipped, so a captured enemy is hit only by the timed
        // SetDamage, not again here.
        if (attractEnemies.Contains(enemy))
        {
            return;
        }

        if (enemy.GetIsCanBeAdsorption(this))
        {
            attractEnemies.Add(enemy);
        }
        else
        {
            enemy.SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, true);
        }
    }

    //取消对所有物体的吸取
    private void OnDisable()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetOverAdsorption();
        }

        SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(tornadoAC);
    }

    //对敌人进行攻击
    void SetDamage()
    {
        for (int i = 0; i < attractEnemies.Count; i++)
        {
            attractEnemies[i].SetReceiveAttack(damage, Vector3.zero, false, HurtType.NON, 0f, true);
        }
    }


}
