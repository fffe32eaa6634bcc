/*
 * Tracks the stage-two boss robot's rush with a flight timer that is cleared on entry. While the
 * "RushReady" state plays, each frame adds Time.deltaTime to the timer and compares the total with
 * flyTime. "RushKeep" has no per-frame work here.
 */
using UnityEngine;

public class RushSkyBossRobotStage2 : StateMachineBehaviour {

	BossRobot_Stage2 target;

	public float flyTime;//飞行时间
	public float delayFlyTime;//延迟飞行时间
	float curflyTime;


	// Use this for initialization
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			target = animator.transform.parent.GetComponent<BossRobot_Stage2> ();
		}

		curflyTime = 0;
	}
	
	// Update is called once per frame
	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}

		if (stateInfo.IsName ("RushReady")) {//准备推人
			curflyTime += Time.deltaTime;
			if (curflyTime > flyTime) {
			}
		} else if (stateInfo.IsName ("RushKeep")) {//抓住推人
		}
	}
}
