/*
 * A trap that switches its effect on and off on a timer, and while it is on it hurts the player
 * and makes enemies bubble. Update flips visibility each time ctlTm passes, giving showTm-long on
 * phases and hideTm-long off phases. With isLoopAttack off, damage is dealt once per trigger
 * entry. With it on, OnTriggerStay deals it repeatedly, spaced by attackCD.
 */
using UnityEngine;

public class BubbleOrgan : MonoBehaviour
{
    public GameObject effect;
    public float showTm;
    public float hideTm;
    private float ctlTm;
    private bool isShow;
    public int attackToPlayer;
    public HurtType hurtType;
    public bool isLoopAttack;
    [KV.VisibilityWithBool("isLoopAttack", true)]
    public float attackCD;
    private float attackTm;
    private bool isCanAttack;
    private void Start()
    {
        isShow = true;
        ctlTm = showTm + Tool.time;
        effect.SetActive(isShow);
        attackTm = 0;
        isCanAttack = true;
    }

    private void Update()
    {
        if (Tool.time >= ctlTm)
        {
            // The next switch time comes from the phase being left: leaving the shown phase sets
            // hideTm. For example, showTm 2 and hideTm 3 give 2 s on and 3 s off, repeating.
            ctlTm = (isShow ? hideTm : showTm) + Tool.time;
            isShow = !isShow;
            effect.SetActive(isShow);
        }
        // The cooldown only clears while shown, so the first player contact after it clears hits
        // at once.
        if (isShow && !isCanAttack && Tool.time >= attackTm)
        {
            isCanAttack = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!isShow || isLoopAttack)
            return;

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            Player p = other.GetComponent<Player>();
            if (p)
                p.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
        }
        else if (other.gameObject.layer == Data.self.enemyLayer)
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.CreateBubble();
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (!isLoopAttack || !isShow)
            return;
        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (!isCanAttack)
                return;

            Player p = other.GetComponent<Player>();
            if (p)
            {
                // A single cooldown covers every player in the trigger and gates only players;
                // enemies are bubbled on each stay callback.
                isCanAttack = false;
                attackTm = attackCD + Tool.time;
                p.SetReceiveAttack(attackToPlayer, Vector3.zero, false, HurtType.HardHurt);
            }
        }
        else if (other.gameObject.layer == Data.self.enemyLayer)
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.CreateBubble();
            }
        }
    }
}
