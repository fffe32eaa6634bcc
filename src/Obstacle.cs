/*
 * Ground hazard that damages a player-layer object with a Biont on contact, then waits attackCD
 * seconds before it can hit again. The collision callbacks disarm it and set the re-arm time, and
 * UpdateLogic re-arms it once Tool.time reaches that time.
 */
using UnityEngine;

/// <summary>
/// 地面障碍物
/// </summary>
public class Obstacle : ObjectBase {
    private bool BeAttack;
    public float attackCD;
    private float attackTm;

    protected override void OnInit () {
        BeAttack = true;
        attackTm = 0;
    }

    protected override void UpdateLogic () {
        if (!BeAttack && Tool.time >= attackTm) {
            BeAttack = true;
        }
    }

    private void OnCollisionEnter (Collision collision) {
        if (collision.gameObject.layer == Data.self.playerLayer) {
            if (BeAttack) {
                BeAttack = false;
                // With attackCD = 1 and a hit at Tool.time 10, it re-arms at 11, so a player who
                // keeps touching it through OnCollisionStay is hit once per second.
                attackTm = Tool.time + attackCD;
                AttackBiont(collision);
            }
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.layer == Data.self.playerLayer) {
            if (BeAttack) {
                BeAttack = false;
                attackTm = Tool.time + attackCD;
                AttackBiont(collision);
            }
        }
    }

    private void AttackBiont(Collision collision)
    {
        Biont targetObj = collision.gameObject.GetComponent<Biont>();
        if (targetObj != null)
        {
            targetObj.SetReceiveAttack(attackDamage, Vector3.zero, false);
        }
    }
}
