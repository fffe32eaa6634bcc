/*
 * Runs a paratrooper enemy that starts in the air: invincible, without gravity, with its ball
 * shown and its body hidden. The first hit that gets through while it is not invincible deals no
 * damage and turns it into a ground enemy in DownPre. Until isLand is set, it takes no damage,
 * tornadoes cannot pull it and no bubble is created.
 */
using UnityEngine;

/// <summary>
/// 空降兵：飞行单位
/// </summary>
public class BruceLeeEnemy : Enemy
{
    float downTm;
    public GameObject ball;
    bool isAttackDown;
    [System.NonSerialized]
    public bool isLand;
    bool isDown;
    public Transform shootTarPosOnLand;
    public AudioClip walkAC;
    public GameObject[] bodys;
    public GameObject shuangJieGunEffect;
    public GameObject headZhuQingTingBoomEffect;
    public float waitTm = 5f;

    protected override void SubOnEnable()
    {
        isFlyEnmey = true;
        isAttackDown = false;
        isLand = false;
        isDown = false;
        BeInvincible = true;
        myRigidbody.useGravity = false;
        ball.gameObject.SetActive(true);
        shadowTF.gameObject.SetActive(false);
        SetBodys(false);
    }

    /// <summary>
    /// The shadow keeps the enemy's X and Z at the player's height plus 0.5.
    /// </summary>
    public void SetShadowPos()
    {
        if (shadowTF)
        {
            shadowTF.position = new Vector3(myTF.position.x, Data.self.CurPlayer.myTF.position.y + 0.5f, myTF.position.z);
        }
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }

    protected override void SubDisable()
    {
        SetBodys(false);
    }

    protected override void SubUpdate()
    {
        if (!isDown)
        {
            return;
        }
    }

    protected override bool IsCanReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0)
    {
        // The first hit that passes the invincibility check knocks it down instead of doing
        // damage, and is consumed.
        if (!isAttackDown && !BeInvincible)
        {
            isAttackDown = true;
            isFlyEnmey = false;
            isDown = false;
            // The ++ and -- cancel out, so the attack count stays the same when the enemy newly
            // joins the ground list and drops by one if it was already there.
            if (!Data.self.curGroundEnemyBionts.Contains(this))
            {
                Data.self.curGroundEnemyBionts.Add(this);
                Data.self.curAttakEnemyNum++;
            }
            Data.self.curAttakEnemyNum--;
            if (Data.self.curSkyEnemyBionts.Contains(this))
            {
                Data.self.curSkyEnemyBionts.Remove(this);
            }
            SetState(StateEnum.DownPre);
            headZhuQingTingBoomEffect.SetActive(true);
            return false;
        }
        if (!isLand)
        {
            return false;
        }
        return base.IsCanReceiveAttack(attack, force, isCrit, hurtType, debuffTm);
    }

    /// <summary>
    /// Only the first call after a reset sets the deadline, which is the current time plus waitTm
    /// (5 s by default). Enable and the knock-down clear isDown.
    /// </summary>
    public void SetCountDown()
    {
        if (isDown) return;
        isDown = true;
        downTm = Tool.time + waitTm;
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        if (!isLand) return false;
        return base.GetIsCanBeAdsorption(tornado);
    }

    public void SetBodys(bool isShow)
    {
        for (int i = 0; i < bodys.Length; i++)
        {
            bodys[i].SetActive(isShow);
        }
    }

    /// <summary>
    /// Bubbles are refused until the enemy has landed.
    /// </summary>
    public override bool CreateBubble()
    {
        if (!isLand) return false;
        return base.CreateBubble();
    }
}
