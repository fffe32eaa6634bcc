/*
 * Walks the boss in and then hands the fight over. A walk time is worked out from the player
 * distance, and the boss steps forward with throttled footstep audio. When the time is up it
 * switches to Idle, restores player input and boss damage, records stayPos, and pins the camera
 * door and an obstacle around the boss.
 */
using UnityEngine;

public class EnterBOSS_lpz : StateMachineBehaviour
{
	private BOSS_lpz target;

	private float endWalkTm;

	public AudioClip XiongErSpeak;

	/// <summary>
	/// Fraction of the camera's z area at which the boss stops in front of the player.
	/// </summary>
	public float bossEndPosOfView = 0.5f;

	public EnterBOSS_lpz()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BOSS_lpz>();
		}
		Vector3 position = target.myTF.position;
		// E.g. boss z 100, player z 40, view 0.5 and z area 40 give |100 - 40 - 20| / MoveSpeed
		// 10, which is 4 seconds of walking.
		endWalkTm = Mathf.Abs(position.z - Data.self.CurPlayer.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed + Tool.time;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Enter)
		{
			return;
		}
		if (Tool.time < endWalkTm)
		{
			target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
			target.playMoveAudio();
			return;
		}
		target.SetState(Enemy.StateEnum.Idle);
		if (XiongErSpeak)
		{
			SoundEffectMgr.self.SetPlayEffectAC(XiongErSpeak);
		}
		if (target.bossCamera)
		{
			target.bossCamera.gameObject.SetActive(false);
		}
		Data.self.BeBossComeCamera = false;
		Data.self.CurPlayer.IsDisControl = false;
		Data.self.beBtnDisable = false;
		target.BeInvincible = false;
		// stayPos is the home point that the Back and Hurt states measure against.
		target.stayPos = target.myTF.position;
		// The door spans from 15 ahead of the boss minus the camera z area up to 15 ahead of the
		// boss.
		CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0f, 0f, 15f) - new Vector3(0f, 0f, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0f, 0f, 15f));
		CreateObstacle();
	}

	private void CreateObstacle()
	{
		// Looks up the obstacle by name each time; if none exists it only logs and returns.
		GameObject gameObject = GameObject.Find("zudang");
		if (gameObject == null)
		{
			Debug.Log("屌丝，有蓝胖子boss的关卡，记得放一个zudang碰撞体");
			return;
		}
		// Places the obstacle 10 units behind the boss in z.
		gameObject.transform.position = target.myTF.position - new Vector3(0f, 0f, 10f);
	}
}
