/*
 * A breakable box that dies on the first hit it takes while on screen, whatever the damage. The
 * hit plays its death animation and turns off its collider child. It also shows an optional effect
 * and sound, then hides the whole object after delayHide seconds.
 */
using UnityEngine;

public class Box : Biont
{
    private Animator animator;
    public Transform colliderTF;
    public float delayHide;
    public GameObject deadEffect;
    public AudioClip deadAC;

    private void Awake()
    {
        myTF = transform;
        BeInvincible = false;
        isDead = false;
        animator = GetComponentInChildren<Animator>();
    }

    public override Vector3 getbodyCenterV3()
    {
        return myTF.position;
    }
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        // Hits while off camera or after death are ignored, so the death sequence runs at most
        // once.
        if (!GetBeInCamera() || isDead)
            return;
        animator.Play("Dead", -1, 0);
        isDead = true;
        colliderTF.gameObject.SetActive(false);
        if (deadEffect)
            deadEffect.SetActive(true);
        if (deadAC)
            SoundEffectMgr.self.SetPlayEffectAC(deadAC);

        Tool.SetCoroutine(this, () =>
        {
            gameObject.SetActive(false);
        }, delayHide);
    }
}
