/*
 * Animation event receiver on a child of an Enemy. It shows the parent enemy's bodyskin on scene
 * entry if the enemy is alive, and plays the walk sound when one is assigned. docom plays the
 * attack sound and returns the parent enemy.
 */
using UnityEngine;

public class nomalAttackEve : MonoBehaviour {

	public AudioClip AttackAudioClip;
	public AudioClip WalkAudioClip;
    Enemy docom()
    {
		SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
        // transform.parent must exist; GetComponent returns null when the parent has no Enemy.
        Enemy enemy = transform.parent.gameObject.GetComponent<Enemy>();
        return enemy;
    }


    public void Enterscene()
    {
        Enemy enemy = transform.parent.gameObject.GetComponent<Enemy>();
        // The skin is shown only when the enemy exists, is not dead and has a bodyskin.
        if (enemy && !enemy.isDead && enemy.bodyskin)
            enemy.bodyskin.gameObject.SetActive(true);
    }

	public void walkaudio()
	{
		if (WalkAudioClip) {
			SoundEffectMgr.self.SetPlayEffectAC (WalkAudioClip);
		}
	}
}
