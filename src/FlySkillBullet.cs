/*
 * Bullet that moves at moveSpeed along its forward axis and deactivates once Tool.CheckInCamera
 * fails. The x distance to the main camera, recorded on enable, is passed to that check. When an
 * Enemy- or FlyEnemy-tagged collider is hit, it damages the Biont, if present, and recycles
 * itself. It then spawns deathTF at its position.
 */
using UnityEngine;

public class FlySkillBullet : MonoBehaviour {
    public float moveSpeed;   //设置子弹移动速度
    public int attackDamage;    //攻击伤害值
    public HurtType hurtt;  //设置子弹伤害的类型
    public GameObject deathTF;  //设置死亡预制体

    private Transform myTF;
    private float distanceCamera;

    private void Awake()
    {
        myTF = transform;
    }

    private void OnEnable()
    {
        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
    }

    void Update () {
        if (!Tool.CheckInCamera(myTF, distanceCamera))
        {
            gameObject.SetActive(false);
            return;
        }

        myTF.Translate(myTF.forward.normalized * moveSpeed * Tool.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Tool.CheckInCamera(myTF, distanceCamera)) return;

        if (other.CompareTag("Enemy") || other.CompareTag("FlyEnemy"))
        {
            Biont codeObj = other.gameObject.GetComponent<Biont>();
            if (codeObj != null)
            {
                // The replacement writes the field, so a Null hurt type stays Red for this
                // instance afterwards.
                if (hurtt == HurtType.Null) {
                    hurtt = HurtType.Red;
                }
                codeObj.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);  //数值测试
            }
            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
            Data.self.objectPool.SetSpawn(deathTF, myTF.position);
        }
    }
}
