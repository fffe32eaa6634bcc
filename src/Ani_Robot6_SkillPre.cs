/*
 * Drives the SkillPre animator state of the current player. On entry it flags the player as in a
 * skill and resets a step index. Each update, the entry at that index in the player's skillPreData
 * fires once normalized time passes its aniTM, and the index then moves on, so at most one entry
 * fires per frame. A firing entry may spawn a pooled effect or activate a scene object, play a
 * clip and tween the player body. Once the state has played through, the player is switched to the
 * Skill state.
 */
using UnityEngine;

using DG.Tweening;

public class Ani_Robot6_SkillPre : StateMachineBehaviour {

    /// <summary>
    /// Step counter into skillPreData, reset on every entry into the state.
    /// </summary>
    int skillIndex = 0;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Data.self.IsPlayerInSkill = true;//此状态时持续 

        skillIndex = 0;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!stateInfo.IsName("SkillPre"))
            return;



        if (skillIndex < Data.self.CurPlayer.skillPreData.Length)
        {
            Player.SkillData tempSkillData = Data.self.CurPlayer.skillPreData[skillIndex];

            if (tempSkillData.aniTM < stateInfo.normalizedTime)
            {
                if (tempSkillData.aniObjEffect.effectObj)
                {
                    if (tempSkillData.aniObjEffect.beCreatObj)
                    {
                        if (tempSkillData.aniObjEffect.effectObj)
                        {
                            Vector3 tempSetEffPos = tempSkillData.aniObjEffect.effectPos.position + tempSkillData.aniObjEffect.disPos;
                            Data.self.objectPool.SetSpawn(tempSkillData.aniObjEffect.effectObj, tempSetEffPos, Quaternion.identity,null);

                        }
                    }
                    else
                    {
                        tempSkillData.aniObjEffect.effectObj.SetActive(true);
                    }
                }

                if (tempSkillData.aniObjEffect.effectAudioClip)
                {
                    SoundEffectMgr.self.SetPlayEffectAC(tempSkillData.aniObjEffect.effectAudioClip);
                }

                if (tempSkillData.moveEvent.moveTM != 0)
                {
                    Data.self.CurPlayer.MyTFBody.DOLocalMove(tempSkillData.moveEvent.distanceMoveV3, tempSkillData.moveEvent.moveTM);//通过移动增加手感
                }

                skillIndex++;
            }
        }

        if (stateInfo.normalizedTime >= 1)
        {
            Data.self.CurPlayer.SetState(Player.StateEnum.Skill);
        }
    }
}
