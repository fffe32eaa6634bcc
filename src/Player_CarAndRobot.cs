/*
 * Switches the controlled character between a car form and a robot form, and registers itself as
 * the static self in Awake, starting in car form. Each switch reads position, hp, facing and the
 * try-use flag from Data.self.CurPlayer before swapping the active objects and reassigning
 * CurPlayer. It then restores those values on the new form and points the camera at it. The robot
 * switch also carries over plane state and the sheep object, may start the entry move and plays a
 * chapter-specific clip.
 */
using KV;
using UnityEngine;

public class Player_CarAndRobot : MonoBehaviour {
    public static Player_CarAndRobot self;
	public Player playerCar;
	public Player playerRobort;
	public GameObject tryUseEffect;
	void Awake() {
        self = this;
		playerCar.gameObject.SetActive (true);
		playerRobort.gameObject.SetActive (false);
		if (tryUseEffect) {
			tryUseEffect.SetActive (false);
		}
	}

	public void ShowTryUseEffect(){
		if (tryUseEffect) {
			tryUseEffect.SetActive (false);
			// Turning the effect off and then on again re-runs its enable even when it is already
			// showing.
			tryUseEffect.SetActive (true);
		}
	}
	
	/// <summary>
	/// 人型的位置
	/// </summary>
	public void SetTransformRobot(){
		// These values must be read before CurPlayer is reassigned below; afterwards they would
		// come from the robot itself.
		Vector3 targetOffset = Data.self.CurPlayer.myTF.position;
		int curHp = Data.self.CurPlayer.curHp;
		bool isRight = Data.self.CurPlayer.IsLookRight;
		// The try-use flag is read from the robot here, whereas SetTransformCar reads it from the
		// current player.
		bool isTryUse = playerRobort.IsShiYong;
		playerCar.gameObject.SetActive(false);
		playerRobort.gameObject.SetActive (true);

		Data.self.CurPlayer = playerRobort;

		if (playerCar.isOnPlane) {
			playerRobort.SetAboutPlane (playerCar.isOnPlane, playerCar.elevatorMove);
		}
		// isComeEnd is checked on the robot, since CurPlayer already points to it.
		if (!Data.self.CurPlayer.isComeEnd) {
			Data.self.curStartPoint.StartMove(1);
		}
		// The sheep object moves under the robot's playerPos at zero offset, and the robot takes
		// over the car's sheep references.
		playerCar.sheepObj.transform.SetParent(Data.self.CurPlayer.playerPos);
		playerCar.sheepObj.transform.localPosition = Vector3.zero;
		Data.self.CurPlayer.sheepObj = playerCar.sheepObj;
		Data.self.CurPlayer.sheep = playerCar.sheep;
		playerRobort.myTF.position = targetOffset;
		playerRobort.thisRigidbody.velocity = Vector3.zero;
		Data.self.CurPlayer.IsShiYong = isTryUse;
		if (isTryUse) {
			// In try-use mode hp is refilled to the form's BaseHp from PlayerPropertys by id;
			// otherwise the captured hp carries over.
			Data.self.CurPlayer.curHp = (int)Data.self.PlayerPropertys [Data.self.CurPlayer.id].BaseHp;
		} else {
			Data.self.CurPlayer.curHp = curHp;
		}
		// The expression equals isRight, so the new form keeps the old facing.
		Data.self.CurPlayer.SetRotation(!isRight?false:true);
		CameraMgr.self.SetFollowTarget (Data.self.CurPlayer.myTF);
		Data.self.CurPlayer.IsDisControl = false;
		// The clip depends on the selected chapter's type. Both animal-rescue types share one
		// clip, Reach_End and FlyDistance share another, and unlisted types play nothing.
		switch(ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType){
		case ChapterTargetType.Resuce_Animal:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInNumLevel);
			break;
		case ChapterTargetType.Resuce_Animal_Mode:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInNumLevel);
			break;
		case ChapterTargetType.Limit_Time:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInTimeLimitLevel);
			break;
		case ChapterTargetType.Resuce_Boss:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInBossLevel);
			break;
		case ChapterTargetType.Reach_End:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInZhongdianLevel);
			break;
		case ChapterTargetType.SmashCage:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInRescueLevel);
			break;
		case ChapterTargetType.FlyDistance:
			SoundEffectMgr.self.SetPlayEffectAC (Data.self.CurPlayer.sheepObj.GetComponent<Player> ().roleComeACInZhongdianLevel);
			break;
		default:
			break;
		}
	}

	private void HideComeCamera(){
		Data.self.curStartPoint.comeCamera.gameObject.SetActive (false);
	}

	/// <summary>
	/// 坦克的位置
	/// </summary>
	public void SetTransformCar(){
		// The same state is read from the robot before swapping back. Plane state, sheep
		// references and velocity are not transferred on this path.
		Vector3 targetOffset = Data.self.CurPlayer.myTF.position;
		int curHp = Data.self.CurPlayer.curHp;
		bool isRight = Data.self.CurPlayer.IsLookRight;
		bool isTryUse = Data.self.CurPlayer.IsShiYong;
		playerCar.gameObject.SetActive(true);
		playerRobort.gameObject.SetActive (false);

		Data.self.CurPlayer = playerCar;
		playerCar.myTF.position = targetOffset;
		Data.self.CurPlayer.IsShiYong = isTryUse;
		if (isTryUse) {
			Data.self.CurPlayer.curHp = (int)Data.self.PlayerPropertys [Data.self.CurPlayer.id].BaseHp;
		} else {
			Data.self.CurPlayer.curHp = curHp;
		}
		Data.self.CurPlayer.SetRotation(!isRight?false:true);
		CameraMgr.self.SetFollowTarget (Data.self.CurPlayer.myTF);
	}
}
