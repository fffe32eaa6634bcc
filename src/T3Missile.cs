/*
 * Drives a missile that climbs, aims, hovers and then flies straight at a target point, dealing
 * level-scaled damage when it touches an enemy. Update climbs at StartFlySpeed to the height set
 * in OnEnable, then takes a target from SetTarget or from its own CheckTrackerTarget and tweens
 * its pitch through AimTarget. When the tween ends it hovers for stopDelayTM while re-aiming, then
 * flies at EndFlySpeed. Missiles share the Biont BeTrackered flag so they spread over enemies, and
 * each missile clears the flag it set on disable, re-enable or hit.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;

public class T3Missile : MonoBehaviour
{
    public GameObject DeadEffect;
    /// <summary>
    /// 飞行高度
    /// </summary>
    public float FlyHeight;
    /// <summary>
    /// 起飞速度
    /// </summary>
    public float StartFlySpeed;
    /// <summary>
    /// 俯冲速度
    /// </summary>
    public float EndFlySpeed;
    /// <summary>
    /// 旋转时间
    /// </summary>
    public float rotateTm;
    /// <summary>
    /// 停滞时间
    /// </summary>
    public float stopDelayTM;
    /// <summary>
    /// 伤害
    /// </summary>
    public int damage;
    /// <summary>
    /// 每升一级加攻击力
    /// </summary>
    public int damageAddWithLevel;
    /// <summary>
    /// 伤害类型
    /// </summary>
    public HurtType hurtType;
    /// <summary>
    /// 控制时间
    /// </summary>
    public float debuffTm;
    public bool isSetDeadLine;
    public bool BeTrackerTarget;

    public AudioClip DeadAudioClip;
    private bool beShowDeadAudioClip = true;

    public bool isGroundDead;

    private float tempFlyHigh;
    private Transform MyTF;
    public Vector3 TargetPos;
    private bool isFindTarget;
    private bool isRotate;
    private bool isSetTarget;
    private float curStopDelyTM;

    private int damageValue;
    private Biont TargetEnemy;

    private static int Index;

    void Awake()
    {
        MyTF = transform;
    }

    void OnEnable()
    {
        isFindTarget = false;
        isRotate = false;
        isSetTarget = false;
        curStopDelyTM = stopDelayTM;

        // The climb target is FlyHeight above the spawn point; Update treats being within 0.5
        // units of it as reached.
        tempFlyHigh = MyTF.position.y + FlyHeight;
        beShowDeadAudioClip = true;

        // Example: damage 100 and damageAddWithLevel 20 at car level 3 give 160.
        damageValue = damage + damageAddWithLevel * GameDataSave.GetLevel(RoleType.T_Car, Data.self.curCarI);
        
        // A lock left from a previous activation is released so that enemy can be chosen again.
        if (TargetEnemy)
        {
            TargetEnemy.BeTrackered = false;
        }
        TargetEnemy = null;
    }

    void OnDisable()
    {
        if (TargetEnemy)
        {
            TargetEnemy.BeTrackered = false;
        }
        TargetEnemy = null;
    }

    public void SetStopDelayTM(float stoptm,bool isFollowPlayer = false)
    {
        stopDelayTM = stoptm;
        curStopDelyTM = stopDelayTM;
    }

    public void SetTarget(Vector3 target,int index)
    {
        TargetPos = target;
        isSetTarget = true;
        Index = 0;
    }

    void AimTarget()
    {
        // Without a target, the pitch is 0 or 180 depending on player facing. Vector3.Angle is
        // unsigned, so it is negated for targets above or level; because a positive x rotation
        // tilts forward downward, this pitches the nose up.
        float vaule = Data.self.CurPlayer.IsLookRight ? 0 : 180;
        if (TargetPos != Vector3.zero)
        {
            vaule = Vector3.Angle(Vector3.forward, TargetPos - MyTF.position);
            vaule = TargetPos.y >= MyTF.position.y ? -vaule : vaule;
        }
        MyTF.DORotate(new Vector3(vaule, 0, 0), rotateTm).OnComplete(() =>
        {
            isRotate = true;
        });
    }

    void Update()
    {
        // Leaving the camera's z range hands the object to Pool.SetRecycleOrDestroy, though the
        // rest of this frame's Update still runs.
        if(!CameraMgr.self.IsInCameraView(MyTF.position.z))
            Pool.SetRecycleOrDestroy(gameObject);

        if (!isRotate)
        {
            Vector3 v3 = MyTF.position;
            // Below cruise height it moves along its facing; once there it stops translating and
            // waits. It aims only after a target has been set, and isFindTarget limits AimTarget
            // to one call.
            if (Mathf.Abs(v3.y - tempFlyHigh) > 0.5f)
            {
                MyTF.Translate(Vector3.forward * StartFlySpeed * Tool.deltaTime);
            }
            else
            {
                if(BeTrackerTarget)
                    CheckTrackerTarget();

                if (!isFindTarget && isSetTarget)
                {
                    AimTarget();
                    isFindTarget = true;
                }
            }

            // Adding the player's z speed carries the missile along with the moving player while
            // it climbs.
            if (Data.self.CurPlayer != null && Data.self.CurPlayer.isMove)
            {
                MyTF.position += new Vector3(0f, 0f, Data.self.CurPlayer.curMoveSpeed * Tool.deltaTime);
            }
        }
        else
        {
            if (curStopDelyTM > 0)
            {
                curStopDelyTM -= Tool.deltaTime;

                if (Data.self.CurPlayer != null && Data.self.CurPlayer.isMove)
                {
                    MyTF.position += new Vector3(0f, 0f, Data.self.CurPlayer.curMoveSpeed * Tool.deltaTime);
                }

                float vaule = Data.self.CurPlayer.IsLookRight ? 0 : 180;

                // Later SetTarget calls can replace TargetPos, so the hover phase keeps turning
                // toward the newest point.
                if (TargetPos != Vector3.zero)
                {
                    vaule = Vector3.Angle(Vector3.forward, TargetPos - MyTF.position);
                    vaule = TargetPos.y >= MyTF.position.y ? -vaule : vaule;

                    MyTF.rotation = Quaternion.Euler(new Vector3(vaule, 0, 0));
                }
                return;
            }
            // After the hover it never steers again and keeps flying along its last heading.
            MyTF.Translate(Vector3.forward * EndFlySpeed * Tool.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == Data.self.enemyLayer)
        {
            Biont tempBiont = other.GetComponent<Biont>();
            // Only the locked enemy registers a hit; a missile with no TargetEnemy hits
            // any enemy.
            if (tempBiont!= null && (TargetEnemy == null || TargetEnemy == tempBiont))
            {
                Data.self.objectPool.SetSpawn(DeadEffect, MyTF.position);

                Pool.SetRecycleOrDestroy(gameObject);

                tempBiont.SetReceiveAttack(damageValue, Vector3.zero, false, hurtType, debuffTm, isSetDeadLine);

                if (DeadAudioClip && beShowDeadAudioClip)
                {
                    Index++;
                    SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
                }
                if(TargetEnemy)
                {
                    TargetEnemy.BeTrackered = false;
                }
            }
        }
        else if(other.gameObject.layer == Data.self.sceneLayer)
        {
            // Hitting scene geometry only spawns the effect; the missile itself is left active.
            if(isGroundDead && DeadEffect)
            {
                Data.self.objectPool.SetSpawn(DeadEffect, MyTF.position);
            }
        }
    }

    IEnumerator ShowDeadAudioClip()
    {
        beShowDeadAudioClip = false;
        yield return new WaitForSeconds(1);
        beShowDeadAudioClip = true;
    }

    void CheckTrackerTarget()
    {
        if (TargetEnemy)
            return;

        List<Biont> curMonsters = new List<Biont>();
        curMonsters.AddRange(Data.self.curGroundEnemyBionts);
        curMonsters.AddRange(Data.self.curSkyEnemyBionts);

        for (int i = curMonsters.Count - 1; i >= 0; i--)
        {
            // Enemies that are out of view or dead are dropped. Enemies already locked by another
            // missile are dropped only while more than two candidates remain in the list at that
            // step.
            if (!CameraMgr.self.IsInCameraView(curMonsters[i].myTF.position.z) || (curMonsters.Count>2&&curMonsters[i].BeTrackered)|| curMonsters[i].isDead)
                curMonsters.RemoveAt(i);
        }

        if (curMonsters.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, curMonsters.Count);

            TargetEnemy = curMonsters[index];

            TargetEnemy.BeTrackered = true;

            SetTarget(TargetEnemy.bodyCenterV3, 0);
        }
        else
        {
            // When there is no candidate, a zero target still sets isSetTarget, so the missile
            // aims by player facing.
            SetTarget(Vector3.zero, 0);
        }
    }
}
