/*
 * Runs one boss throwing attack as a sequence of ThrowCons steps. SetStart plays Attack2Start in
 * back mode or Attack1Start otherwise. After that, UpdateAnima, fed the animator state by
 * BossFly_AttackControl, moves through the steps. Left and right steps spawn their enemies once
 * the clip passes ThrowAniTimes. In back mode, spawns are spaced by each enemy's ThrowNextTime.
 * Idle steps wait loopTimes cycles. After the last step, the boss returns to SkyMove, either
 * directly or, in back mode, after AttackEnd plays.
 */
using UnityEngine;
using System;


public class BossFly_AttackThrow : MonoBehaviour 
{
    /// <summary>
    /// The order matches ThrowState, so aniName[state - 1] is that state's clip; for example
    /// ThrowRight (3) maps to index 2, "AttackRight".
    /// </summary>
    public static string[] aniName = new string[7]{
        "Attack1Start", "AttackLeft", "AttackRight", "AttackIdle", "Attack2Start", "AttackBack", "AttackEnd"
    };

    public bool BeThrowBack;

    [KV.VisibilityWithBool("BeThrowBack", false)]
	public GameObject throwLeft;
    [KV.VisibilityWithBool("BeThrowBack", false)]
    public GameObject throwRight;
    [KV.VisibilityWithBool("BeThrowBack", false)]
    public GameObject throwHandAni;

    [KV.VisibilityWithBool("BeThrowBack", true)]
    public GameObject throwBack;
    [KV.VisibilityWithBool("BeThrowBack", true)]
    public GameObject throwBackAni;

    /// <summary>
    /// Half-width of the random vertical offset applied to each spawn point.
    /// </summary>
    public float CreateEnemyYRange;

	public AttackThrow[] ThrowCons;

	/// <summary>
	/// Index of the current ThrowCons step; curThrowEnemyI is the index of the next enemy within
	/// that step.
	/// </summary>
	int curThrowI;
	int curThrowEnemyI;

    ThrowState curThrowState;
	string curThrowName;

	BossFly bossTarget;
	Animator myAnimator;
    AnimatorStateInfo animaInfo;

    /// <summary>
    /// 动画间隔
    /// </summary>
    float throwDelayTime;


    public void SetStart(BossFly _bossTarget, BossFly_AttackControl attackcontrol)
	{
		curThrowI = 0;
		curThrowEnemyI = 0;

		bossTarget = _bossTarget;
		myAnimator = bossTarget.GetAnimator();
        SetAnimaParam(BeThrowBack ? ThrowState.ThrowStart2 : ThrowState.ThrowStart1);
    }

    void SetAnimaParam(ThrowState newThrow)
	{
		curThrowState = newThrow;
		curThrowName = aniName[(int)newThrow - 1];
		// Normalized time 0 restarts the clip even if it is already playing. Layer -1 lets the
		// Animator find the layer that holds the state.
		myAnimator.Play(curThrowName, -1, 0);

        if (curThrowName.Equals("AttackBack"))
        {
            // Only the back-throw clip shows throwBackAni and plays the boss's gas sound; every
            // other clip hides it.
            if (throwBackAni)
                throwBackAni.SetActive(true);
            SoundEffectMgr.self.SetPlayEffectAC(bossTarget.GasAudioClip);
        }
        else
        {
            if (throwBackAni)
                throwBackAni.SetActive(false);
        }
    }
	
