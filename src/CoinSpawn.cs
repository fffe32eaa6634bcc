/*
 * Drops a trail of coins along a path, then drifts backward until its lifetime ends. On the first
 * Update with at least two path points, it creates a child MovePoint and tweens it along the path.
 * A coin is spawned at that point every CoinSpawnCd seconds. When the tween ends, the point is
 * destroyed and the spawner moves back along local z. It is registered with FlyShootModel while
 * enabled.
 */
using UnityEngine;
using DG.Tweening;

public class CoinSpawn : PathBase
{
    private Transform thisTF;
    
    public GameObject CoinObj;

    public float CoinSpawnCd;

    private float curCoinSpawnTime;

    private Transform movePointTF;
    private Tween moveTween;
    private bool isSpawnOver;
    public float moveSpeed;
    public float lifeTm;
    private float destoryTm;
    private float speed;
    private void Awake()
    {
        thisTF = transform;
    }
    private void OnEnable()
    {
        isSpawnOver = false;
        destoryTm = lifeTm + Tool.time;
        speed = moveSpeed;
        FlyShootModel.self.AddToCoinSpawn(this);
    }
    void Update()
    {
        if (pathPointTFs.Length <= 1)
            return;
        if (Tool.time >= destoryTm)
        {
            gameObject.SetActive(false);
            return;
        }
        if (isSpawnOver)
        {
            thisTF.Translate(Vector3.back * speed * Tool.deltaTime);
            return;
        }
        if (moveTween == null)
        {
            movePointTF = new GameObject("MovePoint").transform;
            movePointTF.SetParent(thisTF);
            moveTween = SetPathMove(movePointTF);
            moveTween.OnComplete(() =>
             {
                 Object.Destroy(movePointTF.gameObject);
                 moveTween = null;
                 isSpawnOver = true;
             });
        }
        else
        {
            if (curCoinSpawnTime <= Tool.time)
            {
                Data.self.objectPool.SetSpawn(CoinObj, movePointTF.position, Quaternion.identity, thisTF, true);
                curCoinSpawnTime = Tool.time + CoinSpawnCd;
            }
        }
    }
    public void SetDoubleSpeed(float speedAdd)
    {
        // speedAdd is a multiplier: 2 with moveSpeed 4 gives 8, while 0 or less restores
        // moveSpeed.
        speed = speedAdd > 0 ? speedAdd * moveSpeed : moveSpeed;
    }
    private void OnDisable()
    {
        FlyShootModel.self.RemoveFromCoinSpawn(this);
    }
}
