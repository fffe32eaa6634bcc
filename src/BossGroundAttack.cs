/*
 * Fires each GroundAttacks entry once, in order. It waits AttackPreTm first. Each shot spawns
 * BulletObj at AttackPoint, pitched by a random x angle between that entry's min and max, and then
 * waits that entry's nextAttackTm before the next. Enabling again restarts from the first entry.
 */
using UnityEngine;
using System;

public class BossGroundAttack : MonoBehaviour 
{
	[System.Serializable]
	public class AttackArea
	{
		public GameObject BulletObj;

		public float minAttackAngle;
		public float maxAttackAngle;
		public float nonAttackAngle;

		public int attackNum;//一次攻击个数

		public float nextAttackTm;//下次攻击时间

	}

	public AttackArea[] GroundAttacks;

	public Transform AttackPoint;

	Vector3 creatAngle;

	float attackInterValTm;
	public float AttackPreTm;

	int curAttackI;

	void OnEnable()
	{
		attackInterValTm = AttackPreTm;
		curAttackI = 0;
	}
		

	void Update()
	{

		if (attackInterValTm <= 0) 
		{
			if (curAttackI < GroundAttacks.Length)
            {
				// The random pitch is added to AttackPoint's own Euler angles.
				float tmpSkyAngle = UnityEngine.Random.Range (GroundAttacks [curAttackI].minAttackAngle, GroundAttacks [curAttackI].maxAttackAngle);
				creatAngle = new Vector3 (tmpSkyAngle, 0, 0);

				Data.self.objectPool.SetSpawn (GroundAttacks [curAttackI].BulletObj, AttackPoint.position, Quaternion.Euler(AttackPoint.eulerAngles + creatAngle), null, true);

				attackInterValTm = GroundAttacks [curAttackI].nextAttackTm;

				curAttackI++;
			}
		}
		else
		{
			// The timer only counts down on frames that do not fire, and time past zero is not
			// carried into the next wait.
			attackInterValTm -= Tool.deltaTime;
		}
	}
}
