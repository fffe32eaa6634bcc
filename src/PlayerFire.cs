/*
 * Fires pooled bullets on a cooldown. Update counts tempFireCd down and, once it and any burst
 * pause reach zero, plays the attack sound, restarts the cooldown and spawns bullets. It either
 * spawns one bullet of every type at that type's own point, or one weighted-random type at
 * FirePoint. creatBullet jitters the spawn position and tilts edge bullets, and UpdateChangelAngle
 * adds a sweeping pitch offset.
 */
using UnityEngine;
using KV;

public class PlayerFire : MonoBehaviour {
	public bool isMoreBulletCreat;
	public BulletType[] Bullets;
	public Transform FirePoint;
	public Transform FireEffect;
	public float bulletCreatRadius;
	public float bulletCreatTitleHeigh;
	public float delayTm;
	public float CurFireCD=0.05f;

	public bool IsSecondShootType;
    [VisibilityWithBool("IsSecondShootType", true)]
	public int SecondShootNum;
    [VisibilityWithBool("IsSecondShootType", true)]
	public float SecondShootIntervalTm;
	private float CurSecondIntervalTm;
	private int CurSecondShootNum;

	private float tempFireCd;
	private void OnEnable() {
		// After each enable the first shot waits delayTm, and the burst counters and sweep angle
		// start over.
		tempFireCd = delayTm;
		CurSecondIntervalTm = 0f;
		CurSecondShootNum = 0;
		curChangeAngle = 0;
		beAngleAdd = false;
	}

	public AudioClip AttackAudioClip;
	void Update (){
		if (Bullets.Length <= 0) {
			return;
		}
		if (IsSecondShootType) {
			// After SecondShootNum shots the count resets and a SecondShootIntervalTm pause
			// begins. For example, with 3 shots and 0.5, the shot after every third waits at least
			// half a second.
			if(CurSecondShootNum>= SecondShootNum){
				CurSecondIntervalTm = SecondShootIntervalTm;
				CurSecondShootNum = 0;
			}
			if (CurSecondIntervalTm > 0) {
				CurSecondIntervalTm -= Tool.deltaTime;
			}
		}
		tempFireCd -= Tool.deltaTime;
		UpdateChangelAngle ();
		if (tempFireCd <= 0 && CurSecondIntervalTm <= 0) {
			if (AttackAudioClip) {
				SoundEffectMgr.self.SetPlayEffectAC (AttackAudioClip);
			}
			tempFireCd = CurFireCD;
			if (isMoreBulletCreat) {
				for (int i = 0; i < Bullets.Length; i++) {
					creatBullet (i, Bullets [i].Point);
				}
			} else {
				creatBullet (getBulletType (), FirePoint);
			}
			CurSecondShootNum++;
		}
	}

	private void creatBullet(int num,Transform oriPos){
		Vector3 pos;
		float tempRadius;
		Vector3 angle=Vector3.zero;
		if (!Bullets [num].isCanTitle) {
			// Non-tilting bullets spawn within a square of half-width bulletCreatRadius minus
			// bulletCreatTitleHeigh, which keeps them out of the outer band.
			tempRadius = bulletCreatRadius - bulletCreatTitleHeigh;
			pos = new Vector3 (Random.Range (oriPos.position.x - tempRadius, oriPos.position.x + tempRadius), Random.Range (oriPos.position.y - tempRadius, oriPos.position.y + tempRadius), oriPos.position.z);
		} else {
			pos = new Vector3 (Random.Range (oriPos.position.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius), Random.Range (oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
			// Tilting bullets use the full square, and those landing in the outer band pitch by
			// titleAngle: positive above the point, negative below. With a radius of 1 and a band
			// of 0.3, a vertical offset of 0.8 tilts while 0.5 does not.
			if (Mathf.Abs (pos.y - oriPos.position.y) >= (bulletCreatRadius - bulletCreatTitleHeigh)) {
				if (pos.y > (oriPos.position.y)) {
					angle = new Vector3 (Bullets [num].titleAngle, 0, 0);
				} else {
					angle = new Vector3 (-Bullets [num].titleAngle, 0, 0);
				}
			} else {
				angle = Vector3.zero;
			}
		}
		// The rotation sums the point's Euler angles, the tilt and the sweep offset on x.
		angle = oriPos.eulerAngles + angle + new Vector3(curChangeAngle,0,0);

		// Pitches between maxAngleX and 180 are clamped to maxAngleX, while values of 180 or more
		// pass unchanged.
		if (angle.x > maxAngleX && angle.x < 180) {
			angle.x = maxAngleX;
		}
		Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, pos, Quaternion.Euler(angle),null,true);
        // FireEffect is switched on by the first bullet and switched off again in OnDisable.
        if (FireEffect != null && !FireEffect.gameObject.activeSelf)
        {
            FireEffect.gameObject.SetActive(true);
        }
	}

    public void OnDisable()
    {
        if (FireEffect != null && FireEffect.gameObject.activeSelf)
        {
            FireEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Weighted pick: it draws r in 0..1 and subtracts each creatMutiple until one covers what
    /// remains. With weights 0.2 and 0.8, r 0.5 drops to 0.3 and picks index 1. Index 0 is the
    /// fallback when the weights sum below r.
    /// </summary>
    private int getBulletType()
	{
		float randNum = Random.Range(0, 1f);
		for (int i = 0; i < Bullets.Length; i++)
		{
			if (Bullets[i].creatMutiple >= randNum)
			{
				return i;
			}
			else
			{
				randNum -= Bullets[i].creatMutiple;
			}
		}
		return 0;
	}

    [System.Serializable]
	public class BulletType
	{
		public GameObject BulletObj;
		public Transform Point;
		[Range(0f,1f)]
		public float creatMutiple;
		public bool isCanTitle;
		public float titleAngle;
		public TiltType titleType;
	}

	public float maxAngleX=45f;
	public bool beChangeRotate;
	[VisibilityWithBool("beChangeRotate",true)]
	public float minChangeAngle;
	[VisibilityWithBool("beChangeRotate",true)]
	public float maxChangeAngle;
	[VisibilityWithBool("beChangeRotate",true)]
	public float changeAngleSpeed;
	private float curChangeAngle;
	private bool beAngleAdd;

	/// <summary>
	/// Moves curChangeAngle back and forth between minChangeAngle and maxChangeAngle at
	/// changeAngleSpeed per unit of Tool.deltaTime, heading downward first after each enable.
	/// </summary>
	private void UpdateChangelAngle(){
		if (!beChangeRotate) {
			return;
		}
		if (!beAngleAdd) {
			curChangeAngle -= changeAngleSpeed * Tool.deltaTime;
			if (curChangeAngle < minChangeAngle) {
				curChangeAngle = minChangeAngle;
				beAngleAdd = true;
			}
		} else {
			curChangeAngle += changeAngleSpeed * Tool.deltaTime;
			if (curChangeAngle > maxChangeAngle) {
				curChangeAngle = maxChangeAngle;
				beAngleAdd = false;
			}
		}
	}
	

	public enum TiltType
	{
		Normal,
		Special,
	}
}
