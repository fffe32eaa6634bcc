/*
 * Plays an animation event's clip through the sound manager, when one exists.
 */
using UnityEngine;

public class AniSoundEvent : MonoBehaviour
{
    public void EventPoint(AudioClip audioClip)
    {
        if (SoundEffectMgr.self)
        {
            SoundEffectMgr.self.SetPlayEffectAC(audioClip);
        }
    }

}
