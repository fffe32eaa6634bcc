/*
 * Flings a dying enemy or rabbit along a Bezier path and finishes it at the end. Each overload
 * activates this object first, so DeadLinePath rebuilds its curve in OnEnable before SetPathMove
 * reads it. It kills the target's current tween and stores the new one in the target's moveTween.
 */
using UnityEngine;
using DG.Tweening;

public class DeadLine : MonoBehaviour
{
    DeadLinePath deadLinePath;
    Enemy target;
    RabbitBase targerRabbit;
    private void Awake()
    {
        if (deadLinePath == null)
        {
            deadLinePath = GetComponent<DeadLinePath>();
        }
        target = null;
    }
    public void SetDeadMove(Enemy enemy)
    {
        gameObject.SetActive(true);
        target = enemy;
        target.myRigidbody.useGravity = false;
        target.myRigidbody.velocity = Vector3.zero;
        if (target.moveTween != null)
            target.moveTween.Kill();
        target.moveTween = deadLinePath.SetPathMove(target.myTF).OnWaypointChange(x =>
        {
            // Each new waypoint turns the target to face that point; the bounds check skips
            // indexes past the last Bezier point.
            if (x <= deadLinePath.realPoints.Length - 1)
            {
                target.lookQua = Quaternion.LookRotation(deadLinePath.realPoints[x] - target.myTF.position);
            }
        }).OnComplete(() =>
        {
            target.moveTween = null;
            target.myRigidbody.useGravity = true;
            target.myTF.eulerAngles = Vector3.zero;
            // Time scale is restored to 1 at the end of the flight. The enemy is then hidden,
            // while the rabbit overload calls Dead.
            Time.timeScale = 1;
            target.gameObject.SetActive(false);
            gameObject.SetActive(false);
        });

    }

    public void SetDeadMove(RabbitBase rb)
    {
        gameObject.SetActive(true);
        targerRabbit = rb;
        if (targerRabbit.moveTween != null)
            targerRabbit.moveTween.Kill();
        targerRabbit.moveTween = deadLinePath.SetPathMove(targerRabbit.myTF).OnWaypointChange(x =>
        {
            if (x <= deadLinePath.realPoints.Length - 1)
            {
                targerRabbit.lookQua = Quaternion.LookRotation(deadLinePath.realPoints[x] - targerRabbit.myTF.position);
            }
        }).OnComplete(() =>
        {
            targerRabbit.moveTween = null;
            targerRabbit.myTF.eulerAngles = Vector3.zero;
            Time.timeScale = 1;
            targerRabbit.Dead();
            gameObject.SetActive(false);
        });

    }
}
