/*
 * Controls the flying shooter mode as a singleton. It switches the fly camera and background in,
 * and moves the mode through its states via SetFlyModel. It also exposes the camera bounds and the
 * flown distance to other fly-mode scripts. OnEnable hides the fly camera, background camera,
 * enemy wave root and clouds, and measures the camera area at the target's depth. Entering Fly_Run
 * activates the wave root, which lets FlyEnemyWave start spawning. OnDisable clears beFlyModel and
 * the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyShootModel : MonoBehaviour {
	//飞行模式
	public static FlyShootModel self;
	public FlyModelState curFlyModelState;
	public Transform targetPos;
	public GameObject flyEnemyWave;
	public Camera thisCamera;
	[System.NonSerialized]
	public float cameraLimitY;
	[System.NonSerialized]
	public float cameraLimitZ;
	[System.NonSerialized]
	public float cameraYArea;
	[System.NonSerialized]
	public float cameraZArea;
	public GameObject brackGround;
	public GameObject flyCloud;
	public GameObject BrackGroundCamera;
	public GameObject TeachCamera;
	[System.NonSerialized]
	public bool BeInFlyShootModelOver = false;

	[System.NonSerialized]
	public float cameraDeepth = 0;
	private ChangeMaterialOffest[] backGroundOffset;
	private List<CoinSpawn> coinSpawns;
	public float offsetAdd;
	public float pathSpeedAdd;
	public float spawnWaveAdd;
	[System.NonSerialized]
	public bool isAccelerate = false;//是否处于加速状态
	private float endAccelerateTm;//结束加速时间
	public GameObject accelerateEffect;
	[System.NonSerialized]
	public  int showDis = 0;//飞行模式下的距离

    void Awake()
    {
        self = this;
		if (BrackGroundCamera == null) {
			// Falls back to a child named BrackGroundCamera when the field is unassigned.
			BrackGroundCamera = transform.FindChild ("BrackGroundCamera").gameObject;
		}
		backGroundOffset = brackGround.GetComponentsInChildren<ChangeMaterialOffest> ();
    }

	void OnEnable(){
		self = this;
		SetCameraArea ();
		thisCamera.gameObject.SetActive (false);
		BrackGroundCamera.SetActive (false);
		flyEnemyWave.SetActive (false);
		BeInFlyShootModelOver = false;
		flyCloud.SetActive (false);
		// The x gap between the camera and the target. SetCameraArea measures the view plane at
		// the same depth.
		cameraDeepth = thisCamera.transform.position.x - targetPos.position.x;

		if (TeachCamera) {
			TeachCamera.SetActive (false);
		}
		isAccelerate = false;
		coinSpawns = new List<CoinSpawn> ();
	}
	void OnDisable ()
	{
		if (Data.self) {
			Data.self.beFlyModel = false;
		}

		self = null;
	}

	void Update () {
		if (!Data.self.beFlyModel) {
			return;
		}
		//加速时间结束
		if (isAccelerate && Tool.time >= endAccelerateTm) {
			SetAccelerateMode (false, 0);
			Debug.Log("加速结束了");
		}
	}

	public void SetFlyModel(FlyModelState state){
		curFlyModelState = state;
		switch (state) {
		case FlyModelState.Fly_Start:
			SetFlyStart ();
			break;
		case FlyModelState.Fly_Idle:
			// The fly panel is shown only outside direct start.
			if (!Data.self.isDirectStart) {
				GamePanel.self.flyShootPanel.SetActive (true);
			}
			break;
		case FlyModelState.Fly_Run:
			SetFlyRun();
			flyCloud.SetActive (true);
			break;
		case FlyModelState.Fly_End:
			break;
		}	
	}

	///飞行射击模式开始
	private void SetFlyStart(){
		
		Data.self.beFlyModel = true;

		if (!Data.self.isDirectStart)
		{
			GamePanel.self.flyShootPanel.gameObject.SetActive(false);//隐藏其他按钮
			GamePanel.self.nomalPanel.gameObject.SetActive(false);//隐藏其他按钮
		}
	}

	///飞行射击模式开始运行
	private void SetFlyRun(){
		// Activating the wave root starts FlyEnemyWave, whose Update runs only in Fly_Run.
		if (!flyEnemyWave.activeSelf) {
			flyEnemyWave.SetActive (true);	
		}
		Data.self.beBtnDisable = false;
	}

	public void SetChangeFlyBackGround(){
		// Swaps the main camera for the fly camera, hides the player and switches to the sky
		// music.
		thisCamera.gameObject.SetActive (true);
		CameraMgr.self.thisCamera.gameObject.SetActive (false);
		brackGround.SetActive (true);
		Data.self.CurPlayer.gameObject.SetActive(false);		
		SoundEffectMgr.self.SetPlayBgAC (SoundEffectMgr.self.m_BG_Sky);
	}

	void SetCameraArea(){
		Vector3[] cornerArr = Tool.GetCorners (thisCamera, Mathf.Abs(targetPos.position.x - thisCamera.transform.position.x));
		// Corner 2 gives the lower limits. The areas are spans between corners; for example,
		// corner 0 y of 10 and corner 2 y of −10 give a cameraYArea of 20.
		cameraLimitY = cornerArr[2].y;
		cameraLimitZ = cornerArr[2].z;
		cameraYArea = cornerArr [0].y - cornerArr [2].y;
		cameraZArea = cornerArr [1].z - cornerArr [0].z;
	}

	public void AddToCoinSpawn(CoinSpawn coinSpawn){
		// Duplicates are ignored.
		if (coinSpawns.Contains (coinSpawn)) {
			return;
		}
		coinSpawns.Add(coinSpawn);
	}
	public void RemoveFromCoinSpawn(CoinSpawn coinSpawn){
		if (!coinSpawns.Contains (coinSpawn)) {
			return;
		}
		coinSpawns.Remove (coinSpawn);
	}

	public void SetAccelerateMode(bool isAccelerate,float accelerateTm){
		

	}
}
