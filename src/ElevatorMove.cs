using UnityEngine;
using System;

public class ElevatorMove : MonoBehaviour
{
    [System.NonSerialized]
    public Transform myTF;
    public Transform target;
    public float speed = 5f;
    private float moveTm = 5;
    private bool isStartMove;
    private float endMoveTm;
    private Action afterMoveAction;
    private Vector3 dir;
    private void Awake()
    {
        myTF = transform;
        isStartMove = false;
        dir = target.position - myTF.position;
        // Travel time equals distance over speed. For example, 20 units at a speed of 5 takes 4
        // seconds.
        moveTm = dir.magnitude / speed;
    }
    public void Update()
    {
        if (!isStartMove)
            return;
        // While the game is won, or the player is missing or dead, the lift pauses and its end
        // time is pushed back by the paused time.
        if (Data.self.isGameWin)
        {
            endMoveTm += Tool.deltaTime;
            return;
        }
        if (Data.self.CurPlayer == null || Data.self.CurPlayer.isDead)
        {
            endMoveTm += Tool.deltaTime;
            return;
        }
        // The lift stops on time, not on position; paused time is added to the end time.
        myTF.Translate(dir.normalized * speed * Tool.deltaTime,Space.World);
        if (Tool.time >= endMoveTm)
        {
            isStartMove = false;
            SoundEffectMgr.self.SetLoopAudioStop();
            if (afterMoveAction != null)
                afterMoveAction();
        }
    }

    public void Active(Action afterMove)
    {
        endMoveTm = moveTm + Tool.time;
        isStartMove = true;
        SoundEffectMgr.self.SetPlayloopAC(SoundEffectMgr.self.platMoveAC);
        afterMoveAction = afterMove;
    }

    public float GetSpeedZ()
    {
        return (dir.normalized * speed).z;
    }
}
