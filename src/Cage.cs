/*
 * Destructible cage holding a Squirrel. On enable it sets HP from the chapter level, adds itself
 * to Data's enemy count and cage list, and plays Up after delayAnimator. Update makes the cage
 * vulnerable once Up finishes. Once the Dead clip finishes while the player is not in Skill,
 * Update schedules hiding and cleanup, raises the smashed-cage count, and on reaching the chapter
 * target schedules GameWin 4 s later. A lethal hit plays Dead and drops the squirrel.
 */
using UnityEngine;
using System;

public class Cage : Biont
{
    public int baseBlood;
    public int bloodAdd;

    public ShowHpBar myShowHpBar;
    public Transform shootTargetPoint;
    /// <summary>
    /// The collider centre is scaled by the x scale only, then added to the position each frame to
    /// give bodyCenterV3.
    /// </summary>
    private Vector3 capsuleColliderCenterV3;
    public float bodyWidth;

    private Animator animator;
    private AnimatorStateInfo stateInfo;

    private Squirrel squirrel;
    public float delayAnimator;

    public GameObject[] hides;
    public float delayHide;
    /// <summary>
    /// Set once the Dead clip has finished. It stops all further Update work, so the count and win
    /// check run only once.
    /// </summary>
    private bool isCount;

    public GameObject struggleEffect;
    public AudioClip struggleAC;

    public AudioClip bomAC;

    public GameObject saveEffect;
    public AudioClip saveAC;
    

    void Awake()
    {
        myTF = transform;
        animator = GetComponentInChildren<Animator>();

        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        capsuleColliderCenterV3 = thisCapsuleCollider.center * myTF.localScale.x;

        myTFWidth = bodyWidth;
        // The cage starts invincible; only the end of the Up clip in Update clears this.
        BeInvincible = true;

        if (struggleEffect)
        {
            struggleEffect.SetActive(false);
        }
        if (saveEffect)
        {
            saveEffect.SetActive(false);
        }
    }

    void OnEnable()
    {
        // For example, baseBlood 100 and bloodAdd 20 at chapter level 3 gives 160 HP.
        maxHp = baseBlood + bloodAdd * Data.self.GetChapterLv();
        curHp = maxHp;
        isDead = false;
        isCount = false;
        if (!Data.self.isDirectStart)
        {
            myShowHpBar.OnInit(this, maxHp);
        }

        Data.self.curAttakEnemyNum++;
        // The Contains check prevents duplicate list entries when the cage is re-enabled, although
        // the enemy counter still rises on every enable.
        if (!Data.self.curCages.Contains(this))
        {
            Data.self.curCages.Add(this);
        }
        Tool.SetCoroutine(Data.self, delegate
        {
            animator.Play("Up", -1, 0);
            UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.疑惑, 5);
        }, delayAnimator);

        squirrel = GetComponentInChildren<Squirrel>();
    }
    /// <summary>
    /// Runs delayHide seconds after the Dead clip ends. It reverses OnEnable's registration and
    /// asks parentCreate to drop this cage.
    /// </summary>
    void DeadToDo()
    {
        isDead = true;
        Data.self.curAttakEnemyNum--;

        if (Data.self.curCages.Contains(this))
        {
            Data.self.curCages.Remove(this);
        }

        if (!Data.self.isDirectStart)
        {
            myShowHpBar.SetDispose();
        }

        parentCreate.RemoveBiontCreated(this);
    }
    void Update()
    {
        if (isCount)
        {
            return;
        }

        if (myTF)
        {
            bodyCenterV3 = myTF.position + capsuleColliderCenterV3;
        }

        if (!Data.self.isDirectStart) 
        {
            myShowHpBar.UpdateBloodBar();
        }

        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName("Up") && stateInfo.normalizedTime >= 1)
        {
            if (struggleEffect)
            {
                struggleEffect.SetActive(true);
            }
            if (struggleAC)
            {
                SoundEffectMgr.self.SetPlaySpeakAC(struggleAC);
            }
            BeInvincible = false;
            animator.Play("Normal", -1, 0);
        }
        // While the player is in Skill state, the finish waits; this check repeats each frame
        // until the skill ends.
        if (stateInfo.IsName("Dead") && stateInfo.normalizedTime >= 1 && Data.self.CurPlayer.curStateType != Player.StateEnum.Skill)
        {
            isCount = true;
            Tool.SetCoroutine(this, delegate
            {
                for (int i = 0; i < hides.Length; i++)
                {
                    hides[i].SetActive(false);
                }
                DeadToDo();
            }, delayHide);

            ChapterMgr.self.CurSmashCageNum++;

            // Equality rather than >= means the win is scheduled only by the cage that reaches the
            // chapter target exactly.
            if (ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].smashCageNum == ChapterMgr.self.CurSmashCageNum)
            {
                if (!Data.self.isDirectStart)
                {
                    Tool.SetCoroutine(this, delegate
                    {
                        Data.self.GameWin();
                    }, 4);
                }
                else
                {
                    Debug.Log("胜利了");
                }
            }
        }
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits are ignored when the cage is dead or invincible, and also when it is off camera
        // unless the damage is 9999 or more.
        if (isDead || BeInvincible
            || (!GetBeInCamera() && attack < 9999))
        {
            return;
        }

        curHp -= attack;

        if (!Data.self.isDirectStart)
        {
            myShowHpBar.ChangeBloodBar();
        }  

        if (curHp <= 0)
        {
            isDead = true;
            if (struggleEffect)
            {
                struggleEffect.SetActive(false);
            }
            animator.Play("Dead", -1, 0);

            // Only the first lethal hit gets here, because isDead is now set and later hits return
            // early.
            squirrel.SetDown();
        }
    }

    public void SetSaved()
    {
        if (saveEffect)
        {
            saveEffect.SetActive(true);
        }
        if (saveAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(saveAC);
        }
    }
    public void SetPlayBom()
    {
        if (bomAC)
        {
            SoundEffectMgr.self.SetPlayEffectAC(bomAC);
        }
    }    
}
