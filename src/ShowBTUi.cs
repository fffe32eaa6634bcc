/*
 * On Awake, hides both transform groups and then shows one of them: the KS_UITF group when
 * AldeniaManager reports ShowBtUI, otherwise the YG_UITF group. Null array entries are skipped.
 */
using UnityEngine;

public class ShowBTUi:MonoBehaviour
{
    public Transform[] YG_UITF;
    public Transform[] KS_UITF;
    bool isKuanSong;
    public bool isForBag;
    private void Awake()
    {
        HideTransform();
        isKuanSong=AldeniaManager.GetInstance.ShowBtUI;
        //这句话是处理背包头像拖上去的时候，特殊处理问题的
        if (isForBag && isKuanSong && Data.self.CheckSpecialUser()) // 特殊玩家排除
        {
            isKuanSong = false;
        }
        if (!isKuanSong)
        {
            for (int i = 0; i < YG_UITF.Length; i++)
            {
                if (YG_UITF[i])
                {
                    YG_UITF[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            for (int i = 0; i < KS_UITF.Length; i++)
            {
                if (KS_UITF[i])
                {
                    KS_UITF[i].gameObject.SetActive(true);
                }
            }
        }
    }

    void HideTransform()
    {
        for (int i = 0; i < YG_UITF.Length; i++)
        {
            if (YG_UITF[i])
            {
                YG_UITF[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < KS_UITF.Length; i++)
        {
            if (KS_UITF[i])
            {
                KS_UITF[i].gameObject.SetActive(false);
            }
        }
    }
}
