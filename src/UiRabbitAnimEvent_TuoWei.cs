/*
 * Provides parameterless hooks that switch a stick trail and a shield trail on or off and play one
 * sound clip. Each call only sets the active state, so repeating a call changes nothing.
 */
using UnityEngine;
using KV;

/// <summary>
/// 特定兔子事件动画驱动
/// </summary>
public class UiRabbitAnimEvent_TuoWei : MonoBehaviour
{
    //棒棒拖尾
    public GameObject bangTuoWei;

    //盾牌拖尾
    public GameObject dunTuoWei;

    public AudioClip dunPaiZaDiAC;

    public void PlayDunPaiZaDiAC()
    {
        SoundEffectMgr.self.SetPlayEffectAC(dunPaiZaDiAC);
    }

    public void ShowBangTuoWei()
    {
        bangTuoWei.SetActive(true);
    }

    public void HideBangTuoWei()
    {
        bangTuoWei.SetActive(false);
    }

    public void ShowDunTuoWei()
    {
        dunTuoWei.SetActive(true);
    }

    public void HideDunTuoWei()
    {
        dunTuoWei.SetActive(false);
    }
}
