/*
 * Builds a showroom of vehicle models and slides it on and off screen with DOTween. Awake clones
 * one model per prefab from Data.self's plane or tank list into the rolesItem slots, and records
 * the rest position and the camera distance. ShowChangeRoles picks which uiRoles entry is visible
 * and stores its index in roleI. The move-in methods, ShowSpecialAni and SetRoleRotationRound read
 * roleI, so ShowChangeRoles should be called before them. Move-in tweens finish by asking the
 * selected model's UiRole to play its appear effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CarportRoles : MonoBehaviour 
{
	/// <summary>
	/// Filled in CloneRole; entry i is parented under rolesItem[i], so rolesItem needs at least as
	/// many slots as the prefab list.
	/// </summary>
	Transform[] roles;
	public RoleType roleType;

	public Transform[] uiRoles;

	public Transform[] rolesItem;

	public Transform controlCamera;
	public UICamera cameraTF;

	public float MoveOutTime;
	public float MoveInTime;

	public AudioClip Tank6ComeInAudio;
	public Transform Tank6ComeInAni;
	
	Vector3 initPos;
	Vector3 initTank6ComeAni;

	[System.NonSerialized]
	public Transform myTF;

	int roleI;
	/// <summary>
	/// Distance from this object to the camera at Awake, passed to GetCorners so off-screen targets
	/// sit at the showroom's depth.
	/// </summary>
	float distance;
	
	void Awake()
	{
		myTF=this.transform;
		CloneRole();

	}

	void OnEnable()
	{
		if (Tank6ComeInAni)
		{
			Tank6ComeInAni.gameObject.SetActive(false);
		}
	}

	void CloneRole()
	{
		if(roleType==RoleType.T_Car)
		{
			roles=new Transform[Data.self.UiRole_Plane.Length];
		}
		else
		{
			roles=new Transform[Data.self.UiRole_Tank.Length];
		}
		for(int i=0;i<roles.Length;i++)
		{
			// Car and any type other than T_Tank clone plane prefabs; only T_Tank clones tank
			// prefabs.
			roles [i] = GameObject.Instantiate<Transform> (roleType != RoleType.T_Tank ? Data.self.UiRole_Plane [i] : Data.self.UiRole_Tank [i]);
			roles [i].SetParent (rolesItem [i], false);
			roles[i].GetComponent<UiRole>().SetRoleI(i);
		}
		
		initPos=new Vector3(myTF.position.x,myTF.position.y,myTF.position.z);
		distance = Vector3.Distance (myTF.position, cameraTF.transform.position);
		
		if (Tank6ComeInAni)
		{
			initTank6ComeAni = new Vector3(Tank6ComeInAni.position.x, Tank6ComeInAni.position.y, Tank6ComeInAni.position.z);
		}
	}

	void Update()
	{
		if (Tank6ComeInAni)
		{
			// Puts the entry effect back at its captured world position every frame, so it stays
			// put while this object tweens.
			Tank6ComeInAni.position = initTank6ComeAni;
		}
	}
	//*********导入
	public void moveRightInRoles()
	{
		// A tank whose UiRole reports BeHuangJin drops in from above with sound and effect instead
		// of sliding in from the side.
		if (roles[roleI].GetComponent<UiRole>().BeHuangJin && roleType == RoleType.T_Tank)
		{
			if (Tank6ComeInAudio)
			{
				SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
			}
			if (Tank6ComeInAni)
			{
				Tank6ComeInAni.gameObject.SetActive(true);
			}

			// With initPos (2, 0, 5) the drop starts at (2, 18, 5) and lasts twice MoveOutTime,
			// slow at first then fast (InExpo).
			myTF.position =initPos+ new Vector3(0, 18, 0);
			myTF.DOMove(initPos, MoveOutTime*2)
				.SetEase(Ease.InExpo)
				.OnComplete(() =>
				{
					// Skips the appear call if the panel or the model was hidden while the tween
					// ran.
					if (roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
					{
						roles[roleI].GetComponent<UiRole>().showRoleAppear();
					}
				});
		}
		else
		{
			// Starts at the x and z of corner 3 at showroom depth, keeping the current height,
			// then slides back to initPos.
			Vector3[] camear = cameraTF.GetCorners (distance);
			Vector3 targetPos = new Vector3 (camear [3].x, base.transform.position.y, camear [3].z);
			myTF.position = targetPos;
			myTF.DOMove (initPos, MoveOutTime)
				.OnComplete (() => {
                    if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
                        roles[roleI].GetComponent<UiRole>().showRoleAppear();
			});
		}
	}
	//********导出
	public void moveRightOutRoles()
	{
		Vector3[] camear=cameraTF.GetCorners (distance);
		Vector3 targetPos = new Vector3 (camear [3].x, myTF.position.y, camear [3].z);
		myTF.DOMove (targetPos, MoveOutTime);
	}

	//左边导入
	public void moveLeftInRoles()
	{
		if (roles[roleI].GetComponent<UiRole>().BeHuangJin && roleType == RoleType.T_Tank)
		{
			if (Tank6ComeInAudio)
			{
				SoundEffectMgr.self.SetPlayEffectAC(Tank6ComeInAudio);
			}
			if (Tank6ComeInAni)
			{
				Tank6ComeInAni.gameObject.SetActive(true);
			}
			myTF.position = initPos+new Vector3(0, 18, 0);
			myTF.DOMove(initPos, MoveOutTime*2)
				.SetEase(Ease.InExpo)
				.OnComplete(() =>
				{
					if (roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
					{
						roles[roleI].GetComponent<UiRole>().showRoleAppear();
					}
				});
		}
		else
		{
			Vector3[] camear = cameraTF.GetCorners(distance);
			// Same slide as the right side, but it starts from corner 0.
			Vector3 targetPos = new Vector3(camear[0].x, myTF.position.y, camear[0].z);
			myTF.position = targetPos;
			myTF.DOMove(initPos, MoveOutTime)
			    .OnComplete(() =>
			    {
                    if(roles[roleI].gameObject.activeSelf && gameObject.activeSelf)
                        roles[roleI].GetComponent<UiRole>().showRoleAppear();
			    });
		}
	}
	//左边导出
	public void moveLeftOutRoles()
	{
		Vector3[] camear=cameraTF.GetCorners (distance);
		Vector3 targetPos = new Vector3 (camear [0].x, myTF.position.y, camear [0].z);
		myTF.DOMove (targetPos, MoveOutTime);
	}

	public Tween SetRoleRotationRound()
	{
		// Target is the current yaw minus 360, so 30 becomes -330. FastBeyond360 makes DOTween
		// turn the full circle instead of treating it as no change. The infinite Restart loop
		// repeats the 5-second turn until the caller kills the returned tween.
		Vector3 pos = uiRoles[roleI].localEulerAngles + new Vector3(0, -360f, 0);
		Tween tween = uiRoles[roleI].DOLocalRotate(pos, 5f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
		return tween;
	}

	//**********--脚本调用--**********
	public void ShowChangeRoles(int index)
	{
		roleI=index;
		hideRoles ();
		uiRoles [index].gameObject.SetActive (true);

        // Angles the model against the camera's yaw: with a camera yaw of 180, tank 2 gets 150 and
        // every other model gets 120.
        if (roleType == RoleType.T_Tank && index == 2)
		{
			uiRoles [index].eulerAngles=new Vector3(0,cameraTF.transform.eulerAngles.y-30f,0);
		}
		else
		{
			uiRoles [index].eulerAngles=new Vector3(0,cameraTF.transform.eulerAngles.y-60f,0);
		}
	}

	public void ShowTanks(int roleI)
	{
		hideRoles ();
		uiRoles [roleI].gameObject.SetActive (true);
	}

	void hideRoles()
	{
		for (int i = 0; i < uiRoles.Length; i++) {
			uiRoles [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 展示动画
	/// </summary>
	public void ShowSpecialAni()
	{
		roles[roleI].GetComponent<UiRole>().SetShowSpecialAni();
	}
}
