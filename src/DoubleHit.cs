/*
 * Shows the combo counter. Each frame it reads the combo count from ChapterMgr and raises the
 * displayed number one step at a time toward the highest count seen. The add flag keeps steps at
 * least one GameDelayTime of 0.15 apart. After the combo falls to zero it finishes counting up,
 * then hides and resets. While enabled, a back particle shows for 1 second every 3 seconds, and a
 * top particle flashes for 0.3 seconds on hit steps.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DoubleHit : MonoBehaviour {
	public  static int n=0;
	public Transform HitTF;
	public SpriteNumber hitNum;
	public Transform particle_back;
	public Transform particle_top;
	int hitnums = 0;
	int maxhitnum = 0;
	int curhitnum = 0;
	bool beShowHit = false;
	Tween scaletween;
	bool add = false;
	bool beShowBack = false;
	bool beShowTop = false;
	
	void OnEnable()
	{
		hitnums = 0;
		maxhitnum = 0;
		curhitnum = 0;
		beShowHit = false;
		add = false;
		beShowTop = false;
		beShowBack = false;
		HitTF.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () 
	{
		showDoubleHit ();
		showParticleBack ();
	}
	
	void showDoubleHit()
	{
		hitnums=ChapterMgr.self.CurEnemyComboNum;

		if(hitnums >0)
		{
			HitTF.gameObject.SetActive (true);
		}
		if (hitnums > 0) {
			maxhitnum = hitnums;
			if (!beShowHit) 
			{
				beShowHit = true;
				curhitnum = 0;
			}
			
			if (curhitnum < maxhitnum) {
				hitAni ();
			}
		}
		else{
			beShowHit = false;
			if(curhitnum<maxhitnum)
			{
				hitAni();
			}
			else{
				curhitnum = 0;
				maxhitnum = 0;
				HitTF.gameObject.SetActive(false);
			}
		}
	}
	
	private void hitAni()
	{
		if(add)
			return;
		add=true;
		StartCoroutine (showDelay());
		curhitnum+=1;
		if(scaletween!=null) scaletween.Kill(false );
		hitNum.transform.localScale=new Vector3(1f,1f,1f);
		hitNum.transform.GetChild(0).localScale=new Vector3(1f,1f,1f);
		hitNum.transform.GetChild(1).localScale=new Vector3(1f,1f,1f);
		// Counts 1 to 10 and multiples of 10 pulse the whole number from 1.5x; other counts, such
		// as 13, pulse only child 1.
		if(curhitnum <= 10 || curhitnum % 10 == 0)
		{
			hitNum.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			scaletween=hitNum.transform.DOScale(1f,0.3f);
		}else{
			hitNum.transform.GetChild(1).localScale=new Vector3(1.5f,1.5f,1.5f);
			scaletween=hitNum.transform.GetChild(1).transform.DOScale(1f,0.3f);
		}
		showParticleTop ();
		hitNum.setNumber (curhitnum);
	}

	IEnumerator showDelay()
	{
		yield return StartCoroutine(Data.self.GameDelayTime(0.15f));
		add=false;
	}

	void showParticleBack()
	{
		if (beShowBack) 
		{
			return;
		}
		beShowBack = true;
		particle_back.gameObject.SetActive (true);
		StartCoroutine (showBackDelay ());
		StartCoroutine (showParticleBackDelay ());
	}

	IEnumerator showBackDelay()
	{
		yield return new WaitForSeconds (1f);
		particle_back.gameObject.SetActive (false);
	}

	IEnumerator showParticleBackDelay()
	{
		yield return new WaitForSeconds (3f);
		beShowBack = false;
	}

	void showParticleTop()
	{
		// A flash is not restarted while the 0.3-second one is running, so fast steps share one
		// flash.
		if (beShowTop) 
		{
			return;
		}
		beShowTop = true;
		particle_top.gameObject.SetActive (true);
		StartCoroutine (showParticleTopDelay ());
	}
	IEnumerator showParticleTopDelay()
	{
		yield return new WaitForSeconds (0.3f);
		beShowTop = false;
		particle_top.gameObject.SetActive (false);
	}
}
