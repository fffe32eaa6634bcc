/*
 * An enemy that blows itself up after a countdown. SetCount shows one of the counts digit objects
 * and starts a looping tick sound. A negative index stops the loop and calls BomSelf, which spawns
 * the blast, hides the monster and damages the player if within bomdistance along z. Touching a
 * player-layer Biont deals damage at once and calls GoToDead, and tornadoes can never pull it in.
 */
using UnityEngine;
using System.Collections;
public class Monster2: Enemy
{
   public GameObject[] counts;
   int len;
   public GameObject bomeffect;
   public float bomdistance;
   public AudioClip daojishiAC;
   public AudioClip bomAC;
   public AudioClip dyingaudio;

   public GameObject deadPreEffect;

   public void SetCountAngle()
   {
      for(int i=0;i<counts.Length;i++)
      {
         // Every digit gets yaw -90 when facing right and 90 otherwise.
         counts[i].transform.localEulerAngles=new Vector3(0,((IsFaceRight)?(-90):90),0);
      }
   }

   void OnTriggerEnter(Collider other)
   {
      // The isDead check stops a dying or exploded monster from hitting again.
      if(other.gameObject.layer == Data.self.playerLayer && !isDead)
      {
         if (other.gameObject.GetComponent<Biont>() != null)
         {
            other.gameObject.GetComponent<Biont>().SetReceiveAttack(GetDamage(), Vector3.zero, false, attributeDataConf.attackType, attributeDataConf.attackDizzyTime, false);
            GoToDead();
         }
      }
   }
 
   public void BomSelf()
   {
      // isDead is set first, so triggers arriving after the blast are ignored.
      isDead = true;
      BeInvincible = false;
      Data.self.objectPool.SetSpawn(bomeffect, myTF.position, Quaternion.identity, null, true);
      SoundEffectMgr.self.SetPlayEffectAC(bomAC);
      this.gameObject.SetActive(false);
      if(Data.self.CurPlayer != null && !Data.self.CurPlayer.isDead)
      {
         Vector3 playerpos=Data.self.CurPlayer.myTF.position;
         // Range is z distance only; e.g. with bomdistance 5, a player 4 units away in z is hit
         // whatever the x or y.
         if(Mathf.Abs(playerpos.z-myTF.position.z)<=bomdistance)
         {
            Data.self.CurPlayer.SetReceiveAttack(GetDamage(), Vector3.zero, false, attributeDataConf.attackType, attributeDataConf.attackDizzyTime, false);
         }
      }
   }

   protected override IEnumerator StartDead()
   {
      for (int i = 0; i < _Dead.Length; i++)
      {
         // Each _Dead entry spawns its effect at its own point, or at bodyCenterV3 when it has
         // none, then waits EffectCD seconds before the next entry.
         Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, _Dead[i].effectPointTF != null ? _Dead[i].effectPointTF.position : bodyCenterV3, Quaternion.identity, null, true);
         if (_Dead[i].effectAC != null)
         {
            SoundEffectMgr.self.SetPlayEffectAC(_Dead[i].effectAC);
         }
         if (_Dead[i].isShakeCamera)
         {
            CameraMgr.self.shakeScreen(ShakeType.shakeType1);
         }
         yield return new WaitForSeconds(_Dead[i].EffectCD);
      }

      // It hides itself at the end only when it died while in BubbleControl.
      if (curStateType == StateEnum.BubbleControl) base.gameObject.SetActive(false);
   }

   public void SetCount(int index)
   {
      // With an empty counts array nothing happens, not even the blast for a negative index.
      if (counts.Length <= 0)
      { 
         return;
      }
      for (int i = 0; i < counts.Length; i++)
      {
         counts[i].SetActive(false);
      }
      // A non-negative index must be a valid slot in counts; a negative one means the countdown is
      // over.
      if (index >= 0)
      {
         counts[index].SetActive(true);
         // The tick loop starts only if nothing is looping already, so each new digit does not
         // restart it.
         if (SoundEffectMgr.self.loopaudio.isPlaying==false)
         { 
            SoundEffectMgr.self.SetPlayloopAC(daojishiAC);
         }
      }
      else
      {
         SoundEffectMgr.self.SetPlayloopAC(false);
         BomSelf();
      }
   }

   public override bool GetIsCanBeAdsorption(Tornado tornado)
   {
      return false;
   }
}
