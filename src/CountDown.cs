/*
 * Runs a 3-2-1 countdown on enable using unscaled time, so it keeps going while the game is
 * paused. After three seconds it hides itself, unpauses through TimeScale and restarts the
 * background audio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class CountDown : MonoBehaviour {
	public Transform CountDownText;

	void OnEnable()
	{
		CountDownText.localScale = Vector3.one;
		CountDownText.GetComponent<Text> ().text="3";
		// Shrinks the text once per second for three loops, ignoring the time scale.
		CountDownText.DOScale (Vector3.one*0.1f,1f).SetLoops (3).SetUpdate (true);
		StartCoroutine(SetCountDown());
	}

	IEnumerator SetCountDown()
	{
		float IntervalTime = Tool.unscaledTime;
		while(Tool.unscaledTime - IntervalTime < 1f)
		{
			yield return null;
		}
		CountDownText.GetComponent<Text> ().text="2";
		while(Tool.unscaledTime - IntervalTime >= 1f && Tool.unscaledTime - IntervalTime < 2f)
		{
			yield return null;	
		}
		CountDownText.GetComponent<Text> ().text="1";
		while(Tool.unscaledTime - IntervalTime >= 2f && Tool.unscaledTime - IntervalTime < 3f)
		{
			yield return null;	
		}
		
		gameObject.SetActive(false);
		
		TimeScale.SetPause(false);
		SoundEffectMgr.self.bgAS.Play();
	}
}
