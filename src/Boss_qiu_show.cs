/*
 * Entrance state for Boss_qiu. It plays houAC once when the clip reaches houTime. When the clip
 * completes, it places the boss ahead of the player, gives control back, ends invincibility,
 * stores modelStayPosition, closes the camera door, moves the zudang obstacle and switches to
 * Laugh.
 */
using UnityEngine;

public class Boss_qiu_show : StateMachineBehaviour
{
    private Boss_qiu target;
    public AudioClip houAC;
    [Range(0, 1)]
    public float houTime;
    private bool isPlayingHouAC;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Boss_qiu>();
        }
        isPlayingHouAC = false;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateEnum.Enter)
        {
            return;
        }

        if (stateInfo.normalizedTime >= houTime && !isPlayingHouAC)
        {
            isPlayingHouAC = true;
            SoundEffectMgr.self.SetPlayEffectAC(houAC);
        }

        if (stateInfo.normalizedTime >= 1)
        {
            // The position is the player's plus modelPositionY up and TheCameraZArea ahead, scaled
            // by modelPosotionZScale when it is positive. For example, an area of 20 with a scale
            // of 0.5 places the boss 10 ahead.
            target.myTF.position = Data.self.CurPlayer.myTF.position + new Vector3(0, target.modelPositionY, CameraMgr.self.TheCameraZArea * ((target.modelPosotionZScale > 0) ? target.modelPosotionZScale : 1));
            target.myAnimator.transform.localEulerAngles = target.modelEulerAngles;
            target.ShadowCheck();

            Data.self.BeBossComeCamera = false;
            Data.self.CurPlayer.IsDisControl = false;
            Data.self.beBtnDisable = false;
            target.BeInvincible = false;
            // Boss_qiu_moveAttackStart measures its descent from this stored spot.
            target.modelStayPosition = target.myTF.position;

            // The door spans from 15 ahead of the boss minus TheCameraZArea up to 15 ahead of the
            // boss.
            CameraMgr.self.SetDoor(false, target.myTF.position + new Vector3(0, 0, 15) - new Vector3(0, 0, CameraMgr.self.TheCameraZArea), target.myTF.position + new Vector3(0, 0, 15));
            CreateObstacle();
            target.bossCamera.SetActive(false);

            animator.SetInteger("LaughI", 0);
            target.SetState(Enemy.StateEnum.Laugh);
            UiMgr.self.SetPlayerFace(RoleFaceAni.FaceEnum.振奋, 3);
        }
    }

    private void CreateObstacle()
    {
        // The obstacle is found by name. If the scene has none, nothing moves; otherwise it goes
        // 10 units behind the boss.
        GameObject o = GameObject.Find("zudang");
        if (o == null)
        {
            return;
        }
        o.transform.position = target.myTF.position + (-Vector3.forward * 10);
    }
}
