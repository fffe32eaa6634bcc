/*
 * Keeps one persistent audio manager that holds the audio sources and clips the game plays.
 * SetPlayEffectAC sends role voice clips (those listed in E_UI_Tank, E_UI_Plane and
 * E_UI_CarI_PlayerI) to speakAS, where a new voice cuts off the previous one, and layers every
 * other clip on effectAS. SetAllSoundPlay and SetAllSoundStop set beAllSoundPlay, which the pause
 * and focus handlers check before muting or restoring volume. Each volume change is mirrored to
 * SoundSpecialEffectMgr.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SoundEffectMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts reach the manager through it.
    /// </summary>
    public static SoundEffectMgr self;

    [System.NonSerialized] public bool isPlayingLeeShuangJieJun = false;
    [System.NonSerialized] public bool isPlayingLJTEnter = false;
    [System.NonSerialized] public bool isPlayingXiChenQiEnter = false;
    [System.NonSerialized] public bool isPlayingRabbitSpeAttackSound = false;   //兔子的特殊技能字母奖励

    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    public AudioSource loopaudio;

    public AudioClip M_BG_Menu;
    public AudioClip M_BG_Try;
    public AudioClip m_BG_Sky;
    public AudioClip M_BG_SkyBoss;


    public AudioClip E_Btn_Back;
    public AudioClip E_Btn_Click;
    public AudioClip E_Btn_Start;
    public AudioClip E_Open_ReadPacket;
    public AudioClip E_logo;
    public AudioClip E_UpLV_Down;
    public AudioClip E_UpLV_Ani;

    /// <summary>
    /// Clips here, in E_UI_Plane and in E_UI_CarI_PlayerI count as role voices for beRoleAudio.
    /// </summary>
    public AudioClip[] E_UI_Tank;

    [System.Serializable]
    public class PlayerI_Audio
    {
        public AudioClip[] playerI_Audio;
    }
    public List<PlayerI_Audio> E_UI_CarI_PlayerI;
    

    public AudioClip[] E_UI_TankCar;
    public AudioClip[] E_UI_Plane;
    public AudioClip[] E_UI_PlaneAir;

    public AudioClip[] E_Settle_Star;
    public AudioClip[] E_Pass_Level;
    public AudioClip E_Settle_Fail;
    public AudioClip E_Settle_Success;
    public AudioClip E_Login_Get;
    public AudioClip E_Luckey_Get;
    public AudioClip E_Role1_5;
    public AudioClip E_TargetApp;
    public AudioClip E_FlyToSky;
    public AudioClip E_SkyBossWarn;
    public AudioClip E_Tank6DuoJiao;
    public AudioClip E_FlySkillCome;
    public AudioClip E_TransformCar;
    public AudioClip E_TransformRobot;
    public AudioClip E_LotteryGet;
    public AudioClip E_T5_Try;
    public AudioClip E_T5_Hand;
    public AudioClip E_T5_Foot;

    public AudioClip[] E_EndlessSuccess;

    public AudioClip E_TreasureOpen;
    public AudioClip E_Score;

    public AudioClip E_Repair;

    public AudioClip E_BuyChange;

    public AudioClip E_PropTip;

    /// <summary>
    /// Pause and focus handlers change volumes only while this is true.
    /// </summary>
    [System.NonSerialized]public bool beAllSoundPlay = false;

    public AudioClip E_UI_RabbitFirstComeInAC;


    public AudioClip platMoveAC;

    /// <summary>
    /// Mirrors the last focus state reported by OnApplicationFocus.
    /// </summary>
    public static bool beFocus = false;

    void Awake()
    {
        self = this;
        // Keeps the manager and its sources alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void SetAllSoundPlay()
    {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
        SetSpeakAudioVolume(1);
        SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(1f);
    }

    public void SetAllSoundStop()
    {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
        SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(0f);

    }

    /// <summary>
    /// The int argument is converted to float for each source.
    /// </summary>
    public void SetAllSoundVolume(int volume)
    {
        SetBgAudioVolume(volume);
        SetEffectAudioVolume(volume);
        SetSpeakAudioVolume(volume);
        SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(volume);
    }

    public void SetPlayEffectAC(AudioClip audioClip)
    {
        // Null clips return early, and a missing effectAS skips playback.
        if (audioClip == null)
            return;
        if (beRoleAudio(audioClip))
        {
            SetPlaySpeakAC(audioClip);
        }
        else if (effectAS != null)
        {
            effectAS.PlayOneShot(audioClip);
        }
    }

    /// <summary>
    /// volume applies only to effectAS; role voices play at speakAS's own volume.
    /// </summary>
    public void SetPlayEffectAC(AudioClip audioClip,float volume)
    {
        if (beRoleAudio(audioClip))
        {
            SetPlaySpeakAC(audioClip);
        }
        else
            effectAS.PlayOneShot(audioClip,volume);
    }

    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        // Stopping first makes a new voice replace the current one, unlike PlayOneShot, which
        // layers clips.
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }

    public void SetStopSpeakAC()
    {
        speakAS.Stop();
    }

    public void SetPlayloopAC(AudioClip audioClip)
    {
        loopaudio.clip = audioClip;
        loopaudio.Play();
    }

    public void SetPlayloopAC(bool isPlay)
    {
        if (isPlay)
            loopaudio.Play();
        else
            loopaudio.Stop();
    }

    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }


    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }

    public void SetSpeakAudioVolume(float volume)
    {
        // The loop source shares the speak volume.
        loopaudio.volume = volume;
        speakAS.volume = volume;
    }

    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }

    public void SetLoopAudioStop()
    {
        loopaudio.Stop();
    }

    bool beRoleAudio(AudioClip audioClip)
    {
        // Compares the clip against every role list in turn and returns true on the first match.
        for (int i = 0; i < E_UI_Tank.Length; i++)
        {
            if (audioClip == E_UI_Tank[i])
            {
                return true;
            }
        }

        for (int i = 0; i < E_UI_Plane.Length; i++)
        {
            if (audioClip == E_UI_Plane[i])
            {
                return true;
            }
        }

        for(int i = 0; i < E_UI_CarI_PlayerI.Count; i++)
        {
            for (int j = 0; j < E_UI_CarI_PlayerI[i].playerI_Audio.Length; j++)
            {
                if (audioClip == E_UI_CarI_PlayerI[i].playerI_Audio[j])
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OnApplicationPause(bool isPause)
    {
        // Pausing only mutes; volumes come back through OnApplicationFocus(true).
        if (isPause && beAllSoundPlay)
        {
            SetBgAudioVolume(0);
            SetEffectAudioVolume(0);
            SetSpeakAudioVolume(0);
            SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(0f);
        }
        
    }

    public void OnApplicationFocus(bool focus)
    {
        beFocus = focus;
        // When beAllSoundPlay is false, focus changes leave volumes alone, so the all-stop mute
        // stays in place.
        if (focus && beAllSoundPlay)
        {
            SetBgAudioVolume(1);
            SetEffectAudioVolume(1);
            SetSpeakAudioVolume(1);
            SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(1f);
        }
        else if(focus == false && beAllSoundPlay)
        {
            SetBgAudioVolume(0);
            SetEffectAudioVolume(0);
            SetSpeakAudioVolume(0);
            SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(0f);
        }
    }
    
}
