/*
 * Hides its HitAni child on enable and forwards each showHitAni request to it.
 */
using UnityEngine;
using DG.Tweening;

public class GameDoubleHit : MonoBehaviour
{
	public Transform HitTF;
	public HitAni hitAni;
	void OnEnable()
	{
		hitAni.gameObject.SetActive(false);
	}
	
	void Start () 
	{
	
	
	}

	void Update () 
	{

	}
	public void showHitAni(HitAniType aniType)
	{
		hitAni.showHitAni (aniType);
	}
}
