/*
 * Runs the pig boss's entrance. On entry it fixes a walk time, makes the boss invincible, and
 * shows the boss camera and props. Each update walks the boss forward while timing a telescope
 * prop. When the walk time is up it hides the props, hands the camera back on delayed timers, sets
 * the player's face, and starts the provocation on both the pig group and the boss.
 */
using UnityEngine;

public class WalkBossShoePig : StateMachineBehaviour
{
	private BossShoePig target;

	private float endWalkTm;

	public float telescopeShowTM;

	public float telescopeCloseTM;

	public float cameraMoveDelay;

	public float cameraDeep;

	public float camereHeight;

	public float cameraWide;

	private float curTM;

	private bool beShowTelescope;

	public float bossEndPosOfView = 0.5f;

	public WalkBossShoePig()
	{
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<BossShoePig>();
		}
		Vector3 position = target.myTF.position;
		// Same formula as the lpz entrance, e.g. |100 - 40 - 0.5 * 40| / MoveSpeed 10 gives 4
		// seconds.
		endWalkTm = Mathf.Abs(position.z - Data.self.CurPlayer.myTF.position.z - bossEndPosOfView * CameraMgr.self.TheCameraZArea) / target.MoveSpeed + Tool.time;
		target.BeInvincible = true;
		if (target.matongsaiObj)
		{
			target.matongsaiObj.gameObject.SetActive(true);
		}
		target.BossCamera.gameObject.SetActive(true);
		Data.self.BeBossComeCamera = true;
		curTM = 0f;
		beShowTelescope = false;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateEnum.Walk)
		{
			return;
		}
		// Telescope timing runs on Time.deltaTime, while the end of the walk is measured with
		// Tool.time.
		curTM += Time.deltaTime;
		// The flag stops the telescope from being reopened after it has been closed.
		if (curTM >= telescopeShowTM && !beShowTelescope)
		{
			beShowTelescope = true;
			if (target.telescopeObj && !target.telescopeObj.activeSelf)
			{
				target.telescopeObj.gameObject.SetActive(true);
			}
		}
		if (curTM >= telescopeCloseTM && target.telescopeObj && target.telescopeObj.activeSelf)
		{
			target.telescopeObj.gameObject.SetActive(false);
		}
		if (Tool.time >= endWalkTm)
		{
			if (target.telescopeObj)
			{
				target.telescopeObj.gameObject.SetActive(false);
			}
			if (target.matongsaiObj)
			{
				target.matongsaiObj.gameObject.SetActive(false);
			}
			target.BossCamera.gameObject.SetActive(false);
			UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.振奋, 3f);
			Data.self.BeBossComeCamera = false;
			// Buttons come back here; boss damage stays off until the provocation ends.
			Data.self.beBtnDisable = false;
			// The camera move is scheduled with cameraMoveDelay and the door 0.6 seconds after it,
			// once the 0.5-second move has had time to finish.
			Tool.SetCoroutine(target, () => CameraMgr.self.SetCameraMove(false, cameraDeep, camereHeight, cameraWide, 0.5f), cameraMoveDelay, false);
			Tool.SetCoroutine(target, () => {
				// The door runs from the boss z minus its share of the view and 21 more, up to the
				// boss z plus the remaining share minus 15.
				CameraMgr.self.SetDoor(false, target.myTF.position - new Vector3(0f, 0f, CameraMgr.self.TheCameraZArea * bossEndPosOfView) - new Vector3(0f, 0f, 21f), target.myTF.position + new Vector3(0f, 0f, CameraMgr.self.TheCameraZArea * (1f - bossEndPosOfView)) - new Vector3(0f, 0f, 15f));
				CameraMgr.self.isCanMove = false;
			}, cameraMoveDelay + 0.6f, false);
			target.threePigMgr.SetCarProvocation();
			// The provocation is ended by ProvocationBossShoePig, which returns player control and
			// boss damage.
			target.SetState(Enemy.StateEnum.Provocation);
		}
		else
		{
			target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
		}
	}
}
