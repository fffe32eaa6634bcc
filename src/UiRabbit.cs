/*
 * Restarts a UI rabbit's effects and plays its entrance sound on enable, and stops that sound on
 * disable. It also fires the specialIdle animator trigger on request.
 */
using UnityEngine;

public class UiRabbit : MonoBehaviour
{
    private Animator myAnimator;
    //需要不可见时取消的效果
    public GameObject[] effect;
    public MyParticleScaler[] myParticleScalers;
    public AudioClip uiComeAC;
    //初始化数据
    private void Awake()
    {
        myAnimator = GetComponentInChildren<Animator>();
    }

    private void OnEnable()
    {
        //显示的时候要打开特效，不然就将其关掉
        for (int i = 0; i < effect.Length; i++)
        {
            // Switching each effect off and on restarts it, scaled by lossyScale.x.
            // myParticleScalers is paired by index and may be shorter or contain gaps.
            effect[i].SetActive(false);
            if (i < myParticleScalers.Length && myParticleScalers[i] != null)
                myParticleScalers[i].SetParticleScale(transform.lossyScale.x);
            effect[i].SetActive(true);
        }
        //需要先放在ui声道，然后放到兔子舞台演出
        SoundSpecialEffectMgr.instance.SetPlaySpecialEffectAC(uiComeAC, false, AudioClipScene.UI);
    }

    public void OnClickToSpecialIdle()
    {
        myAnimator.SetTrigger("specialIdle");
    }


    public void OnDisable()
    {
        SoundSpecialEffectMgr.instance.SetCloseSpecialEffectAC(uiComeAC);
    }
}
