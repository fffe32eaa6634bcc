/*
 * Plays the star reveal on a settlement screen. showStars hides every star, then starts one
 * coroutine per star to show, each delayed starsDelayNextTM longer than the last. Each revealed
 * star plays its sound, appears, and schedules its particle effect and a restart of the background
 * animation.
 */
using System.Collections;
using UnityEngine;

public class SettleStars : MonoBehaviour {

    public Transform[] starsTF;
    public Transform[] particle_stars;
    public ParticleSystem[] starsParticle;
    public Animator backBGAni;

    public float starsDelayNextTM = 0.2f;
    public float starsParticleAppearDelayTM = 0.3f;
    public float backBGAniDelayTM = 0.1f;

    private void hideTransform() {
        for (int i = 0; i < starsTF.Length; i++) {
            starsTF[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < particle_stars.Length; i++) {
            particle_stars[i].gameObject.SetActive(false);
        }
    }

    public void showStars(int nums) {
        hideTransform();
        // With the default values, three stars appear at 0.1, 0.3 and 0.5 seconds, and each
        // particle appears 0.3 seconds after its star.
        float delaytime = 0.1f;
        for (int i = 0; i < starsTF.Length; i++) {
            if (i < nums) {
                // The loop caps nums at the number of stars, and a value of 0 or less shows none.
                StartCoroutine(showStarAni(i, delaytime));
                delaytime += starsDelayNextTM;
            }
        }
    }

    IEnumerator showStarAni(int index, float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Settle_Star[index]);
        starsTF[index].gameObject.SetActive(true);
        StartCoroutine(showParticleStar(index, starsParticleAppearDelayTM));
        StartCoroutine(showBackBGAni(backBGAniDelayTM));
    }

    IEnumerator showParticleStar(int index, float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        particle_stars[index].gameObject.SetActive(true);
    }

    IEnumerator showBackBGAni(float delaytime) {
        yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
        if (backBGAni) {
            backBGAni.Play("cg_jiesuan_2", -1, 0);
        }
    }
}
