/*
 * Drives the in-game task announcements: the start-of-level target, wave warnings, endless-wave
 * banners, the reward-role tip and the win animation. Which branch runs depends on
 * Data.self.endlessMode, and campaign levels read their target from ChapterMgr using
 * Data.self.selectChapterI. When the win animation finishes, its callback opens either the endless
 * treasure panel or a chain of offer panels that ends in the success panel. The endless win-sound
 * index is kept in this component, so its rotation carries on from one win to the next.
 */
#pragma warning disable 0618
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TaskShow : MonoBehaviour
{
    public TaskStart taskStart;

    public TaskTip taskTip;

    public GameWinAni winAni;

    public TaskEndLessWave taskEndLessWave;

    public GameObject taskEndLessStart;

    public TipRewardRole tipRewardRole;

    public GameWinAni endLessWinAni;

    private int soundidnex = 0;

    /// <summary>
    /// Hides the start, tip and win views each time this object is enabled, so a view left over
    /// from a previous run stays hidden until it is called for.
    /// </summary>
    private void OnEnable()
    {
        winAni.gameObject.SetActive(false);
        taskStart.gameObject.SetActive(false);
        taskTip.gameObject.SetActive(false);
    }

	public void setStartTask()
    {
        if (Data.self.endlessMode)
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_TargetApp);
            taskEndLessStart.SetActive(true);
        }
        else
        {
            ChapterMgr.ChapterContrl chapterContrl = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI];
            taskStart.ShowTaskStart(chapterContrl);
        }
    }

    public void showAnimalWavesNear(int wavenums,int maxwave)
    {
        taskTip.showTaskTip(wavenums, maxwave);
    }

    public void SetEndLessWaveStart(int num)
    {
        // The first endless wave (num 1) waits 6.5 seconds before its banner, and every later wave
        // shows at once.
        StartCoroutine(ShowEndLessWave(num==1? 6.5f:0f,num));
    }

    IEnumerator ShowEndLessWave(float delay,int num)
    {
        yield return new WaitForSeconds(delay);
        taskEndLessWave.SetShowEndLessWave(num);
    }

	public void showGameWinAni()
	{
        if (Data.self.endlessMode)
        {
            // The index advances before the clip plays and wraps to 0 at the array length, so with
            // three clips the plays go 1, 2, 0, 1, and so on.
            soundidnex++;
            if (soundidnex >= SoundEffectMgr.self.E_EndlessSuccess.Length)
            {
                soundidnex = 0;
            }
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_EndlessSuccess[soundidnex]);
            endLessWinAni.showWinAni(() => {
                PanelEndLessGetTreasure.OpenPanel();
            });
        }
        else
        {
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Pass_Level[UnityEngine.Random.Range(0, 1)]);
            winAni.showWinAni(() =>
            {
                // Runs after the win animation ends, and opens nothing further if the game panel
                // is no longer active.
                if (!GamePanel.bePanelActive())
                {
                    return;
                }
                
                #region 成功关闭
                /////////////////////////成功前置弹出save car//////////////////////////////////////////////////
                if (Data.self.isGameOver)
                {
                    return;
                }
                // When TryPushControl is set, chapters 0 and 2 offer the car gift and then the VIP
                // panel, and chapters 4 and 6 offer the role gift. The first unbought offer opens
                // and returns, so the success panel is skipped for this win.
                if (AldeniaManager.GetInstance.TryPushControl)
                {
                    if (Data.self.selectChapterI == 0 || Data.self.selectChapterI == 2)
                    {
                        if (!PanelGiftCarAll.CheckBuy())
                        {
                            PanelGiftCarAll.OpenPanel(true);
                            return;
                        }
                        else if (!PanelVip.beBuyVip2)
                        {
                            PanelVip.OpenPanel(PanelVip.VIPShowType.超级至尊VIP, true);
                            return;
                        }
                    }
                    else if (Data.self.selectChapterI == 4)
                    {
                        if (!PanelGiftRoleAll.CheckBuy())
                        {
                            PanelGiftRoleAll.OpenPanel(0, true);
                            return;
                        }
                    }
                    else if (Data.self.selectChapterI == 6)
                    {
                        if (!PanelGiftRoleAll.CheckBuy())
                        {
                            PanelGiftRoleAll.OpenPanel(0, true);
                            return;
                        }
                    }
                }
                // Reached when the game is not over and no offer panel was opened.
                PanelGameSuccess.OpenPanel();
                #endregion
            });
        }
	}

    /// <summary>
    /// Does nothing when tipRewardRole is unassigned.
    /// </summary>
    public void ShowTipRewardRole()
    {
        if (tipRewardRole)
        {
            tipRewardRole.SetShowTipRewardRole();
        }
    }
}
