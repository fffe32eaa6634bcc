/*
 * Spawns the selected chapter's enemy waves one entry at a time. Update counts WaitTime down, but
 * only while the last enemy spawned for a wave is gone or dead, and it stops spawning while a
 * dead-create enemy is alive. CreatEnemy places the next entry of the current wave from the object
 * pool, at a distance from the player given as a share of the camera's z span. A wave moves on
 * only once all of its entries have spawned and either its special enemy is dead or
 * Data.self.curAttakEnemyNum is zero or below. When no waves are left the component turns itself
 * off; OnEnable resets every counter, so enabling it again starts at wave 0.
 */
using UnityEngine;

public class BossPigCallMonster : MonoBehaviour
{
    private Biont specialBiont;
    private Biont deadCreatBiont;
    private Biont LastBiontOfWave;

    private bool ishaveSpecialBiont;
    private bool isDeadCreat;
    private float WaitTime;
    private int CurWaveI;
    private int CurBiontCreatI;
    private Vector3 creatPos;

    private ChapterMgr.Wave[] EnemyWaves;

    void OnEnable()
    {
        CurWaveI = 0;
        CurBiontCreatI = 0;

        WaitTime = 0;
        specialBiont = null;
        deadCreatBiont = null;
        LastBiontOfWave = null;

        isDeadCreat = false;
        ishaveSpecialBiont = false;
       
        // The waves are read again from the chosen chapter each time the component is enabled.
        EnemyWaves = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].EnemyWaves;
    }

    void Start()
    {
    }

    void Update()
    {
        // LastBiontOfWave stays null until a wave's final entry spawns. Until then the countdown
        // runs freely; after that it stalls until that enemy is dead or destroyed.
        if (LastBiontOfWave == null || LastBiontOfWave.isDead)
        {
            WaitTime -= Tool.deltaTime;
        }
            
        if (isDeadCreat)
        {
            if (deadCreatBiont == null || deadCreatBiont.isDead)
            {
                isDeadCreat = false;
                deadCreatBiont = null;
            }
        }

        // Once WaitTime is at or below zero, CreatEnemy runs every frame. After a wave is fully
        // spawned, these calls only check whether the wave may advance.
        if (WaitTime <= 0 && !isDeadCreat)
        {
            CreatEnemy();
        }
    }
    
    private void CreatEnemy()
    {
        if (CurWaveI<EnemyWaves.Length)
        {
            if (CurBiontCreatI<EnemyWaves[CurWaveI].Enemys.Length)
            {
                // The spawn point is the player's position moved along z by CreatPositionOfView
                // times the camera's z span. For example, 0.8 with a span of 20 spawns the enemy
                // 16 units further along z.
                creatPos = Data.self.CurPlayer.myTF.position + new Vector3(0, 0, CameraMgr.self.TheCameraZArea * EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPositionOfView);

                Biont biont = Data.self.objectPool.SetSpawn(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, Quaternion.identity).GetComponent<Biont>();

                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isSpecialEnemy)
                {
                    specialBiont = biont;
                    ishaveSpecialBiont = true;
                }
               
                // A dead-create entry sets WaitTime to 0 but holds the next spawn until this enemy
                // dies; any other entry waits its NextTime instead.
                if (EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].isDeadCreat)
                {
                    WaitTime = 0;
                    isDeadCreat = true;
                    deadCreatBiont = biont;
                }
                else
                {
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
                    isDeadCreat = false;
                }
                if (biont != null && biont.GetComponent<Enemy>())
                {
                    biont.GetComponent<Enemy>().SpawnInit();
                }

                CurBiontCreatI += 1;

                // The final entry of a wave is remembered so that Update can hold the countdown
                // until it dies.
                if (CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    LastBiontOfWave = biont;
                }
            }
            else
            {
                // All entries of the wave are out. A special enemy, if one spawned, gates the
                // advance by its own death; otherwise the advance waits for the attacking-enemy
                // count to reach zero.
                if (ishaveSpecialBiont)
                {
                    if (specialBiont.isDead)
                    {
                        CurWaveI += 1;
                        CurBiontCreatI = 0;

                        ishaveSpecialBiont = false;
                    }
                }
                else
                {
                    if (Data.self.curAttakEnemyNum <= 0)
                    {
                        CurWaveI += 1;
                        CurBiontCreatI = 0;
                    }
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
