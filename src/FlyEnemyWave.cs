/*
 * Plays fly-mode waves in order while the mode state is Fly_Run. Each FlyEnemyWaveCreat is
 * activated after the previous one reports it is over and its own waitTime has passed. The
 * previous wave is then deactivated, and the current speed multiplier is passed on to the new one.
 * After the last wave has started and finished, it sets isGameWin, calling GameWin outside direct
 * start.
 */
using UnityEngine;

public class FlyEnemyWave : MonoBehaviour {

	public FlyEnemyWaveCreat[] enemyCreatWaves;
	private float flyTime = 0.0f;
	private int curEnemyWaveIndex = 0;
	private FlyEnemyWaveCreat curEnemyCreatWave;
	private float addSpeed;

	void OnEnable (){
		flyTime = 0.0f;
		curEnemyWaveIndex = 0;
		curEnemyCreatWave = null;
		addSpeed = 1.0f;
	}

	void Update () {
		if (Data.self.isGameWin || !Data.self.beFlyModel || FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run) {
			return;
		}

		if(Data.self.isGameOver){
			return;
		}
		CreateEnemy ();
		//精灵子对象生成完 而且 敌人出发点走完了

		if (CheckEnemyWaveOver()) {
			Data.self.isGameWin = true;
			if (!Data.self.isDirectStart) {
				Data.self.GameWin ();
			}else{
				Debug.Log("胜利了");
			}
		}
	}

	private bool CheckEnemyWaveOver(){
		//精灵子对象生成完 而且 敌人出发点走完了
		if (curEnemyWaveIndex >= enemyCreatWaves.Length ) {
			// With an empty wave array, curEnemyCreatWave stays null and the level counts as won
			// at once.
			if(curEnemyCreatWave == null || curEnemyCreatWave.BeCreatWaveOver()){
				return true;
			}
		}
		return false;
	}

	private void CreateEnemy () {
		if (curEnemyWaveIndex >= enemyCreatWaves.Length || (curEnemyCreatWave != null && !curEnemyCreatWave.BeCreatWaveOver())) {
			return;
		}
		// flyTime grows only after the current wave is over. A waitTime of 3 therefore means 3
		// seconds after it finishes.
		flyTime += Time.deltaTime;		
		FlyEnemyWaveCreat temCreatWave =  enemyCreatWaves[curEnemyWaveIndex];

		if (flyTime < temCreatWave.waitTime) {
			return;
		}

		//时间 开始了生成下面物体
		temCreatWave.gameObject.SetActive(true);
		if (curEnemyCreatWave) {
			curEnemyCreatWave.gameObject.SetActive (false);
		}
		curEnemyCreatWave = temCreatWave;
		curEnemyCreatWave.SetDoubleSpeed (addSpeed);
		flyTime = 0;
		curEnemyWaveIndex ++;
	}

	public void SetDoubleSpeed(float speedAdd){
		addSpeed = speedAdd;
		if (curEnemyCreatWave) {
			curEnemyCreatWave.SetDoubleSpeed (addSpeed);
		}
	}
}
