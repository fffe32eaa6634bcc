/*
 * Pooled coin that the player collects by touching it, or that a magnet pulls in. OnEnable resets
 * its physics and registers it as attractable. StartAttract switches it from falling to flying
 * toward the player's body centre in Update. Collection recycles it through Pool and shows a coin
 * UI popup, and OnDisable unregisters it.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SceneCoin : MonoBehaviour,IAttract
{
    public int addNum;
    public GameObject deadEffect;
    public AudioClip deadAuido;
    private bool isTrigger = false;
    private Rigidbody thisRigidbody;
    private BoxCollider boxCollider;
    private bool IsCanCoinMove;
    
    public float speed = 30;
    
    public void Awake()
    {
        thisRigidbody = GetComponent<Rigidbody>();
        boxCollider = GetComponent<BoxCollider>();
    }

    /// <summary>
    /// Runs on every reuse from the pool, so all flags and physics are reset here rather than only
    /// in Awake.
    /// </summary>
    public void OnEnable()
    {
        isTrigger = false;
        IsCanCoinMove = false;
        boxCollider.enabled = true;
        boxCollider.isTrigger = true;
        thisRigidbody.useGravity = true;
        Data.self.AddToAttract(this);
        thisRigidbody.velocity=Vector3.zero;
    }
    
    public void Update()
    {
        if (Data.self.CurPlayer == null)
        {
            return;
        }
        if (IsCanCoinMove)
        {
            // With speed 30 and a 0.02 s frame, the coin moves at most 0.6 units toward the player
            // per frame and never overshoots.
            transform.position = Vector3.MoveTowards(transform.position, Data.self.CurPlayer.bodyCenterV3, speed * Tool.deltaTime);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.playerLayer&&!isTrigger)
        {
            isTrigger = true;
            //特效，声音
            if (deadEffect)//播放死亡特效
            {
                Data.self.objectPool.SetSpawn(deadEffect, transform.position, Quaternion.identity);
            }
            //死亡声音
            if (deadAuido)
            {
                SoundEffectMgr.self.SetPlayEffectAC(deadAuido);
            }
            Pool.SetRecycleOrDestroy(gameObject);
            UIDebuff.SetUIDebuff(Data.self.CurPlayer.myTF,UIDebuff.DebuffType.大金币, 0);
        }
    }
    
    public void SetBeAttract()
    {
        Data.self.RemoveFromAttract(this);//将金币移除磁铁在吸附列表
        Pool.SetRecycleOrDestroy(gameObject);//销毁吸到的物体
        UIDebuff.SetUIDebuff(Data.self.CurPlayer.myTF,UIDebuff.DebuffType.大金币, 0);
    }

    public Vector3 GetPos()
    {
        return transform.position;
    }

    public void SetDouble(float speedAdd)
    {
    }

    public void StartAttract(bool start)
    {
        // A coin outside the camera view along z is recycled instead of flying in.
        if (!CameraMgr.self.IsInCameraView(transform.position.z))
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }
        // While the coin is attracted, gravity and the box collider are off, so it cannot fall and
        // OnTriggerEnter cannot fire; passing false restores both.
        thisRigidbody.useGravity = !start;
        IsCanCoinMove = start;
        boxCollider.enabled = !start;
    }

    public void OnDisable()
    {
        Data.self.RemoveFromAttract(this);
    }
}
