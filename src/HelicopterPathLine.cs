/*
 * Tweens a Helicopter along the HelicopterComePath and reports when it arrives. SetMove kills any
 * tween still held in the helicopter's moveTween and starts a new one. On completion it clears
 * moveTween, hides this object and calls MoveEnd.
 */
using UnityEngine;
using DG.Tweening;
public class HelicopterPathLine : MonoBehaviour
{
    public HelicopterComePath deadLinePath;
    Helicopter target;
    private void Awake()
    {
        if (deadLinePath == null)
        {
            deadLinePath = GetComponent<HelicopterComePath>();
        }
        target = null;
    }

    public void SetMove(Helicopter tra)
    {
        gameObject.SetActive(true);
        target = tra;
        if (target.moveTween != null)
        {
            target.moveTween.Kill();
        }
        target.moveTween = deadLinePath.SetPathMove(target.transform).OnComplete(() =>
        {
            target.moveTween = null;
            gameObject.SetActive(false);
            target.MoveEnd();
        });
    }
}
