/*
 * Runs one room's enemy encounter. When the player enters the trigger, the doors are shown and the
 * first wave is scheduled after FirstEnemyCreatTm. After that, each FixedUpdate steps through
 * EnemyWaves, spawning the current wave's enemies one at a time from the object pool. Spawns are
 * spaced by each entry's NextTime, or held while a dead-create enemy lives. A wave with boss
 * entries starts the boss intro instead, and it ends once the global boss count reaches zero. A
 * wave advances when biontCreated empties or its special enemy dies. Once every wave is done and
 * no enemies remain, the room either ends the game or endless mission, or hides the doors and
 * returns control.
 */
using UnityEngine;
using System.Collections.Generic;
using KV;

public class EnemyCreat : MonoBehaviour
{

	//-------------普通模式
	//门
	public Transform[] DoorTFs;
	//刷怪类别
	public EnemyCreatType enemyCreateType;
	//生成区间高
	[VisibilityWithEnum("enemyCreateType", true, new int[]{1})]
	public float enemyCreatHigh = 0f;
	//第一波 开始时间
	public float FirstEnemyCreatTm;
	/// <summary>
	/// Played in index order through CurWaveI.
	/// </summary>
	public Wave[] EnemyWaves;
	/// <summary>
	/// While set, the wave advances only when this enemy dies, not when biontCreated empties.
	/// </summary>
	private Biont specialBiont;
	/// <summary>
	/// Spawning pauses until this enemy is dead or the reference is null.
	/// </summary>
	private Biont deadCreatBiont;
	/// <summary>
	/// The wait countdown runs only while this is null or dead, so the gap after a wave's last
	/// spawn starts counting from its death.
	/// </summary>
	private Biont LastBiontOfWave;
	/// <summary>
	/// When cleared, a room with this set wins the game or ends the endless mission, instead of
	/// only hiding the doors.
	/// </summary>
	public bool isEndAttackRoom = false;
	#region
	private bool ishaveSpecialBiont = false;
	private bool isSpawnOver = false;
	/// <summary>
	/// Set by the delayed callback in StartSpawnEnemy. FixedUpdate does nothing until then.
	/// </summary>
	private bool isModeStart = false;
	[System.NonSerialized]
	public bool isHaveSceneEnemy = false;	
	private bool isModeOver = false;
	/// <summary>
	/// FixedUpdate ends the boss wave only when both boss flags hold and curAttackBossNum is zero.
	/// </summary>
	private bool isCreatBoss = false;//生成boss标志
	private bool isCreatingBoss = false;//正在生成boss标志
	private bool isDeadCreat = false;//死亡生成标志
	/// <summary>
	/// Seconds until the next spawn, counted down in createEnemyWithWaves.
	/// </summary>
	private float WaitTime = 0f;
	public int CurWaveI = 0;
	private int CurBiontCreatI = 0;
	/// <summary>
	/// Index of the boss wave. While the boss is under way, CreatEnemy rolls CurWaveI back to it,
	/// so later waves are not reached.
	/// </summary>
	private int bossEnemyCreatLoopI = 0;
	private Vector3 creatPos = Vector3.zero;
	/// <summary>
	/// Editor active states of the two doors. They are restored in OnEnable and after an endless
	/// room ends.
	/// </summary>
	private bool recordDoor0;
	private bool recordDoor1;

	public Vector3 fixPos = new Vector3(0, 0, 10);
	private bool isClosedDoor = false; //门是否关闭
	private bool isCreated = false; //怪物类boss房是否已经出生
	public List<Biont> biontCreated = new List<Biont> (); //怪物类boss房，已出生biont总汇
	#endregion

	//------------------step
	[System.Serializable]
	public class Wave
	{
		public EnemyClass[] Enemys;
		public BossClass[] BossEnemys;
	}
	[System.Serializable]
	public class BossClass
	{
		public GameObject Obj;
		public Transform enemyCreatPosition;
		[CNName("出现位置,按照屏幕的比例来，默认1", false)]
		public float multipleOfCamera = 1;
	}


