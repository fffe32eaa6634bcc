/*
 * Runs the stage-two robot boss and its two riders, BossHTL and BossHongTL. On enable it hides the
 * riders, body pieces and rush camera, stores the rush camera's pose, and restores the animator
 * pose and gravity. Damage works as in stage one. At zero HP, setDead uses BeHasXJJJ to choose
 * between the rider getting out (the car-push route, death step 0) and death step 1. SetRush is
 * the jump that ends in PanelPushBuyCar, and StartDead clears all enemies and gives control back.
 * GetAttackI steps through the attacks in order and lights the matching attack signs.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 晚上二关Boss灰太狼
/// </summary>
public class BossRobot_Stage2 : Enemy
{
    /// <summary>
    /// Holds the sign transforms for one attack; SetAttackSign picks the group by curAttackI.
    /// </summary>
    [System.Serializable]
    public class AttackSign
    {
        public Transform[] LightSign;
    }
    public AttackSign[] attackSigns;

    public BossType bossType;
    public float CameraSetDeepth;
    public float CameraSetWide;
    public float CameraSetHeigh;
    bool isCanBeAttack;
    [CNName("灰太狼")]
    public BossHTL bossHTL;
    [CNName("灰太狼位置")]
    public Transform huiTaiLangPosTF;
    int CurChapterBossHpOfOne;
    [CNName("红太狼")]
    public BossHongTL bossHongTL;
    public GameObject rushCamera;
    public Transform XYYPos;
    [CNName("跳跃位置")]
    public Vector3 jumpPosOffestV3;
    [CNName("跳跃角度")]
    public Vector3 jumpAngleOffestV3;
    [CNName("跳跃等待时间")]
    public float delayPushJump = 0.5f;
    [CNName("跳跃时间")]
    public float jumpPushTime = 0.5f;
    [CNName("跳跃高度")]
    public float jumpPushHieght = 30f;
    [CNName("抢夺成功音效")]
    public AudioClip successAC;
    [System.NonSerialized]
    public int curAttackTimes;
    /// <summary>
    /// Local position of the rush camera, taken on the first SetRush; Vector3.zero means it has not
    /// been captured yet.
    /// </summary>
    Vector3 initRushCamera;
    /// <summary>
    /// When set, GetAttackI moves attacks 0 and 1 on to 2 and 3.
    /// </summary>
    [System.NonSerialized]
    public bool isFollowCAlreadDead;
    public Transform[] bodyMaterials;
    public GameObject speicalCamera;
    [System.NonSerialized]
    public bool beDeadAniOver;
    /// <summary>
    /// World pose of the rush camera, captured on enable before SetRush can move it.
    /// </summary>
    [System.NonSerialized]
    public Vector3 rushCameraPos;
    [System.NonSerialized]
    public Vector3 rushCameraAngle;
    public SetChangeMaterial[] setChangeMaterials;
    public GameObject laughEffect;
    [Range(0f, 1f)]
    public float showLaughEffectTime;
    public AttackConfig[] attackConfigs;
    public float loopAttackInterval;
    public float HurtNumY = 2f;
    public float HurtNumZ = 2f;

    protected override void SubOnEnable()
    {
        Data.self.curAttackBossNum++;
        BeInvincible = true;
        beDeadAniOver = false;
        for (int i = 0; i < ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues.Length; i++)
        {
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].bossType == bossType)
            {
                CurChapterBossHpOfOne = ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].BossHpConfigues[i].BossHpOfOne;
                break;
            }
        }
        for (int i = 0; i < bodyMaterials.Length; i++)
        {
            bodyMaterials[i].gameObject.SetActive(false);
        }
        // Warns when the HP would need 98 or more bars.
        if (curHp / CurChapterBossHpOfOne >= 98)
        {
            Debug.Log("BossHpConfigues设置的太小了");
        }

        curAttackTimes = 0;
        curAttackI = 0;
        Data.self.beBtnDisable = true;
        if (!Data.self.isDirectStart)
        {
            GamePanel.self.showBossHp(this, CurChapterBossHpOfOne, maxHp, ChapterBossEnum.机甲灰太狼);
        }
        bossHTL.gameObject.SetActive(false);
        bossHongTL.gameObject.SetActive(false);
        rushCamera.SetActive(false);
        rushCameraAngle = rushCamera.transform.eulerAngles;
        rushCameraPos = rushCamera.transform.position;
        // Undoes the model rotation and offset that SetRush applies.
        myAnimator.transform.localEulerAngles = initAnimatorAngle;
        myAnimator.transform.localPosition = Vector3.zero;
        // SetRush turns gravity off for the jump, so it is turned back on here.
        myRigidbody.useGravity = true;
        for (int i = 0; i < setChangeMaterials.Length; i++)
        {
            if (setChangeMaterials[i])
                setChangeMaterials[i].SetType(!GameDataSave.BeHas(24) ? 0 : 1);
        }
    }

    /// <summary>
    /// Unparents whatever is attached under XYYPos as the boss is disabled, so it does not stay on
    /// the boss.
    /// </summary>
    protected override void SubDisable()
    {
        base.SubDisable();
        if (XYYPos.childCount > 0)
        {
            XYYPos.DetachChildren();
        }
    }

    public override void SetComeState()
    {
        myAnimator.Play("Enter", -1, 0f);
        curStateType = StateEnum.Enter;
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (curHp <= 0 || attack <= 0 || BeInvincible) return;
        curHp -= attack;
        if (attack < 9999)
        {
            Vector3 pos = new Vector3(bodyCenterV3.x, bodyCenterV3.y + HurtNumY + UnityEngine.Random.Range(-2, 2), bodyCenterV3.z + UnityEngine.Random.Range(-HurtNumZ, HurtNumZ));
            if (!Data.self.isDirectStart)
            {
                if (isCrit)
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiCriticalHurtNumObj, pos).GetComponent<UINumber>().SetImaNum(attack);
                }
                else
                {
                    Data.self.uiPool.SetSpawn(Data.self.uiHurtNumObj, pos).GetComponent<UINumber>().SetImaNum(attack);
                }
            }
        }
        // The killing hit angers the rider, locks input and hands over to setDead.
        if (curHp <= 0)
        {
            bossHTL.SetPlay("Angry");
            Data.self.beBtnDisable = true;
            Data.self.CurPlayer.IsDisControl = true;
            SetState(StateEnum.Idle);
            setDead();
        }
    }

    protected override void setDead()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        // The callback has zero delay. When the car push is allowed, the rider gets out with the
        // star ending; curDeadI is 0 for that route and 1 otherwise, and DeadStepIndex is reset to
        // 0 before the Dead state starts.
        Tool.SetCoroutine(this, delegate
        {
            bool isCanPushCar = BeHasXJJJ();
            if (isCanPushCar)
            {
                bossHTL.SetHuiTaiLangGetOutOf(isCanPushCar);
            }
            if (speicalCamera)
            {
                speicalCamera.SetActive(true);
            }
            curDeadI = !isCanPushCar ? 1 : 0;
            myAnimator.SetInteger("DeadStepIndex", 0);
            SetState(StateEnum.Dead);
        }, 0);
    }

    /// <summary>
    /// True when the save has T_Car at 4. Without it, chapters up to index 2 also return true if
    /// AldeniaManager's JudgeChannel is true or TryPushControl is false; from chapter index 3 on,
    /// the result is false without the car.
    /// </summary>
    public bool BeHasXJJJ()
    {
        bool isCanPushCar = GameDataSave.BeHas(RoleType.T_Car, 4);
        if (Data.self.selectChapterI <= 2 && !isCanPushCar)
        {
            if (AldeniaManager.GetInstance.JudgeChannel() || !AldeniaManager.GetInstance.TryPushControl)
            {
                isCanPushCar = true;
            }
        }
        return isCanPushCar;
    }

    protected override IEnumerator StartDead()
    {
        if (speicalCamera)
        {
            speicalCamera.SetActive(false);
        }
        // Unlike stage one, each effect spawns at once and its EffectCD wait comes after it.
        for (int i = 0; i < _Dead.Length; i++)
        {
            Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF != null ? _Dead[i].effectPointTF.position : bodyCenterV3);
            if (_Dead[i].effectAC != null) SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
            if (_Dead[i].isShakeCamera) CameraMgr.self.shakeScreen(ShakeType.shakeType1);
            yield return new WaitForSeconds(_Dead[i].EffectCD);
        }
        Data.self.curAttackBossNum--;
        Data.self.curGroundEnemyBionts.Remove(this);
        Data.self.setAllEnemyDead();
        // No yield follows, so the lines below still run after deactivation and give the buttons
        // and player control back.
        gameObject.SetActive(false);
        Data.self.beBtnDisable = false;
        Data.self.CurPlayer.IsDisControl = false;
    }

    protected override void SubUpdate()
    {

    }

    /// <summary>
    /// The attacks go in order, and after the last config comes 0 with loopAttackInterval; with 4
    /// configs that is 0, 1, 2, 3, 0. The cooldown is worked out before the isFollowCAlreadDead
    /// shift, so a shifted 0 to 2 keeps the cooldown chosen for 0.
    /// </summary>
    public override void GetAttackI()
    {
        if (curAttackTimes >= attackConfigs[curAttackI].repeatTimes)
        {
            curAttackI++;
            curAttackTimes = 0;
            if (curAttackI >= attackConfigs.Length)
            {
                curAttackI = 0;
                attackCD = loopAttackInterval;
            }
            else
            {
                attackCD = attacks[curAttackI].skillCd;
            }
        }
        else
        {
            attackCD = attackConfigs[curAttackI].repeatInternal;
        }
        if (isFollowCAlreadDead && (curAttackI == 0 || curAttackI == 1))
            curAttackI += 2;
        SetAttackSign(true);
    }

    public void SetAttackSign(bool isActive)
    {
        // Attacks with no sign group are skipped.
        if (curAttackI >= attackSigns.Length) return;
        for (int i = 0; i < attackSigns[curAttackI].LightSign.Length; i++)
        {
            attackSigns[curAttackI].LightSign[i].gameObject.SetActive(isActive);
        }
    }

    public override bool GetIsCanBeAdsorption(Tornado tornado)
    {
        return false;
    }

    /// <summary>
    /// The rush camera snaps to the main camera's pose, and after delayPushJump it tweens back to
    /// its stored local position. Meanwhile the model turns and moves to the jump offsets and the
    /// boss rises jumpPushHieght, with gravity off so the rise holds. With the defaults the boss is
    /// 30 units up after 1 s; it then plays the success sound, stops the dialog, switches to
    /// RushKeep and opens the purchase panel.
    /// </summary>
    public void SetRush()
    {
        if (initRushCamera == Vector3.zero) initRushCamera = new Vector3(rushCamera.transform.localPosition.x, rushCamera.transform.localPosition.y, rushCamera.transform.localPosition.z);
        Camera cam = rushCamera.GetComponent<Camera>();
        rushCamera.transform.position = CameraMgr.self.thisCamera.transform.position;
        rushCamera.transform.eulerAngles = CameraMgr.self.thisCamera.transform.eulerAngles;
        rushCamera.gameObject.SetActive(true);
        myRigidbody.useGravity = false;
        myAnimator.SetInteger("StateI", (int)BossStateEnum.RushReady);
        rushCamera.transform.DOLocalMove(initRushCamera, jumpPushTime).SetDelay(delayPushJump);
        myAnimator.transform.DOLocalRotate(jumpAngleOffestV3, jumpPushTime).SetDelay(delayPushJump);
        myAnimator.transform.DOLocalMove(jumpPosOffestV3, jumpPushTime).SetDelay(delayPushJump);
        myTF.DOMove(myTF.position + new Vector3(0, jumpPushHieght, 0), jumpPushTime).OnComplete(delegate
        {
            SoundEffectMgr.self.SetPlayEffectAC(successAC);
            UiMgr.self.getBossRobotDialog.StopShow();
            myAnimator.SetInteger("StateI", (int)BossStateEnum.RushKeep);
            PanelPushBuyCar.OpenPanel(4, false, null, myTF);
        }).SetDelay(delayPushJump);
    }

    /// <summary>
    /// These values are written to the animator's StateI integer.
    /// </summary>
    [System.Serializable]
    public enum BossStateEnum
    {
        RushReady = 40,
        RushKeep = 41
    }
}
