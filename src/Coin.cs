/*
 * A collectable coin that homes onto the player and pays out on contact or when attracted. While
 * enabled it is on Data's attract list. Update moves it toward the player's body centre once
 * IsCanCoinMove is set, either by player proximity along z or by StartAttract. CoinExplode and
 * CoinDropDown scatter it with tweens and set stayForMove, which holds off the proximity check
 * until MoveTm seconds pass. A silver coin adds 1, a gold coin 3.
 */
using UnityEngine;
using DG.Tweening;
using KV;

public class Coin : MonoBehaviour, IAttract
{
    public CoinEnum _coinEnum;
    private Transform thisTF;
    public AudioClip coinAC;
    private bool IsCanCoinMove = false;
    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;
    private Rigidbody thisRigidbody;
    private BoxCollider boxCollider;
    public bool beShowUIDebuff;

    public float MoveTm = 1f;
    public float speed = 30;
    public float attractDis = 5;
    [CNName("金币提示间隔时间")]
    public float delayIntervalTM = 0.5f;

    public enum CoinEnum
    {
        GoldCoin,
        SilverCoin,
    }

    private void Awake()
    {
        thisTF = transform;
        thisRigidbody = GetComponent<Rigidbody>();
        boxCollider = GetComponent<BoxCollider>();
    }
    private void OnEnable()
    {
        // Pooled coins are reused, so every movement flag is reset here. In fly mode the collider
        // is a trigger and gravity is off, so pickup arrives through OnTriggerEnter instead of
        // OnCollisionEnter.
        IsCanCoinMove = false;
        stayForMove = false;
        boxCollider.enabled = true;
        boxCollider.isTrigger = Data.self.beFlyModel;
        thisRigidbody.useGravity = !Data.self.beFlyModel;
        Data.self.AddToAttract(this);
        thisRigidbody.velocity = Vector3.zero;
    }

    private void Update()
    {
        if (Data.self.CurPlayer == null)
            return;
        if (IsCanCoinMove)
        {
            thisTF.position = Vector3.MoveTowards(thisTF.position, Data.self.CurPlayer.bodyCenterV3, speed * Tool.deltaTime);
        }
        else
        {
            // In fly mode only StartAttract can start homing; the distance check below is skipped.
            if (Data.self.beFlyModel)
                return;
            if (stayForMove)
            {
                tempWaitTm += Tool.deltaTime;
                if (tempWaitTm >= MoveTm)
                {
                    stayForMove = false;
                }
                return;
            }
            Vector3 PlayerPos = Data.self.CurPlayer.myTF.position;
            // Only the z gap counts. For example, with attractDis 5, a coin at z 12 starts homing
            // once the player is between z 7 and 17, whatever x and y are.
            if (Mathf.Abs(PlayerPos.z - thisTF.position.z) <= attractDis)
            {
                IsCanCoinMove = true;
            }
        }
    }

    private void OnDisable()
    {
        Data.self.RemoveFromAttract(this);
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != Data.self.playerLayer)
            return;
        ColliderPlayer();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != Data.self.playerLayer)
            return;
        ColliderPlayer();
    }

    private void ColliderPlayer()
    {
        if (beShowUIDebuff)
        {
            UIDebuff.SetUIDebuff(Data.self.CurPlayer.myTF, UIDebuff.DebuffType.金币, 0, delayIntervalTM);
        }
        if (_coinEnum == CoinEnum.SilverCoin)
        {
            Data.self.CurPlayer.SetAddCoin(1);
        }
        else
        {
            Data.self.CurPlayer.SetAddCoin(3);
        }
        SoundEffectMgr.self.SetPlayEffectAC(coinAC, 0.8f);
        gameObject.SetActive(false);
    }

    private bool stayForMove = false;
    private float tempWaitTm = 0;

    public void CoinExplode()
    {
        // Both bounds are ints, so f is an integer from 0 to 99 and each side is picked half the
        // time.
        float f = UnityEngine.Random.Range(0, 100);
        float endMoveforDown;
        if (f >= 50)
        {
            // For example, a coin at z 10 with radii 2 and 5 lands between z 12 and 15 on this
            // side.
            endMoveforDown = UnityEngine.Random.Range(thisTF.position.z + ExplodeRadiusMin, thisTF.position.z + ExplodeRadiusMax);
        }
        else
        {
            endMoveforDown = UnityEngine.Random.Range(thisTF.position.z - ExplodeRadiusMin, thisTF.position.z - ExplodeRadiusMax);
        }
        stayForMove = true;
        tempWaitTm = 0f;
        // The rise and the z move both take MoveTm, the same span stayForMove waits, so homing
        // cannot start mid-scatter.
        thisTF.DOMoveY(thisTF.position.y + UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax), MoveTm);
        thisTF.DOMoveZ(endMoveforDown, MoveTm);
    }
    public void CoinDropDown()
    {
        float f = UnityEngine.Random.Range(0, 100);
        float endMoveforDown;
        if (f >= 50)
        {
            endMoveforDown = UnityEngine.Random.Range(thisTF.position.z + ExplodeRadiusMin, thisTF.position.z + ExplodeRadiusMax + 10);
        }
        else
        {
            endMoveforDown = UnityEngine.Random.Range(thisTF.position.z - ExplodeRadiusMin, thisTF.position.z - ExplodeRadiusMax - 10);
        }
        if (Data.self.CurPlayer)
        {
            // With a player present, the coin pops up for 0.2 s and then bounces down to the
            // player's height over MoveTm. Only then does the MoveTm wait begin. The z move below
            // spans both phases, 0.2 + MoveTm.
            thisTF.DOMoveY(thisTF.position.y + UnityEngine.Random.Range(5f, 10f), 0.2f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                thisTF.DOMoveY(Data.self.CurPlayer.myTF.position.y, MoveTm).SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    stayForMove = true;
                    tempWaitTm = 0f;
                });
            });
        }
        else
        {
            stayForMove = true;
            tempWaitTm = 0f;
            thisTF.DOMoveY(thisTF.position.y + UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax), MoveTm);
        }
        thisTF.DOMoveZ(endMoveforDown, 0.2f + MoveTm).SetEase(Ease.OutQuart);
    }

    /// <summary>
    /// Pays out without a pickup collision and always shows the coin popup, unlike ColliderPlayer,
    /// which checks beShowUIDebuff.
    /// </summary>
    public void SetBeAttract()
    {
        Data.self.RemoveFromAttract(this);
        Pool.SetRecycleOrDestroy(gameObject);
        UIDebuff.SetUIDebuff(Data.self.CurPlayer.myTF, UIDebuff.DebuffType.金币, 0, delayIntervalTM);
        if (_coinEnum == CoinEnum.SilverCoin)
        {
            Data.self.CurPlayer.SetAddCoin(1);
        }
        else
        {
            Data.self.CurPlayer.SetAddCoin(3);
        }
    }
    public Vector3 GetPos()
    {
        return thisTF.position;
    }
    public void SetDouble(float speedAdd)
    {

    }
    public void StartAttract(bool start)
    {
        // A coin outside the camera's z range is recycled and removed from the attract list.
        if (!CameraMgr.self.IsInCameraView(thisTF.position.z))
        {
            Pool.SetRecycleOrDestroy(gameObject);
            Data.self.RemoveFromAttract(this);
        }
        thisRigidbody.useGravity = !start;
        IsCanCoinMove = start;
        // While attracted the collider is off, so no pickup collision can happen as it homes.
        boxCollider.enabled = !start;
    }
}
