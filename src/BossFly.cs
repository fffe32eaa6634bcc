using UnityEngine;

// The flying boss. Its animator scripts run its states (SkyIdleBossFly, TransformBossFly,
// BossFly_AttackThrow); hits take its hp, and at 0 it plays DeadReady, whose end
// (Animator_BossFlyDeadReady) calls SetDead. EnemyCreat counts it in curAttackBossNum when it spawns
// it, and SetDead takes it off again.
public class BossFly : ObjectBase
{
    public Transform shootTargetPoint;
    public AudioClip GasAudioClip;
    public float DeadReadyLoops = 1;
    public GameObject[] armAndLegs;

    public void HideArmAndLeg(bool hide)
    {
        for (int i = 0; i < armAndLegs.Length; i++)
        {
            armAndLegs[i].SetActive(!hide);
        }
    }

    public void SetBossFlyInSky(bool inSky)
    {
        SetState(inSky ? StateEnum.SkyIdle : StateEnum.Idle);
    }

    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType = HurtType.Red, float debuffTm = 0, bool isSetDeadLine = false)
    {
        if (isDead || BeInvincible || attack <= 0)
        {
            return;
        }
        curHp -= attack;
        if (curHp <= 0)
        {
            isDead = true;
            SetState(StateEnum.DeadReady);
        }
    }

    public override void SetDead()
    {
        Data.self.curAttackBossNum--;
        gameObject.SetActive(false);
    }
}
