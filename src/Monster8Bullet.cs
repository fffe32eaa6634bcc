/*
 * Projectile that aims at the current player whenever it is enabled and flies straight, raycasting
 * one frame's travel ahead. On hitting the player, rabbit or scene layer, it spawns an optional
 * explosion with a sound, applies chapter-scaled damage with debuffTm to any Biont hit, and
 * recycles itself. SetTarget is public, so other code can re-aim it at any transform.
 */
using UnityEngine;

public class Monster8Bullet : MonoBehaviour
{
    private float curang;
    /// <summary>
    /// 飞行速度
    /// </summary>
    public float attackspeed;
    /// <summary>
    /// 飞行目标
    /// </summary>
    private Biont obj;
    /// <summary>
    /// 飞行目标方向
    /// </summary>
    private Vector3 targetDir;
    /// <summary>
    /// 伤害值
    /// </summary>
    public int attackhurtval;
    //是否启用黄色红眼睛
    public bool isnorattRed = false;
    //攻击力的增加值
    public int attacksadd;
    //伤害的方式
    public HurtType attacktype;
    //发射子弹音效
    public AudioClip flyAC;
    public AudioClip bomAC;
    //爆炸物体
    public GameObject bom;
    //角色的debuff控制buff的时间
    public float debuffTm = 1;
    void OnEnable()
    {
        //播放飞行音效
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        // Reads Data.self.CurPlayer directly, so a player must exist whenever the bullet is
        // enabled.
        SetTarget(Data.self.CurPlayer.myTF);
    }
    /// <summary>
    /// 设置飞行方向--针对普通攻击
    /// </summary>
    /// <param name="targetTF"></param>
    public void SetTarget(Transform targetTF)
    {
        // A missing target leaves the current rotation unchanged.
        if (!targetTF)
            return;
        ///找到方向
        targetDir = targetTF.position - transform.position;
        //找到和z轴的角度
        curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1));
        //判断方向
        Vector3 tpos = targetTF.position;
        if (tpos.y - transform.position.y < 0)
            curang = -curang;
        //旋转子弹
        transform.localEulerAngles = new Vector3(180 + (float)curang, 0, 0);
    }
    void Update()
    {
        RaycastHit Hit;
        if (Physics.Raycast(transform.position, transform.forward , out Hit, attackspeed * Tool.deltaTime))
        {
            Transform HitTF = Hit.transform;
            // Unlike the player-only checks, the scene layer also counts, so the bullet bursts on
            // scenery.
            if (HitTF.gameObject.layer == Data.self.playerLayer || HitTF.gameObject.layer == Data.self.RabbitLayer || HitTF.gameObject.layer == Data.self.sceneLayer)
            {
                //爆炸
                if (bom)
                {
                    Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity,null,true);
                    ///播放音效
                    SoundEffectMgr.self.SetPlayEffectAC(bomAC);
                }
                if (HitTF.gameObject.GetComponent<Biont>() != null)
                    HitTF.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + Data.self.GetChapterLv() * attacksadd, Vector3.zero, false, attacktype, debuffTm);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }
}
