/*
 * Runs a three-step countdown on the bomb each time it is enabled, then removes it and spawns
 * deadEffect at its position. The three count objects are shown in turn for delayTime/3 seconds
 * each, e.g. 1 second each at the default 3, with the tick clip played between steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class FttBomb : MonoBehaviour {
    public GameObject deadEffect;
    public GameObject[] count;
    public AudioClip daojishiAC;
    public float delayTime = 3.0f;
    private void OnEnable() {
        count[0].SetActive(false);
        count[1].SetActive(false);
        count[2].SetActive(false);
        StartCoroutine(Bomb());
    }
    IEnumerator Bomb(){
        // The first tick is skipped while the looping audio source is playing; the later ticks
        // play either way.
        if(!SoundEffectMgr.self.loopaudio.isPlaying){
            SoundEffectMgr.self.SetPlayEffectAC(daojishiAC);
        }
        count[0].SetActive(true);
        yield return new WaitForSeconds(delayTime/3);
        SoundEffectMgr.self.SetPlayEffectAC(daojishiAC);
        count[0].SetActive(false);
        count[1].SetActive(true);    
        yield return new WaitForSeconds(delayTime/3);
        SoundEffectMgr.self.SetPlayEffectAC(daojishiAC);
        count[0].SetActive(false);
        count[1].SetActive(false);     
        count[2].SetActive(true);
        yield return new WaitForSeconds(delayTime/3);
        Pool.SetRecycleOrDestroy(gameObject);
        Data.self.objectPool.SetSpawn(deadEffect,transform.position,Quaternion.identity,null,true);
    }
}
