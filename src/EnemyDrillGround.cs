/*
 * Burrowing enemy that, on enable, becomes invincible and resets its attack timer and entry flag.
 * When a body is assigned, it also hides that body and turns off both colliders and gravity. It
 * skips an Enter clip and starts straight in Walk.
 */
using UnityEngine;

public class EnemyDrillGround : Enemy {

    [System.NonSerialized]
    public float lastAttackTime;
    public GameObject body;
    [System.NonSerialized]
    public bool isEnter;
    public GameObject entereffect;
    public GameObject dasheffect;
    public GameObject yidongeffect;

    protected override void SubOnEnable()
    {
        BeInvincible =true;
        isEnter = false;
        lastAttackTime = 0;
        // Without a body assigned, colliders and gravity keep their current settings.
        if (body)
        {
            body.SetActive(false);
            thisCapsuleCollider.enabled = false;
            thisBoxCollider.enabled = false;
            myRigidbody.useGravity = false;
        }
    }

    public override void SetComeState() {
        myAnimator.Play("Walk", -1, 0f);
        curStateType = StateEnum.Walk;
    }
}
