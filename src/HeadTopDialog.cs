/*
 * Shows one dialog line as a bubble that follows a world-space target and hides itself once its
 * duration runs out. SetInit must be called first to load the text, offset and duration.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 玩家头顶对话框
/// </summary>
public class HeadTopDialog : MonoBehaviour
{
    public Text dialogTX;
    Transform target;
    Vector3 offestPosV3;
    float showTime;
    public void SetInit(Transform _target, DialogDetails dialogDetail)
    {
        dialogTX.text = dialogDetail.dialogTx;
        target = _target;
        offestPosV3 = dialogDetail.offestPosV3;
        showTime = dialogDetail.delaytime;
    }
    void Update()
    {
        if (target)
        {
            Vector3 targetScreen = Vector3.zero;
            // The target point plus offset is taken to main-camera screen space, then back into
            // UI-camera world space, so the bubble sits over the target on the UI layer.
            targetScreen = Camera.main.WorldToScreenPoint(target.position + offestPosV3);
            targetScreen = UiMgr.self.UICamera.ScreenToWorldPoint(targetScreen);
            targetScreen.z = 1;
            this.transform.position = targetScreen;
        }
        showTime -= Time.deltaTime;
        if (showTime <= 0)
        {
            this.gameObject.SetActive(false);
        }
    }
}
