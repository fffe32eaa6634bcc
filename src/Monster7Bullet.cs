/*
 * Straight-flying projectile. On enable it plays its flight sound and, unless isForEye is set,
 * aims at FollowC.self or else the current player by pitching around x. Each frame it raycasts
 * ahead by exactly this frame's travel distance. If the ray hits the player or rabbit layer, it
 * damages any Biont there and recycles itself; then it moves forward.
 */
using UnityEngine;

public class Monster7Bullet : MonoBehaviour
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
    //攻击力的增加值
    public int attacksadd;
    //伤害的方式
    public HurtType attacktype;
	//发射子弹音效
	public AudioClip flyAC;
    public bool isForEye;
    void OnEnable()
    {
        //播放飞行音效
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        // With isForEye set, no aiming happens and the bullet keeps its spawn rotation.
        if (isForEye)
            return;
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
        // Vector3.Angle has no sign, so the sign comes from whether the target is below.
        if (tpos.y - transform.position.y < 0)
            curang = -curang;
        //旋转子弹
        transform.localEulerAngles = new Vector3(180 + (float)curang, 0, 0);
    }
    RaycastHit Hit;
    Transform HitTF;
    void Update()
    {
        // The ray length matches this frame's movement, so the bullet cannot pass through a target
        // between frames. Hits on other layers do not stop it.
        if (Physics.Raycast(transform.position, transform.forward, out Hit, attackspeed * Tool.deltaTime))
        {
            HitTF = Hit.transform;
            if (HitTF.gameObject.layer == Data.self.playerLayer || HitTF.gameObject.layer == Data.self.RabbitLayer)
            {
                if (HitTF.gameObject.GetComponent<Biont>() != null)
                    HitTF.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + Data.self.GetChapterLv() * attacksadd, Vector3.zero, false, attacktype);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    }
}
