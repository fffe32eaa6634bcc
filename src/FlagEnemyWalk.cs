/*
 * Walk behaviour for EnemyFlag. It starts a walk sound when the enemy's z enters the camera view
 * and stops it when the enemy leaves the view or the state exits. For the main flag monster, it
 * plays haiChongSing once per entry, when the monster is in view and no story dialog is open. The
 * main flag monster and followers of a dissolved captain walk toward their target like a normal
 * enemy. Other followers march forward and drop to Idle once their captain stops walking.
 */
using UnityEngine;

public class FlagEnemyWalk : StateMachineBehaviour
{
    private EnemyFlag target;

    /// <summary>
    /// Set once haiChongSing has been tried this entry, so it is not replayed every frame.
    /// </summary>
    private bool isSinged;

    public AudioClip haiChongSing;
    public AudioClip walkAudio;
    /// <summary>
    /// True while the walk sound has been started for this enemy; it keeps the sound from being
    /// started or stopped twice.
    /// </summary>
    private bool beWaleAudio;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<EnemyFlag>();
        }
        isSinged = false;

        beWaleAudio = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Walk)
        {
            return;
        }

        // Only the z position decides whether the enemy counts as in view.
        if(CameraMgr.self.IsInCameraView(target.myTF.position.z) && !beWaleAudio)
        {
            beWaleAudio = true;
            SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC(walkAudio, true, AudioClipScene.Game);
        }
        // Checked after the start step with the same view test, so a frame that starts the sound
        // cannot also stop it.
        if (beWaleAudio)
        {
            if(!CameraMgr.self.IsInCameraView(target.myTF.position.z))
            {
                beWaleAudio = false;
                SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(walkAudio);
            }
        }

        if (target.isMainFlgMonster)
        {
            if (!isSinged)
            {
                // While a story dialog is open, the song waits and is tried again each frame until
                // both conditions hold.
                if (CameraMgr.self.IsInCameraView(target.myTF.position.z) && !PanelStoryDialog.bePanelActive())
                {
                    isSinged = true;
                    if (haiChongSing)
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(haiChongSing);
                    }
                }
            }
        }
        if (target.isMainFlgMonster || target.captain.isDissolve)
        {
            target.BeInvincible = false;
            if (!target.isMainFlgMonster)
            {
                // Updated every frame here, so a captain that dissolves mid-walk switches the
                // follower's Flag float to 0.
                animator.SetFloat("Flag", target.captain.isDissolve ? 0 : 1);
            }
            if (!target.CheckMoveTarget())
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
            else if (target.CheckAttackTargetInRect())
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
            else
            {
                target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            }
        }
        else
        {
            // Moves before the check, so a follower still takes one step on the frame its captain
            // stops walking.
            target.myTF.Translate(Vector3.forward * target.MoveSpeed * Tool.deltaTime);
            if (target.captain.curStateType != Enemy.StateEnum.Walk)
            {
                target.SetState(Enemy.StateEnum.Idle);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Closes the walk sound on every exit, including when it was never started.
        SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(walkAudio);
    }
}
