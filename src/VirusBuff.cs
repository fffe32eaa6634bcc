/*
 * Object that closes in on FollowC and then stays on it as a timed buff. While isCheckDis is set,
 * it waits until FollowC is within trackerDis and then starts path tracking. After SetTarget picks
 * a target, it tracks until within reachDis, attaches there and registers with FollowC. The buff
 * then lasts buffTm seconds, less any ReduceTm, before it unregisters and deactivates.
 */
using UnityEngine;

public class VirusBuff : ObjectBase
{
    [System.NonSerialized]
    public int buffIndex = 0;
    public float buffTm = 6;
    private float curBuffTm;

    private bool isBuffing;

    private Transform target;

    float dis;

    bool isTracking;
    public float reachDis;

    public float trackerDis;
    bool isCheckDis;
    public AddMovePath pathTracker;

    protected override void OnInit()
    {
        curBuffTm = buffTm;
        isBuffing = false;
        isTracking = false;
        isCheckDis = true;
    }
    void Update()
    {
        if (isBuffing)
        {
            curBuffTm -= Tool.deltaTime;
            if (curBuffTm <= 0)
            {
                FollowC.self.RemoveVirusBuff(this);
                gameObject.SetActive(false);
            }
        }

        if (isTracking)
        {
            dis = Vector3.Distance(myTF.position, target.position);
            if (dis < reachDis)
            {
                isTracking = false;
                isBuffing = true;
                movePathControl.SetEndTracker();
                // Parenting with worldPositionStays true keeps its current world pose, so from
                // then on it moves with the target.
                myTF.SetParent(target, true);
                FollowC.self.SetVirusBuff(this);
            }
        }

        if (isCheckDis)
        {
            dis = Vector3.Distance(myTF.position, FollowC.self.myTF.position);
            if (dis < trackerDis)
            {
                isCheckDis = false;
                movePathControl.SetTracker(pathTracker);
            }
        }
    }

    public void ReduceTm(float reduceVal)
    {
        curBuffTm -= reduceVal;
    }

    public void SetTarget()
    {
        // A negative buffIndex attaches to FollowC itself; otherwise the value indexes
        // FollowC.buffPoints.
        if (buffIndex < 0)
        {
            target = FollowC.self.myTF;
        }
        else
        {
            target = FollowC.self.buffPoints[buffIndex];
        }

        isTracking = true;
    }
}
