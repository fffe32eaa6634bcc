/*
 * Projectile that, on enable, aims at FollowC.self or else the current player by pitching around
 * x, then flies straight. Each frame it raycasts exactly one frame's travel ahead. When the ray
 * hits the player or rabbit layer, it spawns an optional explosion, applies chapter-scaled damage
 * to any Biont there and recycles itself. Unlike the other bullets, it plays no sounds.
 */
using UnityEngine;

public class Monster9Bullet : MonoBehaviour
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
    public GameObject bom;

    void OnEnable()
    {
        /// 查找主角位置
        if (FollowC.self)
        {
            obj = FollowC.self;
        }
        else if (Data.self.CurPlayer)
        {
            obj = Data.self.CurPlayer;
        }
        //如果找不到位置就不执行
        if (!obj)
            return;
        ///找到方向
        targetDir = obj.transform.position - transform.position;
        //找到和z轴的角度
        curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1));
        //判断方向
        Vector3 tpos = obj.transform.position;
        // The sign of the angle comes from whether the target is below, since Vector3.Angle only
        // returns 0 to 180.
        if (tpos.y - transform.position.y < 0)
            curang = -curang;
        //旋转子弹
        transform.localEulerAngles = new Vector3(180 + (float)curang, 0, 0);
    }
    void Update()
    {
        RaycastHit Hit;
        if (Physics.Raycast(transform.position, transform.forward, out Hit, attackspeed * Tool.deltaTime))
        {
            Transform HitTF = Hit.transform;
            // Scenery and other layers do not stop this bullet; it keeps flying through them.
            if (HitTF.gameObject.layer == Data.self.playerLayer  || HitTF.gameObject.layer == Data.self.RabbitLayer)
            {
                //爆炸
                if (bom)
                {
                    Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity,null,true);
                }
                if (HitTF.gameObject.GetComponent<Biont>() != null)
                    HitTF.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + Data.self.GetChapterLv() * attacksadd, Vector3.zero, false, attacktype);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }
    void onDisable()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {

    }
}
