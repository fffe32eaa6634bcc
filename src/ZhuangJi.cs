/*
 * Single-hit contact damage: OnEnable fixes a damage value, and the first trigger with an object
 * carrying a Player component plays a sound, damages Data.self.CurPlayer and deactivates this
 * object.
 */
using UnityEngine;
using KV;

public class ZhuangJi : MonoBehaviour
{
    private bool isCollider;

    public HurtType attackType;
    public float debuffTm;
    public bool isSelfDamege;
    [VisibilityWithBool("isSelfDamege", true)]
    public int damageBase;
    [VisibilityWithBool("isSelfDamege", true)]
    public int damageAddWithLevel;

    private Biont biont;
    private int damage;

    public AudioClip attackAC;

    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        isCollider = false;
        damage = 0;
        if (isSelfDamege)
        {
            // Example: damageBase 10 and damageAddWithLevel 5 at chapter level 3 give 25;
            // otherwise the damage of the parent Biont is used.
            damage = damageBase + damageAddWithLevel * Data.self.GetChapterLv();
        }
        else
        {
            damage = biont.GetDamage();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (isCollider)
            return;

        if (other.gameObject.GetComponent<Player>() == null)
            return;

        // The flag is set before acting, so further overlaps during this enable are ignored.
        isCollider = true;

        SoundEffectMgr.self.SetPlayEffectAC(attackAC);

        Data.self.CurPlayer.SetReceiveAttack(damage, Vector3.zero, false, attackType, debuffTm, false);

        gameObject.SetActive(false);
    }
}
