/*
 * Spawns a volley of T3Missile objects from the object pool and then gives each one a target
 * point. OnEnable fires entries that have no delay at once and arms countdowns for the rest, which
 * Update decrements each frame. When every entry has spawned, SetBulletTarget runs once, waits
 * skyWaitTm while the missiles climb, and spreads them over the enemies inside the camera's z
 * range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class T3MissileCreat : MonoBehaviour
{
    /// <summary>
    /// 生成点
    /// </summary>
    private Transform CreatPointTF;
    /// <summary>
    /// 生成朝向
    /// </summary>
    public Vector3 CreatRotate;
    public float skyWaitTm;
    /// <summary>
    /// 设置生成的子弹
    /// </summary>
    public Spawn[] spawns;


    /// <summary>
    /// Holds the missiles spawned during the current enable; its count reaching spawns.Length is
    /// the signal to assign targets.
    /// </summary>
    private List<GameObject> CreatBullet = new List<GameObject>();
    private List<Biont> enemyList = new List<Biont>();
    private bool isAlreadSetTarget;

    void Awake()
    {
        CreatPointTF = transform;
    }

    void OnEnable()
    {
        CreatBullet.Clear();
        isAlreadSetTarget = false;

        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].delayTime > 0)
            {
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                SetSpawn(spawns, i);
            }
        }
    }

    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Tool.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }

        // isAlreadSetTarget limits the coroutine to one start per enable.
        if (CreatBullet.Count == spawns.Length && !isAlreadSetTarget)
        {
            StartCoroutine(SetBulletTarget());
            isAlreadSetTarget = true;
        }
    }

    void SetSpawn(Spawn[] spawns, int index)
    {
        // addPointLocalV3 is added to the world position without being rotated; the rotation is
        // the creator's rotation followed by the CreatRotate euler offset.
        GameObject bullet = Data.self.objectPool.SetSpawn(spawns[index].Objs,
            spawns[index].addPointLocalV3 + CreatPointTF.position, CreatPointTF.rotation * Quaternion.Euler(CreatRotate));
        CreatBullet.Add(bullet);
    }

    IEnumerator SetBulletTarget()
    {
        yield return new WaitForSeconds(skyWaitTm);

        enemyList.Clear();

        enemyList.AddRange(Data.self.curGroundEnemyBionts);

        enemyList.AddRange(Data.self.curSkyEnemyBionts);

        for (int i = enemyList.Count - 1; i >= 0; i--)
        {
            //若怪物不在视角内，则剔除
            if (!CameraMgr.self.IsInCameraView(enemyList[i].myTF.position.z))
            {
                enemyList.RemoveAt(i);
            }
        }

        // Targets are split by visible enemy count. With none, each missile aims one unit forward
        // of itself; with one, all aim at it; with two, missiles 0-1 and 2-3 go to enemies 0 and
        // 1; with three, missiles go to 0, 1, 2, 2.
        switch (enemyList.Count)
        {
            case 0:
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(CreatBullet[i].transform.position+Vector3.forward, i);
                }
                break;
            case 1:
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position, i);
                }
                break;
            // Cases 2 and 3 address four missiles, so spawns needs at least four entries for them.
            case 2:
                CreatBullet[0].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position, 0);
                CreatBullet[1].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position, 1);
                CreatBullet[2].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position, 2);
                CreatBullet[3].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position, 3);
                break;
            case 3:
                CreatBullet[0].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position, 0);
                CreatBullet[1].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position, 1);
                CreatBullet[2].GetComponent<T3Missile>().SetTarget(enemyList[2].myTF.position, 2);
                CreatBullet[3].GetComponent<T3Missile>().SetTarget(enemyList[2].myTF.position, 3);
                break;
            default:
                // With four or more enemies, missile i takes the position enemy i has now, which
                // needs at least as many visible enemies as missiles.
                for (int i = 0; i < CreatBullet.Count; i++)
                {
                    CreatBullet[i].GetComponent<T3Missile>().SetTarget(enemyList[i].myTF.position, i);
                }
                break;
        }
    }

    void Update()
    {
        SetCheckDelaySpawn();
    }

    [System.Serializable]
    public class Spawn
    {
        public GameObject Objs;
        public float delayTime;
        /// <summary>
        /// Countdown state for the current enable; it is kept out of serialization so it is not
        /// saved with the component.
        /// </summary>
        [System.NonSerialized]
        public float curDelayTime;

        public Vector3 addPointLocalV3;
    }
}