	/// <summary>
	/// Captures the starting door states once, before any spawning toggles them.
	/// </summary>
	void Awake()
	{
		recordDoor0 = DoorTFs [0].gameObject.activeSelf;
		recordDoor1 = DoorTFs [1].gameObject.activeSelf;
	}
	void OnEnable ()
	{
		// Resets per-run progress so a re-enabled room replays from wave 0. The mode flags are
		// reset only in endless mode, so elsewhere a finished room stays finished.
		ishaveSpecialBiont = false;
		CurWaveI = 0;
		CurBiontCreatI = 0;
		isDeadCreat = false;
		LastBiontOfWave = null;

		biontCreated = new List<Biont>();
        isClosedDoor = false;
        isCreated = false;
		
        if (Data.self.endlessMode)
        {
			isModeStart = false;
			isModeOver	= false;
			isSpawnOver = false;
        }

		DoorTFs [0].gameObject.SetActive (recordDoor0);
		DoorTFs [1].gameObject.SetActive (recordDoor1);
	}

	//生成怪
	void CreatEnemy ()
	{
		// Each call does one step: enter the boss branch, spawn the next enemy of the current
		// wave, or judge whether the wave is cleared. After the last wave, it only sets
		// isSpawnOver once the global enemy and boss counts are zero.
		if (CurWaveI < EnemyWaves.Length)
		{
			//生成一波敌人出生
			if (EnemyWaves [CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss) {
				// A wave is treated as a boss wave when it has boss entries and no boss is already
				// under way.
				SetCreatBoss (EnemyWaves [CurWaveI].BossEnemys);
				bossEnemyCreatLoopI = CurWaveI;	
			} else {			
				if (CurBiontCreatI < EnemyWaves [CurWaveI].Enemys.Length) {
					if (enemyCreateType == EnemyCreatType.Freedom) {
						// Freedom spawns ahead of the player along z by TheCameraZArea ×
						// CreatPositionOfView. For example, an area of 20 and a factor of 0.5 give
						// player z + 10.
						creatPos = Data.self.CurPlayer.myTF.position 
						+ new Vector3 (0, 0, CameraMgr.self.TheCameraZArea * EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].CreatPositionOfView);
					} else {
						// Otherwise the enemy appears past a screen edge. IsLeft uses corner 0's z
						// minus the offset, and the other side uses corner 1's z plus it, keeping
						// the player's x and y.
						if (EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].IsLeft) {
							creatPos = new Vector3 (Data.self.CurPlayer.myTF.position.x,
						                       Data.self.CurPlayer.myTF.position.y,
						                       CameraMgr.self.getCornersPos () [0].z
						                       - CameraMgr.self.TheCameraZArea * EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].CreatPositionOfView);
						} else {
							creatPos = new Vector3 (Data.self.CurPlayer.myTF.position.x, Data.self.CurPlayer.myTF.position.y, CameraMgr.self.getCornersPos () [1].z
						                        + CameraMgr.self.TheCameraZArea * EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].CreatPositionOfView);
						}
					}
					GameObject temp = Data.self.objectPool.SetSpawn (EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].Obj, creatPos, Quaternion.identity, null, true);			
					Biont tempBiont = temp.GetComponent<Biont> ();
					tempBiont.InitParent (this);
					
