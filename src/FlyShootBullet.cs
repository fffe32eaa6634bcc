/*
 * Pooled bullet that fixes its damage, starts its path and aligns its x with FollowC each time it
 * is enabled, then advances that path every frame. When an Enemy- or FlyEnemy-tagged collider is
 * hit while Tool.CheckInCamera passes, it spawns a hit effect, applies damage to the ObjectBase
 * and recycles itself. On disable it restores the rotations saved in Awake, so reused instances
 * start from the prefab's orientation.
 */
using UnityEngine;

public class FlyShootBullet : MonoBehaviour {
    public Transform bulletTF;  //设置需要旋转的子对象
    public GameObject DeadEffect;   //设置死亡特效
    public HurtType hurtt;  //设置子弹伤害的类型
    private int attackDamage;    //攻击伤害值

    public BulletMovePath movePath;

    private Transform thisTF;
    private float distanceCamera;

    private Quaternion localRotation;   //旋转角度
    private Vector3 eulerAngles;    //旋转方向
    //设置是否抄袭自己走获取伤害值
    public bool isSelfDamege;
    [KV.VisibilityWithBool("isSelfDamege", false)]
    public int damageBase;   //伤害基础值 
    [KV.VisibilityWithBool("isSelfDamege", false)]
    public int damageAddWithLevel;
    private void Awake()
    {
        thisTF = transform;
        localRotation = bulletTF.localRotation;
        eulerAngles = thisTF.eulerAngles;
    }

    private void OnEnable()
    {
        // In self-damage mode damage comes from FollowC.GetDamage. If FollowC.self is missing,
        // attackDamage keeps its value from the previous use. Otherwise damage is the base plus
        // the T_Car level of FollowC's id times the per-level amount.
        if (isSelfDamege)
        {
            FollowC followC = FollowC.self;
            if (followC)
            {
                attackDamage = followC.GetDamage();
            }
        }
        else
        {
            int level = GameDataSave.GetLevel(RoleType.T_Car, FollowC.self.id);
            attackDamage = damageBase + damageAddWithLevel * level;   //获取等级后进行伤害加成
        }

        movePath.SetStartMove(thisTF);
        thisTF.position = new Vector3(FollowC.self.myTF.position.x, thisTF.position.y, thisTF.position.z);

        // The x distance to the main camera at spawn time; it is passed to Tool.CheckInCamera on
        // every hit test.
        distanceCamera = Mathf.Abs(thisTF.position.x - Camera.main.transform.position.x);
    }

    private void Update()
    {
        if (movePath != null)
            movePath.Update();
    }

    private void OnDisable()
    {
        if (bulletTF)
            bulletTF.localRotation = localRotation;

        thisTF.eulerAngles = eulerAngles;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Tool.CheckInCamera(thisTF, distanceCamera)) return;

        if (other.CompareTag("Enemy") || other.CompareTag("FlyEnemy"))
        {
            ObjectBase codeObj = other.gameObject.GetComponent<ObjectBase>();
            if (codeObj != null)
            {
                AddBulletEffect(codeObj);
                // The replacement writes the field, so a Null hurt type stays Red for this
                // instance on later pool reuses.
                if (hurtt == HurtType.Null) { 
                    hurtt = HurtType.Red;
                }
                codeObj.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);  //数值测试
            }
            // Recycled on any tagged hit, even when the collider has no ObjectBase.
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }

    private void AddBulletEffect(ObjectBase tfobj)
    {
        if (DeadEffect)
        {
            Vector3 pos = thisTF.position;
            pos = tfobj.GetDamagePosition(thisTF.position);
            GameObject Obj = Data.self.objectPool.SetSpawn(DeadEffect, pos);   //传出实例化子弹特效
            Obj.SetActive(true);
        }
    }
}
