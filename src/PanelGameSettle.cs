/*
 * Keeps a generic settle container alive across scene loads. While it is enabled, time is paused
 * and the back key hides it; disabling it unpauses and removes the last back action.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算总控制器
/// </summary>
public class PanelGameSettle : MonoBehaviour
{
    void Awake()
    {
        //切换场景不销毁
        DontDestroyOnLoad(this.gameObject);
    }

    private void OnEnable()
    {
        TimeScale.SetPause(true);

        //* Android返回键事件
        UiMgr.self.PanelAction.Add(() =>
        {
            exitPanel();
        });     // 发送返回事件
    }

    private void OnDisable()
    {
        TimeScale.SetPause(false);

        //* Android返回键事件
        if (UiMgr.self.PanelAction.Count >= 1)
        {
            UiMgr.self.PanelAction.RemoveAt(UiMgr.self.PanelAction.Count - 1);
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
    }

    public void exitPanel()
    {
        gameObject.SetActive(false);
    }

}