	public void UpdateAnima( AnimatorStateInfo stateInfo)
	{
        animaInfo = stateInfo;
        switch (curThrowState)
        {
            case ThrowState.ThrowStart1: 
            case ThrowState.ThrowStart2:
            {
                // The IsName test stops state info that still reports the previous clip from
                // counting as the end of this one.
                if (animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
                {
                    // curThrowI is 0 here, so the first step's state is played after the start
                    // clip.
                    SetAnimaParam(ThrowCons[curThrowI].throwState);
                }
                break;
            }
            case ThrowState.ThrowEnd:
            {
                if (animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
                {
                    bossTarget.SetState(ObjectBase.StateEnum.SkyMove);
                }
                break;
            }
            default:
            {
                // Covers the left, right, idle and back steps.
                UpdateThrow();
                break;
            }
        }
    }

    void UpdateThrow()
	{
		//播放结束
		if (curThrowI >= ThrowCons.Length)
			return;

        //动画间隔
        throwDelayTime -= Tool.deltaTime;

        // In forward mode, all remaining enemies of a step spawn together in the first frame past
        // ThrowAniTimes. In back mode the timer is refilled after each spawn, so spawns spread
        // across frames unless ThrowNextTime is zero or less.
        while (curThrowEnemyI < ThrowCons[curThrowI].ThrowEnemys.Length) 
		{
			if (CheckThrowEnemy()) 
			{
				AddThrowEnemy(ThrowCons[curThrowI]);
			}
            else
			  break;

            curThrowEnemyI++;
		}

        if (CheckThrowEnd()) 
		{
			curThrowI++;
			if (curThrowI >= ThrowCons.Length) 
			{
                // Forward mode ends the attack at once; back mode first plays AttackEnd, and the
                // ThrowEnd case returns the boss to SkyMove.
                if (!BeThrowBack)
                {
                    bossTarget.SetState(ObjectBase.StateEnum.SkyMove);
                }
                else
                {
                    SetAnimaParam(ThrowState.ThrowEnd);
                }
				return;
			}

			// Resets the enemy index so the next step starts spawning from its first enemy.
			curThrowEnemyI = 0;

			SetAnimaParam(ThrowCons[curThrowI].throwState);
		}
	}
    bool CheckThrowEnd()
    {
        //动画播放完毕
        if (ThrowCons[curThrowI].throwState == ThrowState.ThrowIdle)//中间状态
        {
            // An idle step ends after loopTimes full cycles; loopTimes 2 waits until
            // normalizedTime reaches 2.
            if (animaInfo.normalizedTime >= ThrowCons[curThrowI].loopTimes && animaInfo.IsName(curThrowName))
                return true;
            return false;
        }

        if (!BeThrowBack)
        {
            if (animaInfo.normalizedTime >= 1 && animaInfo.IsName(curThrowName))
                return true;
        }
        else//反向时添加间隔
        {
            // In back mode a step ends once all of its enemies are spawned, however far its clip
            // has played.
            if(curThrowEnemyI >= ThrowCons[curThrowI].ThrowEnemys.Length)
                return true;
        }

        return false;
    }
	bool CheckThrowEnemy()
	{
        // Idle steps never spawn, and a step with every enemy already spawned stops the loop in
        // UpdateThrow.
        if (curThrowState == ThrowState.ThrowIdle || curThrowEnemyI >= ThrowCons[curThrowI].ThrowEnemys.Length)
			return false;
				
        if (!BeThrowBack)
        {
            //动画播放时
            if (animaInfo.normalizedTime >= ThrowCons[curThrowI].ThrowAniTimes)
            {
                if (animaInfo.IsName(curThrowName))
                {
                    return true;
                }
            }
        }
        else
        {
            //反向时间间隔
            if (throwDelayTime <= 0)
            {
                // The gap before the next spawn comes from the enemy being spawned now.
                throwDelayTime = ThrowCons[curThrowI].ThrowEnemys[curThrowEnemyI].ThrowNextTime;
                return true;
            }
        }
        return false;
	}

    void AddThrowEnemy(AttackThrow attachThrow)
    {
        if (attachThrow.ThrowEnemys.Length <= 0 && curThrowEnemyI >= attachThrow.ThrowEnemys.Length)
            return;

        Vector3 ThrowPoint = Vector3.zero;

        if (curThrowState == ThrowState.ThrowLeft)
            ThrowPoint = throwLeft.transform.position;
        else if (curThrowState == ThrowState.ThrowRight)
            ThrowPoint = throwRight.transform.position;
        else
            ThrowPoint = throwBack.transform.position;

        // The spawn point takes its x from the boss, its y from the throw point plus a random
        // offset, and its z from the throw point; with y 5 and range 1 the y falls between 4 and
        // 6.
        ThrowPoint.Set(bossTarget.myTF.position.x, ThrowPoint.y + UnityEngine.Random.Range(-CreateEnemyYRange, CreateEnemyYRange), ThrowPoint.z);
        
        if (throwHandAni)
        {
            Data.self.objectPool.SetSpawn(throwHandAni, ThrowPoint, Quaternion.identity, null, true);
        }

        GameObject newEnemy = Data.self.objectPool.SetSpawn(attachThrow.ThrowEnemys[curThrowEnemyI].nomalEnemy, ThrowPoint, Quaternion.identity, null, true);
        // Pooled enemies with a MovePathControl are given this entry's extra move paths.
        MovePathControl mpc = newEnemy.GetComponent<MovePathControl>();
        if (mpc)
        {
            mpc.SetInit(attachThrow.ThrowEnemys[curThrowEnemyI].addMovePaths);
        }
    }
}
