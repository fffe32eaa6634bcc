/*
 * Damage zone. When enabled it sets its damage to baseDamage plus addDamage per chapter level, and
 * it hits any Biont entering on the player or rabbit layer with no force, no critical and no
 * debuff.
 */
using UnityEngine;

public class EffectHurt : MonoBehaviour {

    public int baseDamage;
    public int addDamage;
    int curDamage;

    public HurtType hurtType;
   void OnEnable()
    {
        curDamage = baseDamage + Data.self.GetChapterLv() * addDamage;
    }

     void OnTriggerEnter(Collider other)
   {
	     if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.RabbitLayer)
        {
            Biont spriteBiont = other.GetComponent<Biont>();

            if (spriteBiont != null)
            {
                spriteBiont.SetReceiveAttack(curDamage, Vector3.zero, false,hurtType,0,false);
            }
        }
   }
}
