/*
 * Plays sound clips on pooled AudioSources, with at most one active entry per clip name. Sources
 * are lent from specialEffectASLst, which holds five at startup and creates more when empty, and
 * are tracked in specialEffASDic with a play count. StopAC stops a source, returns it to the pool
 * and drops the entry. Each frame, finished non-looping entries are released, and looping ones are
 * muted when deltaTime is 0 or focus is lost.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 独立播放的 特殊音效管理
/// </summary>
public class SoundSpecialEffectMgr : MonoBehaviour
{
    public static SoundSpecialEffectMgr instance;
    public AudioSource specialEffectAS;
    Transform thisTransform;
    /// <summary>
    /// Bookkeeping for one playing clip. playCount counts outstanding loop requests, so
    /// SetCloseSpecialEffectAC stops the sound only after the last one.
    /// </summary>
    class SpeicalEffectAC_Con
    {
        /// <summary>
        /// 播放次数 用于判断播放结束或停止
        /// </summary>
        public int playCount = 0;
        //播放音效名称
        public string acName;
        //播放音乐类型
        public AudioClipScene acScene;
        //音源
        public AudioSource audioSour;
    }
    //总音量 0 - 1
    float volume;
    //特效音源列表
    List<AudioSource> specialEffectASLst = new List<AudioSource>();
    //版播放音源列表
    Dictionary<string, SpeicalEffectAC_Con> specialEffASDic = new Dictionary<string, SpeicalEffectAC_Con>();
    private void Awake()
    {
        instance = this;
        thisTransform = this.transform;

        volume = 1;

        InitSpecialEffect();
    }
    private void Update()
    {
        UpdateSpecialEffectList();
    }
    /// <summary>
    /// 初始化特殊音效
    /// </summary>
    void InitSpecialEffect()
    {
        // Five sources are created up front; SetPlaySpecialEffectAC creates more on demand.
        for (int i = 0; i < 5; i++)
        {
            AudioSource as1 = Instantiate(specialEffectAS);
            specialEffectASLst.Add(as1);
            as1.transform.SetParent(thisTransform);
        }
    }
    /// <summary>
    /// 设置播放特效音乐
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlaySpecialEffectAC(AudioClip audioClip, bool beLoop = false, AudioClipScene _scene = AudioClipScene.UI)
    {
        if (audioClip == null)
        {
            return;
        }
        if (specialEffASDic.ContainsKey(audioClip.name) && specialEffASDic[audioClip.name].audioSour.loop == beLoop)
        {
            if (beLoop)
                specialEffASDic[audioClip.name].playCount++;
            //若是不循环音效，当存在特效播放时，不在进行播放
            return;
        }
        StopAC(audioClip.name);
        AudioSource audioSour = null;
        if (specialEffectASLst.Count > 0)
        {
            // Takes the last pooled source. With the pool empty, a new one is made at the current
            // volume.
            audioSour = specialEffectASLst[specialEffectASLst.Count - 1];
            specialEffectASLst.Remove(audioSour);
        }
        else
        {
            audioSour = Instantiate(specialEffectAS);
            audioSour.volume = volume;
            audioSour.transform.SetParent(thisTransform);
        }
        SpeicalEffectAC_Con sec = new SpeicalEffectAC_Con();
        audioSour.loop = beLoop;
        // Each new entry starts with a count of 1.
        sec.playCount++;
        sec.audioSour = audioSour;
        sec.acName = audioClip.name;
        sec.audioSour.clip = audioClip;
        sec.acScene = _scene;
        sec.audioSour.Play();
        // The key must not already exist here; the early return above covers same-name, same-loop
        // requests. A same-name entry with the other loop flag is stopped above before the new
        // source is taken.
        specialEffASDic.Add(sec.acName, sec);
    }
    /// <summary>
    /// 设置关闭特效音乐
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetCloseSpecialEffectAC(AudioClip audioClip)
    {
        if (audioClip == null)
        {
            return;
        }
        if (specialEffASDic.ContainsKey(audioClip.name))
        {
            specialEffASDic[audioClip.name].playCount--;
            if (specialEffASDic[audioClip.name].playCount <= 0)
            {
                StopAC(audioClip.name);
            }
        }
    }
    /// <summary>
    /// 关闭特效列表
    /// </summary>
    /// <param name="_scene"></param>
    public void SetCloseAllAC(AudioClipScene _scene)
    {
        List<string> clearLst = new List<string>();
        foreach (KeyValuePair<string, SpeicalEffectAC_Con> ac in specialEffASDic)
        {
            if (ac.Value.acScene == AudioClipScene.all || ac.Value.acScene == _scene)
            {
                clearLst.Add(ac.Key);
            }
        }
        StopAC(clearLst);
    }
    /// <summary>
    /// 设置特效播放声音大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetSpecialEffectAudioVolume(float volume)
    {
        this.volume = volume;
        foreach (KeyValuePair<string, SpeicalEffectAC_Con> ac in specialEffASDic)
        {
            ac.Value.audioSour.volume = volume;
        }
        for (int i = 0; i < specialEffectASLst.Count; i++)
        {
            specialEffectASLst[i].volume = volume;
        }
    }
    /// <summary>
    /// 正在播放特效删除 Update
    /// </summary>
    void UpdateSpecialEffectList()
    {
        List<string> clearLst = new List<string>();
        foreach (KeyValuePair<string, SpeicalEffectAC_Con> ac in specialEffASDic)
        {
            if (ac.Value.audioSour.loop == false &&
                ac.Value.audioSour.isPlaying == false)
            {
                ac.Value.playCount--;
            }
            if (ac.Value.playCount <= 0)
            {
                clearLst.Add(ac.Key);
            }
            else
            {
                // Time.deltaTime == 0 获取不到焦点，设置音量为0
                if (ac.Value.audioSour.loop && SoundEffectMgr.self.beAllSoundPlay)
                {
                    if (Time.deltaTime == 0 || SoundEffectMgr.beFocus == false)
                        ac.Value.audioSour.volume = 0;
                    else
                        ac.Value.audioSour.volume = 1;
                }
            }
        }
        if (clearLst.Count > 0)
        {
            StopAC(clearLst);
        }
    }
    /// <summary>
    /// 停止特效播放
    /// </summary>
    /// <param name="clearLst"></param>
    void StopAC(List<string> clearLst)
    {
        if (clearLst.Count <= 0)
        {
            return;
        }
        for (int i = clearLst.Count - 1; i >= 0; i--)
        {
            StopAC(clearLst[i]);
        }
    }
    /// <summary>
    /// The stopped source goes back to the pool for reuse, and the name is freed for a new entry.
    /// </summary>
    void StopAC(string acName)
    {
        if (specialEffASDic.ContainsKey(acName) && specialEffASDic[acName] != null)
        {
            specialEffASDic[acName].audioSour.Stop();
            specialEffectASLst.Add(specialEffASDic[acName].audioSour);
            specialEffASDic.Remove(acName);
        }
    }
}
