/*
 * Holds one fly-mode wave's spawn entries and reports when the wave is finished. Enemies are
 * tracked in a static list shared by every instance. Update first holds while a dead-create enemy
 * lives. It then marks the wave over once all entries are used and the shared list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AddMovePath
{
	public Vector3 startAngle;
	public bool BeRotationTargetPath;
	public float moveSpeed;
	public Transform movePath;
}

[System.Serializable]
public class EnemyInitial{
	public GameObject enemyObj;
	public float NextTime;
	public bool beDeadCreat = false;
	public List<AddMovePath> movePaths;
	public float CreatPositionOfViewX = 1;
	public float CreatPositionOfViewY = 1;
}
public class FlyEnemyWaveCreat : MonoBehaviour {

	//x生成敌人时 间 (比如第6s生成第一波)
	public float waitTime;
	public EnemyInitial[] enemyCreats;
	private int curEnemyCreatIndex = 0;
	private float curWaitTime = 0;
	private float NextWaitTime = 0;
	private Biont DeadBiontObj;
	private bool beDeadCreatObj = false;
	private bool beWaveCreatOver = false;
	private float timeAdd;

	/// <summary>
	/// Shared across instances and cleared in OnEnable, so enabling any wave forgets enemies
	/// registered earlier.
	/// </summary>
	public static List<GameObject> enemyList = new List<GameObject>();
	void OnEnable (){
		curEnemyCreatIndex = 0;
		curWaitTime = 0;
		NextWaitTime = 0;
		timeAdd = 1;

		beDeadCreatObj = false;
		beWaveCreatOver = false;
		enemyList.Clear ();
	}

	void OnDisable(){
		DeadBiontObj = null;
	}

	void Update () {
		// All progress holds until the watched enemy is dead or inactive.
		if (beDeadCreatObj && DeadBiontObj) {
			if (DeadBiontObj.isDead || !DeadBiontObj.gameObject.activeSelf) {
				beDeadCreatObj = false;
				DeadBiontObj = null;
			}
			return;
		}

		if (curEnemyCreatIndex >= enemyCreats.Length ) {

			// A wave is over only when every enemy added through AddCreateFlyEnemy has been
			// removed again.
			if(enemyList.Count <= 0){	
				beWaveCreatOver = true;				
			}
			return;
		}

		CreateEnemy ();
	}

	void CreateEnemy () {

	}

	public bool BeCreatWaveOver(){
		return beWaveCreatOver;
	}

	public static void AddCreateFlyEnemy(GameObject obj){
		enemyList.Add(obj);
    }

	public static void RemoveFlyEnemy(GameObject obj){
		if(enemyList.Contains(obj)){
			enemyList.Remove(obj);
        }
    }

	public void SetDoubleSpeed(float speedAdd){
		// A multiplier of zero or less falls back to 1.
		timeAdd = speedAdd > 0 ? speedAdd : 1;
	}
}
