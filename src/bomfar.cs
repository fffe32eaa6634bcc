/*
 * A projectile that flies on its own once fired. With beTargetPlayer, on enable it aims at the
 * ground below itself, shifted to the player's z, and the Shoot coroutine flies it along an arc.
 * Otherwise SetShootTarget must be called after enabling: against a sky RabbitBase it flies
 * straight from Update, and against anything else it arcs to the ground at the parent's attack
 * target's z. On a player, scene or rabbit layer hit it spawns the blast and returns to the pool;
 * player and rabbit hits also deal damage and make the linked fox laugh.
 */
using UnityEngine;
using System;
using System.Collections;
//脱离父级的坦克炮弹
public class bomfar : MonoBehaviour
{
    public GameObject bomeffect;
    private Transform MyTF;
    private Vector3 tarPos;
    public float MoveSpeed;
    public int attackhurtval;
    /// <summary>
    /// e.g. attackhurtval 10 and attacksadd 2 at chapter level 3 deal 16.
    /// </summary>
    public int attacksadd;//每章建议增加的数值
    private float DistanceToTarget;
    public HurtType attacktype;
    public AudioClip bomAC;

    public AudioClip flyAC;
    //是否发射到默认方向 false情况下需要传入目标，SetShootTarget
    [CNName("自动锁定主角")]
    public bool beTargetPlayer = true;

    /// <summary>
    /// The Shoot loop runs while this is true; it is cleared once the projectile is within 0.5
    /// units of the target.
    /// </summary>
    private bool isMove = true;

    [NonSerialized]
    public  Monster5 monsterFox;
    public float debuffTm=1f;
    void Awake()
    {
        MyTF = transform;
    }
   
    void OnEnable()
    {
        SoundEffectMgr.self.SetPlayEffectAC(flyAC);
        if (beTargetPlayer)
        {
            // The target starts at the current position, and only its y and z change below, so x
            // stays the same.
            tarPos = MyTF.position; 
            RaycastHit hitInfo;
            // The target drops to the first scene-layer surface within 300 units below; with no
            // hit it aims 20 units down.
            if (Physics.Raycast(MyTF.position,-Vector3.up,out hitInfo,300,Data.self.sceneLayerMask))
            {
                tarPos.y = hitInfo.point.y;
            }
            else
            {
                tarPos.y -=  20;  
            }

            Player curplayer=Data.self.CurPlayer;
            
            // Without a living player the z stays its own, so the shot falls straight down.
            if (curplayer && !curplayer.isDead) tarPos.z = curplayer.transform.position.z;

            isMove = true;
            // The starting distance is kept to scale the arc's tilt in Shoot.
            DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
            StartCoroutine(Shoot());
        }
    }

    bool beLine;
    Vector3 targetDir;
    float curang = 0f;
    //OnEnable 之后调用 
    public void SetShootTarget(Biont parentObj , Biont targetTF)
    {
        if (beTargetPlayer) return;

        // Only a RabbitBase marked isSky gets a straight shot; any other target, or none, takes
        // the arc.
        if (targetTF != null && targetTF.GetComponent<RabbitBase>() && targetTF.GetComponent<RabbitBase>().isSky)
        {
            //发射直线
            beLine = true;
        }
        else
        {
            beLine = false;
        } 
        if (beLine)
        {
            if (!targetTF) return;
            targetDir = targetTF.bodyCenterV3 - transform.position;
            // The angle from -z to the target centre is unsigned (0 to 180); its sign comes from
            // whether the target lies below.
            curang = Vector3.Angle(targetDir, new Vector3(0, 0, -1)); 
            Vector3 tPos = targetTF.transform.position;
            if (tPos.y - transform.position.y < 0)
            {
                curang = -curang;
            }
            // e.g. a target straight along -z gives curang 0 and pitch 180, which turns forward to
            // -z, straight at it.
            transform.localEulerAngles = new Vector3(180 + curang, 0, 0);
        }
        else
        {
            tarPos = MyTF.position;
            RaycastHit hitInfo;
            if (Physics.Raycast(MyTF.position, -Vector3.up, out hitInfo, 300, Data.self.sceneLayerMask))
            {
                tarPos.y = hitInfo.point.y;
            }
            else
            {
                tarPos.y -= 20;
            }
            // The z comes from parentObj.attackTargetObj, not targetTF, so parentObj must be set
            // on this path.
            if (parentObj.attackTargetObj && !parentObj.attackTargetObj.isDead) tarPos.z = parentObj.attackTargetObj.transform.position.z;

            isMove = true;
            DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
            StartCoroutine(Shoot());
        }
    }

    IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = tarPos;
            MyTF.LookAt(targetPos);
            // The tilt eases from 45 degrees at launch to 0 at the target; e.g. at half the
            // starting distance the ratio 0.5 gives 22.5. Min keeps it at 45 if the shell is ever
            // farther away than at the start.
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
            // Pitching up by that angle after LookAt makes the path rise and then curve down; the
            // clamp limits it to 42.
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

            float currentDist = Vector3.Distance(MyTF.position, tarPos);

            if (currentDist < 0.5f)
            {
                isMove = false;
            }

            // The step is capped at the remaining distance, so the final frame lands on the target
            // instead of passing it.
            MyTF.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, currentDist));
            yield return null;
        } 
    }

    void Update()
    {
        // Only straight shots move here; arcing shots are moved by Shoot.
        if (!beLine) return;
        transform.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        // Scene hits only explode; player and rabbit layer hits also deal damage and trigger the
        // fox's laugh.
        if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.sceneLayer|| other.gameObject.layer == Data.self.RabbitLayer)
        {
            if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.RabbitLayer)
            {
                var b= other.gameObject.GetComponent<Biont>();
                if (b)
                {
                    // Damage grows with the chapter level as attackhurtval + attacksadd × level.
                    b.SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype, debuffTm);
                }

                if (monsterFox)
                {
                    monsterFox.SetLaugh();
                }
            }
            if (bomeffect)
            {
                Data.self.objectPool.SetSpawn(bomeffect, MyTF.position, Quaternion.identity, null, true);
                SoundEffectMgr.self.SetPlayEffectAC(bomAC);
            }
            // The shell leaves play here, and OnDisable then clears monsterFox, so a reused shell
            // does not make an earlier fox laugh.
            Pool.SetRecycleOrDestroy(this.gameObject);
        }
    }

    void OnDisable()
    {
        monsterFox = null;
    }
}
