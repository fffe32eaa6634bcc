/*
 * Flying enemy whose hit handling drops coins: each hit that passes the filters spawns the per-hit
 * coin amount from dropCoin and then lowers curHp. A killing hit also spawns the death amount,
 * switches off physics and colliders, and calls GoToDead. Hits of 9999 or more skip the on-camera
 * requirement and show no floating damage number.
 */
using UnityEngine;

//猫财神
//飞行怪物

public class CaiShenEnemy : SkyEnemy
{
	public DropCoin dropCoin;

	/// <summary>
	/// Forwards to dropCoin with this enemy's transform; isEnemyDead chooses between the per-hit
	/// count and the death count.
	/// </summary>
	public void SetCoinDrop(bool isEnemyDead)
	{
        dropCoin.SetAddRewardObj(myTF, isEnemyDead);
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, 
		HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
	{
		if (!IsCanReceiveAttack(attack, force, isCrit, HurtType.Red, 0))
		{
            return;
		}

        // Off-screen hits under 9999 are dropped, so only a hit of 9999 or more can land while the
        // enemy is outside the camera.
        if (isDead || (!GetBeInCamera() && attack < 9999) || BeInvincible
			|| curStateType == StateEnum.BubbleDown || !isAwake)
		{
			return;
		}

        if (attack < 9999)
        {
            float hurtRandomUpVal = 2f;
            float hurtRandomSideVal = 2f;
            // The number pops at the body centre, shifted up to 2 units either way in y and z,
            // plus the shot target's local offset. For example, a centre y of 1 gives a y between
            // -1 and 3 before that offset.
            Vector3 hurtV3 = new Vector3(bodyCenterV3.x,
                bodyCenterV3.y + Random.Range(-hurtRandomUpVal, hurtRandomUpVal),
                bodyCenterV3.z + Random.Range(-hurtRandomSideVal, hurtRandomSideVal)) + shoottarpos.localPosition;

            if (!Data.self.isDirectStart)
            {
                if (!isCrit)
                {
                    GameObject eff = Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, hurtV3, Quaternion.identity);
                    eff.GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    GameObject eff = Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, hurtV3, Quaternion.identity);
                    eff.GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }

		SetHurtTypeBuff(hurtType, force, debuffTm);

        // Coins are spawned before the HP check, so a hit still drops coins when curHp is already
        // below zero.
        SetCoinDrop(false);

        if (curHp < 0)
		{
			return;
		}

        curHp -= attack;

        if (!Data.self.isDirectStart)
        {
            myShowHpBar.ChangeBloodBar();
        }

        // In the Adsorption state damage is taken but the death branch is skipped, so curHp can
        // sit at or below zero without GoToDead being called.
        if (curStateType == StateEnum.Adsorption)
		{
			return;
		}

        if (curHp <= 0)
        {
            SetCoinDrop(true);

            isHaveDeadLine = isSetDeadLine;

			myRigidbody.isKinematic = true;
			thisCapsuleCollider.enabled = false;
			if (thisBoxCollider != null)
			{
				thisBoxCollider.enabled = false;
			}
			GoToDead();
		}
	}
	
}
