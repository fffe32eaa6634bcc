/*
 * Controls the flight-mode start banner and the boss warning. The Set methods show each object,
 * and Update hides it once its animator's layer 0 state reaches normalized time 1, the end of one
 * play.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyRunPanel : MonoBehaviour
{

	public GameObject flyStart;
	public Animator flyStartAni;
	public GameObject flyBossComeWarn;
	public Animator flyBossComeWarnAni;
	public RawImage[] bossRaws;
	public Texture[] bossTexs;


	void OnEnable()
	{
		flyStart.SetActive(false);
		flyBossComeWarn.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if(flyStart&&flyStart.activeSelf&&flyStartAni)
		{
			AnimatorStateInfo state = flyStartAni.GetCurrentAnimatorStateInfo(0);	
			if(state.normalizedTime>=1f)
			{
				flyStart.SetActive(false);
			}
		}
		if(flyBossComeWarn&&flyBossComeWarn.activeSelf&&flyBossComeWarnAni)
		{
			AnimatorStateInfo state = flyBossComeWarnAni.GetCurrentAnimatorStateInfo(0);	
			if(state.normalizedTime>=1f)
			{
				flyBossComeWarn.SetActive(false);
			}
		}
	}

	public void SetShowFlyStart() 
	{
		if(flyStart)
		{
			flyStart.SetActive(true);
		}
	}

	public void SetShowBossComeWarn() 
	{
		// The selected chapter's boss picks the texture: this one enum value gets bossTexs[0] and
		// every other boss gets bossTexs[1]. The texture goes on every raw image before the
		// warning shows and its sound plays.
		if(ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].bossEnum == ChapterBossEnum.机甲灰太狼二世)
		{
			SetTexture(bossTexs[0]);
		}
		else
		{
			SetTexture(bossTexs[1]);
		}

		if(flyBossComeWarn)
		{
			flyBossComeWarn.SetActive(true);
		}
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_SkyBossWarn);
	}

	void SetTexture(Texture tex)
	{
		for (int i = 0; i < bossRaws.Length; i++)
		{
			bossRaws[i].texture = tex;
		} 
	}
}
