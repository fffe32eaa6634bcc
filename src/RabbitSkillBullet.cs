/*
 * Moves a pooled skill bullet from its spawn point to a ground point ahead of its rabbit, and
 * recycles it on hitting scenery. On enable, a callback given to Tool.SetCoroutine sets the start
 * speed and calls SetMove. SetMove finds the target and either homes in on a spawned marker in the
 * Shoot coroutine or arcs there with DOTween in PathMove. SetRabbbit must have supplied a rabbit
 * by then, since SetMove reads its facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using KV;

/// <summary>
/// 兔子技能实体子弹
/// </summary>
public class RabbitSkillBullet : MonoBehaviour
{
    public GameObject DeadEffect;
    public float MoveSpeed;
    public float MoveDistanceZ;
    private Transform MyTF;
    private Vector3 tarPos;
    [VisibilityWithBool("isUseReal", false)]
    public float MoveTm;
    [VisibilityWithBool("isUseReal", false)]
    public float MoveDistanceY;
    float DistanceToTarget;

    public bool isUseReal;                                              //是否需要真开火
    public bool isHaveSpeedAdd;                                         //是否有加速场景（有无限开火的能力时使用）
    float tempSpeed;

    public AudioClip DeadAudioClip;

    //私有控制物体
    bool isMove = true;

    //自身追踪用物体
    public GameObject bulletTarget;
    Transform targetPosTF;

    RabbitBase rb;
    // Use this for initialization
    void Awake()
    {
        MyTF = transform;
    }

    private void OnEnable()
    {
        Tool.SetCoroutine(this, () =>
        {
            if (!isHaveSpeedAdd)
            {
                tempSpeed = MoveSpeed;
            }
            else
            {
                tempSpeed = 10;
            }
            SetMove();
        }, 0.01f);
    }

    IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = targetPosTF.position;

            // Look at the Target
            MyTF.LookAt(targetPos);

            // Angle Modifier
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
            // The upward pitch offset shrinks with the remaining share of the start distance. It
            // starts at the 42-degree clamp, is 22.5 degrees halfway and reaches 0 at the target,
            // which curves the path.
            MyTF.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0);

            // Move projectile to the position
            float currentDist = Vector3.Distance(MyTF.position, targetPos);

            if (currentDist < 0.5f)
            {
                isMove = false;
            }

            // The step never exceeds the remaining distance, and the loop ends on the frame the
            // bullet gets within 0.5.
            MyTF.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));

            yield return null;
        }
    }

    void PathMove()
    {
        // Rises MoveDistanceY over the first half of MoveTm and falls to the target height over
        // the second half, while z moves over the whole time. MoveSpeed plays no part in this
        // path.
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);
        });
        MyTF.DOMoveZ(tarPos.z, MoveTm);
    }
    private void Update()
    {
        // With isHaveSpeedAdd the speed starts at 10 and grows by 80 per second up to about
        // MoveSpeed, so 50 is reached after 0.5 s.
        if (tempSpeed < MoveSpeed)
        {
            tempSpeed += 80 * Time.deltaTime;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            Data.self.objectPool.SetSpawn(DeadEffect, MyTF.position, Quaternion.identity);
            Pool.SetRecycleOrDestroy(gameObject);
            if (DeadAudioClip)
            {
                SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
            }
        }
    }

    //需要的特殊cereate组件
    public void SetCtrolMove(float speed, float moveZ)
    {
        MoveSpeed = speed;
        MoveDistanceZ = moveZ;
    }

    public void SetMove()
    {
        tarPos = MyTF.position;
        RaycastHit hit;
        // The target is the ground below the spawn point within 300 units, or 20 below it if
        // nothing is hit. It is then shifted MoveDistanceZ along z toward the rabbit's facing.
        if (Physics.Raycast(MyTF.position, -Vector3.up, out hit, 300, Data.self.sceneLayerMask))
        {
            tarPos.y = hit.point.y;
        }
        else
        {
            tarPos.y -= 20;
        }

        tarPos.z = tarPos.z + (!rb.IsLookRight ? -MoveDistanceZ : MoveDistanceZ);
        isMove = true;
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);

        if (isUseReal)
        {
            targetPosTF = Data.self.objectPool.SetSpawn(bulletTarget, tarPos, Quaternion.identity).gameObject.transform;
            //用斜向目标
            StartCoroutine(Shoot());
        }
        else
        {
            //用抛物线移动
            PathMove();
        }

        Tool.SetCoroutine(this, () =>
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }, 3);

    }

    private void OnDisable()
    {
        MyTF.DOKill();
        if(targetPosTF != null)
        {
            targetPosTF.gameObject.SetActive(false);
        }
    }
    public void SetRabbbit(RabbitBase rabbit)
    {
        rb = rabbit;
    }
}
