/*
 * A pooled projectile that, shortly after being enabled, picks a landing point and flies to it.
 * The landing point is the ground found by a downward raycast, or 20 units lower if nothing is
 * hit, moved along Z by MoveDistanceZ toward the side the current player faces. It flies there
 * either by homing toward a spawned marker or by a two-part DOTween arc. It is recycled when it
 * touches the scene layer, or by a delayed call set for 3. Disabling it kills its tweens and hides
 * the marker.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class FollowTSkillBullet : MonoBehaviour
{
    public GameObject DeadEffect;

    private Transform MyTF;

    private Vector3 tarPos;

    //移动速度
    public float MoveSpeed;
    //沿Z轴移动距离
    public float MoveDistanceZ;
    //移动时长
    [KV.VisibilityWithBool("isUseReal", false)]
    public float MoveTm;
    //沿Y轴移动距离
    [KV.VisibilityWithBool("isUseReal", false)]
    public float MoveDistanceY;

    private float DistanceToTarget;

    //是否用真实飞行
    public bool isUseReal;
    //是否加速
    public bool isHaveSpeedAdd = false;

    private float tempSpeed;
    public AudioClip DeadAudioClip;
    public GameObject bulletTarget;
    private Transform targetPosTF;
    private bool isMove = true;
    void Awake()
    {
        MyTF = transform;
    }

    void OnEnable()
    {
        Tool.SetCoroutine(this, () =>
        {
            if (!isHaveSpeedAdd)
            {
                // Without acceleration the bullet starts at full speed; with it, it starts at 10
                // and Update raises it.
                tempSpeed = MoveSpeed;
            }
            else
            {
                tempSpeed = 10f;
            }
            SetMove();
        }, 0.01f);
    }

    IEnumerator Shoot()
    {
        while (isMove)
        {
            Vector3 targetPos = targetPosTF.position;

            MyTF.LookAt(targetPos);

            // The tilt shrinks as the bullet closes in: halfway along, the ratio is 0.5, so the
            // angle is 22.5 degrees.
            float angle = Mathf.Min(1, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
            // Min caps the angle at 45, and Clamp limits it to 42 degrees of upward pitch on top
            // of LookAt, which gives a curved approach.
            MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);
            float currentDist = Vector3.Distance(MyTF.position, targetPos);

            if (currentDist < 0.5f)
            {
                isMove = false;
            }
            // Capping the step at currentDist stops it overshooting the marker on a long frame.
            MyTF.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));
            yield return null;
        }
    }

    void PathMove()
    {
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            // The second half drops back to the ground height, so the peak is MoveDistanceY above
            // the start at MoveTm/2.
            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);
        });
        MyTF.DOMoveZ(tarPos.z, MoveTm);
    }

    void Update()
    {
        if (tempSpeed < MoveSpeed)
        {
            // Speed rises by 80 per second, so going from 10 to 50 takes 0.5 seconds.
            tempSpeed += 80 * Time.deltaTime;
        }
    }
    void OnTriggerEnter(Collider other)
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
    public void SetCtrolMove(float speed,float moveZ)
    {
        MoveSpeed = speed;
        MoveDistanceZ = moveZ;
    }
    public void SetMove()
    {
        tarPos = MyTF.position;

        RaycastHit hitInfo;
        if (Physics.Raycast(MyTF.position, -Vector3.up, out hitInfo, 300, (int)Data.self.sceneLayerMask))
        {
            tarPos.y = hitInfo.point.y;
        }
        else
        {
            tarPos.y = tarPos.y - 20;
        }
        tarPos.z = tarPos.z + (Data.self.CurPlayer.IsLookRight ? MoveDistanceZ : -MoveDistanceZ);
        isMove = true;
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        if (isUseReal)
        {
            targetPosTF = Data.self.objectPool.SetSpawn(bulletTarget, tarPos, Quaternion.identity).transform;
            StartCoroutine(Shoot());
        }
        else
        {
            PathMove();
        }
        Tool.SetCoroutine(this, () =>
        {
           Pool.SetRecycleOrDestroy(gameObject);
        }, 3);
    }

    void OnDisable()
    {
        MyTF.DOKill();
        // The marker exists only on the isUseReal path, hence the null check.
        if (targetPosTF!=null)
        {
            targetPosTF.gameObject.SetActive(false);
        }
    }
}
