/*
 * Counts the distance flown each frame and wins the chapter once the rounded distance reaches the
 * chapter's targetDis. Start logs an error if the chapter type is not FlyDistance.
 */
using UnityEngine;
using KV;

public class ReachEndFlyMode : MonoBehaviour {

	//玩家飞行的终点
	private float targetDis;
	private float curDis;
	private bool isReachEnd = false;
	private int lastDis = 0;
	public float speed = 5.0f;
	public float accelerate = 3.0f;
	// Use this for initialization
	void Start () {
		isReachEnd = false;
		targetDis = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].targetDis;
		lastDis = 0;
		if (ChapterMgr.self.chaptersCtrl [Data.self.selectChapterI].chapterType != ChapterTargetType.FlyDistance) {
			Debug.LogError("把FlyEnemyWave上面的ReachEndFlyMode删掉");
		}
    }
	
	// Update is called once per frame
	void Update () {
		if (isReachEnd) {
			return;
		}
		// Adds speed × deltaTime, tripled while accelerating. With a speed of 5 and a 0.02 s
		// frame, that is 0.1, or 0.3 while accelerating.
		curDis += Tool.deltaTime * (FlyShootModel.self.isAccelerate ? 3 : 1) * speed;
		FlyShootModel.self.showDis = Mathf.RoundToInt (curDis);
		if (lastDis != FlyShootModel.self.showDis) {
			lastDis = FlyShootModel.self.showDis;
		}

		// The rounded value is compared, and isReachEnd stops all later updates.
		if (FlyShootModel.self.showDis >= targetDis) {
			isReachEnd = true;
			Data.self.isGameWin = true;
			if (!Data.self.isDirectStart) {
				Data.self.GameWin ();
			}else{
				Debug.Log("胜利了");
			}
		}
	}		
}
