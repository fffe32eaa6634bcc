/*
 * ThrowState names the stages of the boss throw animation. AttackThrow holds the serialized
 * settings for one throw step. BossFly_AttackControl turns on one BossFly_AttackThrow chosen by
 * index, hides the rest, starts it with the parent BossFly, and passes it the animator state on
 * every update.
 */
using UnityEngine;

public enum ThrowState
{
    /// <summary>
    /// Numbering starts at 1 because BossFly_AttackThrow looks up a clip name at aniName[value -
    /// 1].
    /// </summary>
    ThrowStart1 = 1,
    ThrowLeft,
    ThrowRight,
    ThrowIdle,

    ThrowStart2,
    ThrowBack,
    ThrowEnd,
}

[System.Serializable]
public class AttackThrow
{

    public ThrowState throwState;
    [Tooltip("动画播放时间（一次循环为1）")]
    [KV.VisibilityWithEnum("throwState", true, (int)ThrowState.ThrowLeft, (int)ThrowState.ThrowRight)]
    public float ThrowAniTimes;
    [Tooltip("动画播放时间（循环次数）")]
    [KV.VisibilityWithEnum("throwState", true, (int)ThrowState.ThrowIdle)]
    public int loopTimes = 1;
    public ThrowEnemy[] ThrowEnemys;
}

public class BossFly_AttackControl : MonoBehaviour 
{
	public BossFly_AttackThrow[] attackThrows;

	int curAttackEnum;

	BossFly bossTarget;
    void Awake()
    {
        // Looked up again in Start; both look for BossFly on the parent transform.
        bossTarget = transform.parent.GetComponent<BossFly>();
    }
	
	void Start () 
	{
        bossTarget = transform.parent.GetComponent<BossFly>();
	}
	
	public void SetAttackControl(int attackEnum)
	{
		// An index of -1 turns off the whole controller instead of picking a throw.
		if (attackEnum == -1)
		{
			gameObject.SetActive(false);
			return;
		}

		gameObject.SetActive(true);
		
		curAttackEnum = attackEnum;

		HideThrow();

		// An index at or past the array length throws here; SetAttackControl has no bounds check,
		// unlike UpdateControl.
		attackThrows[curAttackEnum].gameObject.SetActive(true);
		attackThrows[curAttackEnum].SetStart(bossTarget, this);
	}
	void HideThrow()
	{
		for (int i = 0; i < attackThrows.Length; i++) 
		{
			attackThrows[i].gameObject.SetActive(false);
		}
	}

	public void UpdateControl(AnimatorStateInfo stateInfo)
	{
		// Keeps UpdateControl harmless when the index is out of range or the slot is empty.
		if (curAttackEnum >= attackThrows.Length || attackThrows[curAttackEnum] == null)
			return;

		attackThrows[curAttackEnum].UpdateAnima(stateInfo);
	}

}
