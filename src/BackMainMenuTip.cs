/*
 * Confirmation prompt shown over the pause panel. Both buttons go through one click handler, which
 * plays the back sound and then does one of two things. The back button only closes the prompt.
 * The OK button closes the pause panel, unpauses and leaves the level, or opens the endless-mode
 * settlement panel when endless mode is on.
 */
using UnityEngine;

/// <summary>
/// 返回提示
/// </summary>
public class BackMainMenuTip : MonoBehaviour
{
    /// <summary>
    /// 返回按钮
    /// </summary>
    public UnityEngine.UI.Button btnBack;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public UnityEngine.UI.Button btnOK;
    public void Awake()
    {
        // Both buttons share OnButtonClick, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(btnBack.gameObject).onClick = OnButtonClick;
        EventTriggerListener.Get(btnOK.gameObject).onClick = OnButtonClick;
    } 
    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="go">对应的按钮</param>
    private void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == btnBack.gameObject)
        {          
            BtnBack();
        }
        else if (go == btnOK.gameObject)
        {
            BtnOK();
        }
    }

    /// <summary>
    /// 按返回按钮
    /// </summary>
    private void BtnBack()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 按确定按钮
    /// </summary>
    private void BtnOK()
    {
        GamePanel.self.stopPanel.gameObject.SetActive(false);
        gameObject.SetActive(false);
        // Unpausing runs on both exit paths, before the endless branch returns early.
        TimeScale.SetPause(false);
        // In endless mode the method returns before GoBackCapter, so that call is reached only
        // outside endless mode. Volumes are reset to 1 only when beAllSoundPlay is set.
        if (Data.self.endlessMode)
        {
            if (SoundEffectMgr.self.beAllSoundPlay)
            {
                SoundEffectMgr.self.SetBgAudioVolume(1f);
                SoundEffectMgr.self.SetSpeakAudioVolume(1f);
                SoundSpecialEffectMgr.instance.SetSpecialEffectAudioVolume(1f);
            }
            PanelEndLessSettle.OpenPanel();
            return;
        }
        GamePanel.self.GoBackCapter();
    }
}
