/*
 * Drives a group of PigShow figures that go with a BossShoePig on the same object. Each OnEnable
 * links every figure to that boss, and the public calls send show states and sounds to the whole
 * group. The special-attack calls address figures 0 and 2 directly, so the array needs at least
 * three entries. attackI records which special was last readied.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ThreePigMgr : MonoBehaviour
{
	public PigShow[] pigShows;

	public AudioClip special1Audio;

	public AudioClip special2Audio;

	public AudioClip comeAudio;

	public AudioClip provocationAuido;

	public AudioClip deadAudio;

	public AudioClip pigDeadAudio;

	private BossShoePig bossShoePig;

	[NonSerialized]
	public int attackI;

	public ThreePigMgr()
	{
	}

	private void OnEnable()
	{
		bossShoePig = base.GetComponent<BossShoePig>();
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetBoss(bossShoePig);
		}
	}

	public void SetComeProvocation()
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetState(PigShow.ShowEnum.ComeProvocation);
		}
		SoundEffectMgr.self.SetPlayEffectAC(comeAudio);
	}

	public void SetCarProvocation()
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetState(PigShow.ShowEnum.CarProvocation);
		}
		SoundEffectMgr.self.SetPlayEffectAC(provocationAuido);
	}

	public void SetHurt()
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetState(PigShow.ShowEnum.Hurt);
		}
	}

	public void SetSpecialAttack1Ready()
	{
		attackI = 1;
		// Figure 0 always takes start variant 2, while figure 2 gets 0 or 1 at random, since
		// Random.Range(0, 2) returns only 0 or 1.
		pigShows[0].SetSpecialStart(2);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			pigShows[2].SetSpecialStart(0);
		}
		else
		{
			pigShows[2].SetSpecialStart(1);
		}
		SoundEffectMgr.self.SetPlayEffectAC(special1Audio);
	}

	public void SetSpecialAttack2Ready()
	{
		attackI = 2;
		// Special 2 also tells the boss to set its attack count before the figures start.
		bossShoePig.SetSpecialAttack2Times();
		pigShows[0].SetSpecialStart(2);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			pigShows[2].SetSpecialStart(0);
		}
		else
		{
			pigShows[2].SetSpecialStart(1);
		}
		SoundEffectMgr.self.SetPlayEffectAC(special2Audio);
	}

	public void SetSpecialAttack(int index)
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetSpecialMiddle(index);
		}
	}

	public void SetSpecialAttackEnd()
	{
		// The end variant is fixed for figure 2 and random for figure 0, the reverse of the start
		// calls.
		pigShows[2].SetSpecialEnd(0);
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			pigShows[0].SetSpecialEnd(0);
		}
		else
		{
			pigShows[0].SetSpecialEnd(1);
		}
	}

	public void SetDead()
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetDead(base.transform);
		}
	}

	public void SetDown()
	{
		for (int i = 0; i < (int)pigShows.Length; i++)
		{
			pigShows[i].SetState(PigShow.ShowEnum.Down);
			// Tweens each figure down to the boss's height over 0.5 seconds, keeping its own x and
			// z.
			ShortcutExtensions.DOMove(pigShows[i].transform, new Vector3(pigShows[i].transform.position.x, bossShoePig.transform.position.y, pigShows[i].transform.position.z), 0.5f, false);
		}
		SoundEffectMgr.self.SetPlayEffectAC(deadAudio);
		SoundEffectMgr.self.SetPlayEffectAC(pigDeadAudio);
	}
}
