/*
 * Plays bulletAC once on enable through SoundEffectMgr. A shared flag lets only one such sound
 * play at a time; the flag clears when the clip's length has passed.
 */
using UnityEngine;
/// <summary>
/// 兔子攻击音效管理类
/// </summary>
public class RabbitBulletOneShotSound : MonoBehaviour {
    public AudioClip bulletAC;

    public void OnEnable()
    {
        if (bulletAC && !SoundEffectMgr.self.isPlayingRabbitSpeAttackSound)
        {
            SoundEffectMgr.self.isPlayingRabbitSpeAttackSound = true;
            SoundEffectMgr.self.SetPlayEffectAC(bulletAC);
            Tool.SetCoroutine(this, () => {
                SoundEffectMgr.self.isPlayingRabbitSpeAttackSound = false;
            }, bulletAC.length);
        }
    }

    public void OnDisable()
    {
        // Any instance being disabled clears the shared flag, even if another instance set it.
        if (SoundEffectMgr.self.isPlayingRabbitSpeAttackSound)
        {
            SoundEffectMgr.self.isPlayingRabbitSpeAttackSound = false;
        }
    }
}
