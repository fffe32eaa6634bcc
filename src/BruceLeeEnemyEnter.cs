/*
 * Moves the enemy by adjustPos from its current position and shows its body. If the player is
 * alive, the enemy is then tweened over upTm seconds to targetH above the player's x and y,
 * keeping its born z. Only when that tween completes does it lose invincibility, start its
 * countdown and show its shadow.
 */
using UnityEngine;
using DG.Tweening;
using DG;

public class BruceLeeEnemyEnter : StateMachineBehaviour {

	BruceLeeEnemy target;
	public Vector3 adjustPos;

	public float upTm;
	public float targetH;

	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BruceLeeEnemy> ();
		}

		Vector3 destPos = target.myTF.position;
		target.myTF.position = destPos + adjustPos;

		target.SetBodys (true);

		if (!Data.self.CurPlayer.isDead) {//如果角色不死亡
			target.myTF.DOMove (new Vector3(Data.self.CurPlayer.myTF.position.x, Data.self.CurPlayer.myTF.position.y + targetH, target.bornPoint.z), upTm, false).OnComplete (
				() => {
				target.BeInvincible = false;
				target.SetCountDown();
				target.shadowTF.gameObject.SetActive(true);
				target.SetShadowPos();
			}
			);
		}
	}
}