					if (EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].isSpecialEnemy) {
						specialBiont = temp.GetComponent<Biont> ();
						ishaveSpecialBiont = true;
					}

					// A dead-create entry holds the next spawn until this enemy dies.
					if (EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].isDeadCreat) {
						//怪非仅出现一波情况下，需要将等待时间设为0，否则生成下只怪将一直卡在等待时间上
						WaitTime = 0;
						isDeadCreat = true;
						deadCreatBiont = temp.GetComponent<Biont> ();
					} else {
						// One frame's deltaTime is added on top of NextTime, so a NextTime of 0
						// still leaves a positive wait for the first countdown step to consume.
						WaitTime = EnemyWaves [CurWaveI].Enemys [CurBiontCreatI].NextTime + Tool.deltaTime;
						isDeadCreat = false;
					}
			
					if (temp != null && temp.GetComponent<Enemy> ()) {
						temp.GetComponent<Enemy> ().SpawnInit (false, IdleType.Idle0);
					}
			
					CurBiontCreatI++;
			
					// The last spawn of the wave is remembered, so the next wait counts only after
					// it dies.
					if (CurBiontCreatI >= EnemyWaves [CurWaveI].Enemys.Length) {
						LastBiontOfWave = temp.GetComponent<Biont> ();
					}
				} else {
					// With a special enemy in the wave, only its death advances the wave; other
					// survivors are not waited for.
					if (ishaveSpecialBiont) {
						if (specialBiont.isDead) {
							CurWaveI++;
							CurBiontCreatI = 0;
							specialBiont = null;
							ishaveSpecialBiont = false;
							ChapterMgr.self.CurResucedEnemyWaveNum++;
							if (CurWaveI < EnemyWaves.Length) {
								ShowEnemyWaves ();
							}
						} 
						
					} else if (biontCreated.Count <= 0) {
						CurWaveI++;
						CurBiontCreatI = 0;
						// Cleared loops of the boss wave are not counted as new waves.
						if (!isCreatingBoss)
							ChapterMgr.self.CurResucedEnemyWaveNum++;
						if (CurWaveI < EnemyWaves.Length) {
							ShowEnemyWaves ();
						}
					}					
					// While the boss is under way, the index is rolled back. The boss wave's
					// Enemys list then spawns again in a loop until FixedUpdate ends the boss
					// wave.
					if (isCreatingBoss) {
						CurWaveI = bossEnemyCreatLoopI;	
					}
				}
			}
		}
        else
        {
            if (Data.self.curAttakEnemyNum <= 0 && Data.self.curAttackBossNum <= 0)
            {
                isSpawnOver = true;
                // Pre-placed scene enemies count as one extra cleared wave.
                if (isHaveSceneEnemy)
                {
					ChapterMgr.self.CurResucedEnemyWaveNum++;
                }
            }
        }
    }

	//创建boss
	void SetCreatBoss (BossClass[] BossEnemys)
	{
		// In direct start nothing is spawned and the boss counts as already spawned, while
		// isCreatingBoss is still set, so CreatEnemy stops entering the boss branch.
		if (!Data.self.isDirectStart) {
			// Buttons and player control are disabled for the boss intro. Only BossEnemys[0] is
			// used, both for the intro choice and for the spawn.
			Data.self.beBtnDisable = true;
			Data.self.CurPlayer.IsDisControl = true;
			// Boss types not matched below fall back to this default intro.
			ChapterBossEnum curBossEnumVal = ChapterBossEnum.机甲灰太狼;
			Enemy temEnemy = BossEnemys [0].Obj.GetComponent<Enemy> ();
			if (temEnemy.biontType == BiontType.炸弹球BOSS) {
				curBossEnumVal = ChapterBossEnum.机甲灰太狼二世;
			} else if (temEnemy.biontType == BiontType.狼族大将军) {
				curBossEnumVal = ChapterBossEnum.狼族大将军;
			} else if (temEnemy.biontType == BiontType.狂暴大野猪) {
				curBossEnumVal = ChapterBossEnum.狂暴大野猪;
			}
			// The spawn happens inside this callback. Until it runs, isCreatBoss stays false and
			// FixedUpdate cannot end the boss wave.
			GamePanel.self.SetShowBossCome (curBossEnumVal, delegate() {
				Data.self.beEndLessBoss = true;
				
				if (enemyCreateType == EnemyCreatType.Freedom) {
					// Offsets use enemyCreatHigh for y and multipleOfCamera × TheCameraZArea for
					// z, with a non-positive multiple treated as 1. For example, an area of 20 and
					// a multiple of 1.5 give z + 30.
					creatPos =  Data.self.CurPlayer.myTF.position + new Vector3 (0, enemyCreatHigh, CameraMgr.self.TheCameraZArea 
					                                                             * (BossEnemys [0].multipleOfCamera > 0 ? BossEnemys [0].multipleOfCamera : 1.0f));
				} else {
					creatPos = BossEnemys [0].enemyCreatPosition.position;
				}
				GameObject temp = Data.self.objectPool.SetSpawn (BossEnemys [0].Obj, creatPos, Quaternion.identity, null, false);
				Biont tempBiont = temp.GetComponent<Biont> ();
				tempBiont.InitParent (this);
				// Spawned with the last argument false, so it is activated here explicitly.
				temp.SetActive (true);
				
				if (temp.GetComponent<Enemy> ()) {
					temp.GetComponent<Enemy> ().SpawnInit (false, IdleType.Idle0);
				}
				BossFly tempBossFly = temp.GetComponent<BossFly> ();
				if(tempBossFly) {
					tempBossFly.SetBossFlyInSky(false);
				}
				// A BossFly does not count itself as the Enemy bosses do, so it is counted here;
				// FixedUpdate waits for that count to reach zero before it ends the boss wave.
				if (temp.GetComponent<BossFly> () != null) {
					Data.self.curAttackBossNum++;
				}			
				
				isCreatBoss = true;
				
				// The doors are hidden once the boss is in.
				for (int i = 0; i < DoorTFs.Length; i++) {
					DoorTFs [i].gameObject.SetActive (false);
				}			
			});
			// The boss music starts at once, before the callback runs.
			SoundEffectMgr.self.SetPlayBgAC (UiMgr.self.BossBgAudio);
		} else {
			isCreatBoss = true;
		}
		// Set in both branches, so the boss branch is never re-entered for this wave.
		isCreatingBoss = true;
	}

	//必须有等待时间情况下，才能 触发死亡生成的功能
	void createEnemyWithWaves ()
	{
		// Time runs down only once the wave's last spawn is gone. This is why a dead-create entry
		// needs a wait time for the feature to take effect.
		if (LastBiontOfWave == null || LastBiontOfWave.isDead) {
			WaitTime -= Tool.deltaTime;
		}
		if (isDeadCreat) {
			// The gate lifts when the watched enemy dies or is no longer referenced.
			if(deadCreatBiont == null || deadCreatBiont.isDead) {		
				isDeadCreat = false;
				deadCreatBiont = null;
			}
		}
		// CreatEnemy runs only when both the wait has elapsed and no dead-create enemy blocks it.
		if (WaitTime <= 0 && !isDeadCreat) {
			CreatEnemy ();		
		}
	}
	
	void FixedUpdate ()
	{
		// At 20 or more living attackers, both spawning and the end check pause until some die.
		if (!isModeStart || isModeOver || Data.self.isGameOver || Data.self.isGameWin || Data.self.curAttakEnemyNum >= 20
			|| Data.self.CurPlayer == null || !Data.self.CurPlayer.isComeEnd) {
			return;
		}
		
		CheckToCloseDoor ();
		
		if (!isSpawnOver) {
			// Ends the boss wave by jumping CurWaveI past the last wave, so the next CreatEnemy
			// goes straight to the final check.
			if (isCreatingBoss && isCreatBoss && Data.self.curAttackBossNum <= 0) {
				isCreatBoss = false;
				isCreatingBoss = false;
				CurWaveI = EnemyWaves.Length;
			}
				
			createEnemyWithWaves ();
			if (!Data.self.isAttackMode) {
				Data.self.isAttackMode = true;
			}			
		} else {
			// Clearing also waits until the player is out of the Skill state.
			if (Data.self.curAttackBossNum <= 0 && Data.self.curAttakEnemyNum <= 0 &&
				Data.self.CurPlayer.curStateType != Player.StateEnum.Skill) {
				if (isEndAttackRoom) {
					// In endless mode, the room reports its grandparent object as finished and
					// resets its counters and doors, so it can be played again.
					if (Data.self.endlessMode) {
						EndLessModeMgr.Instance.SetMissionOver (gameObject.transform.parent.parent.gameObject);
						isModeStart =false; 
						isSpawnOver = false; 
						isModeOver = true;
						ishaveSpecialBiont = false;
						CurWaveI = 0;
						CurBiontCreatI = 0;
						isDeadCreat = false;
						DoorTFs[0].gameObject.SetActive(recordDoor0);
						DoorTFs[1].gameObject.SetActive(recordDoor1);
						GamePanel.self.showGameWin();

                        StartSetPlayerCanControl();
                        CameraMgr.self.SetCameraMove(true, 0f, 0f, 0f, 0.5f);

                    }
                    else
                    {
                        StartSetPlayerCanControl();
                        Data.self.GameWin();
                    }
                       
                }
                else
                {
                    // In a Limit_Time chapter, a cleared non-final room leaves the doors and mode
                    // as they are.
                    if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType != ChapterTargetType.Limit_Time)
                    {
                        StartSetPlayerCanControl();
                        isModeOver = true;
                    }
                   
                }
			}
		}
	}

    private void StartSetPlayerCanControl()
    {

        // Hands control back: restores rotation, leaves attack mode, hides every door and frees
        // the camera's door limits.
        Data.self.CurPlayer.SetRotation(true);
        Data.self.isAttackMode = false;
        for (int i = 0; i < DoorTFs.Length; i++)
        {
            DoorTFs[i].gameObject.SetActive(false);
        }
       
		CameraMgr.self.SetDoor (true, Vector3.zero, Vector3.zero);

    }
	void OnTriggerEnter (Collider other)
	{
		// Entries are ignored once the waves have started, or before the player has finished
		// arriving.
		if (isModeStart) {
			return;
		}
		if (Data.self.CurPlayer == null || !Data.self.CurPlayer.isComeEnd) {
			return;
		}
		
		// The colliding object must both be on the player layer and carry a Player component.
		if (other.gameObject.layer == Data.self.playerLayer && other.gameObject.GetComponent<Player> () != null) {
			//生成一波敌人出生
			StartSpawnEnemy ();
			Data.self.isAttackMode = true;
			
			ChapterMgr.self.CurEnemyCreatType = enemyCreateType;
		}
	}

	void StartSpawnEnemy ()
	{
		// After FirstEnemyCreatTm, sets the shown wave number to CurWaveI + 1 (1 on a fresh start)
		// and starts the mode.
		Tool.SetCoroutine (this, delegate() {
						//----------------新加出现界面怪物
						ChapterMgr.self.CurResucedEnemyWaveNum = CurWaveI + 1;
						ShowEnemyWaves ();		
						//-------------------------
						isModeStart = true;
				}, FirstEnemyCreatTm, false);
				
		
		// The camera is limited to the span between the doors, widened by fixPos on each side.
		CameraMgr.self.SetDoor (Data.self.CurPlayer.isOnPlane ? true : false, 
		                        DoorTFs [0].position - fixPos, DoorTFs [1].position + fixPos);
		// Only the default creation type resets the camera to its original depth and height.
		if (enemyCreateType == default(EnemyCreatType)) {
			CameraMgr.self.SetCameraMove (false, 
			                              CameraMgr.self.Orideepth, CameraMgr.self.Oriheigh, 0.0f, 0.5f);
		}
	
		for (int i = 0; i < DoorTFs.Length; i++) {
			DoorTFs [i].gameObject.SetActive (true);
		}
	}

	//------------------专司界面显示怪物波数的方法
	private void ShowEnemyWaves ()
	{
		//练习模式不用显示
		if (Data.self.isDirectStart) {
			return;
		}
		// In endless mode, only the default creation type shows progress, out of this room's wave
		// count. Otherwise, only Resuce_Animal_Mode chapters show it, against the chapter's
		// target.
		if (Data.self.endlessMode) {
			if (enemyCreateType == default(EnemyCreatType)) {
				GamePanel.self.showAnimalWavesNear (ChapterMgr.self.CurResucedEnemyWaveNum, EnemyWaves.Length);
			}
            return;
		}
        
        if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].chapterType == ChapterTargetType.Resuce_Animal_Mode)
        {
			GamePanel.self.showAnimalWavesNear (ChapterMgr.self.CurResucedEnemyWaveNum,
			                                    ChapterMgr.self.chaptersCtrl [Data.self.selectChapterI].resuceAnimalModeNums);
		}
	}

	/// <summary>
	/// Adds the biont created.
	/// </summary>
	/// <param name="biont">Biont.</param>
	public void AddBiontCreated(Biont biont){
		// Duplicates are ignored, so a biont is counted once.
		if (biontCreated.Contains (biont)) {
			return;
		}
		// isCreated is set once a biont is added while on the last wave, or when there are no
		// waves. It arms CheckToCloseDoor.
		if (EnemyWaves.Length <= 0 || CurWaveI == EnemyWaves.Length - 1) {
			if(!isCreated) {
				isCreated = true;
			}
		}
		biontCreated.Add(biont);
	}
	/// <summary>
	/// Removes the biont created.
	/// </summary>
	/// <param name="biont">Biont.</param>
	public void RemoveBiontCreated(Biont biont){
		if (!biontCreated.Contains (biont)) {
			return;
		}
		biontCreated.Remove (biont);
	}

	/// <summary>
	/// Checks to close door.
	/// </summary>
	private void CheckToCloseDoor(){
		// Hides the doors once, the first time the last wave's bionts are all removed;
		// isClosedDoor prevents repeats.
		if (isCreated && !isClosedDoor) {
			if (EnemyWaves.Length <= 0 || CurWaveI >= EnemyWaves.Length - 1) {
				if (biontCreated.Count <= 0) {
					isClosedDoor = true;
					for(int i = 0;i < DoorTFs.Length;i++) {
						DoorTFs[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
