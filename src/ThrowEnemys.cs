/*
 * Spawns a list of enemies one at a time from the boss, waiting each entry's ThrowNextTime before
 * the next. It switches itself off after the last one, and enabling it again restarts from the
 * first entry.
 */
using UnityEngine;

public class ThrowEnemys : MonoBehaviour
{
    public Transform throwPoint;
    public Transform bossTF;
    public GameObject throwHandEffect;
    public float yRange;
    public ThrowEnemy[] enemys;

    private int throwI;
    private float throwTm;

    void OnEnable()
    {
        throwI = 0;
        // A throwTm of 0 lets the first throw happen on the first Update.
        throwTm = 0;
    }

    void Update()
    {
        // Deactivating after the final entry ends the sequence, and OnEnable's reset allows a
        // replay.
        if (throwI >= enemys.Length)
        {
            gameObject.SetActive(false);
            return;
        }
        if (Tool.time >= throwTm)
        {
            AddThrowEnemy();
        }
    }

    private void AddThrowEnemy()
    {
        Vector3 pos = throwPoint.transform.position;
        // x comes from the boss and z from throwPoint. y is throwPoint's height plus a random
        // float within plus or minus yRange.
        pos.Set(bossTF.position.x, pos.y + Random.Range(-yRange, yRange), pos.z);
        if (throwHandEffect)
        {
            Data.self.objectPool.SetSpawn(throwHandEffect, pos, Quaternion.identity, null, true);
        }
        GameObject addE = Data.self.objectPool.SetSpawn(enemys[throwI].nomalEnemy, pos, Quaternion.identity, null, true);
        // In accelerate mode the spawned enemy is expected to carry SpecialEnemy.
        if (FlyShootModel.self.isAccelerate)
        {
            addE.GetComponent<SpecialEnemy>().SetDoubleSpeed(FlyShootModel.self.pathSpeedAdd);
        }
        MovePathControl moveCtrl = addE.GetComponent<MovePathControl>();
        // A path is applied only if the spawned object has a MovePathControl.
        if (moveCtrl)
        {
            moveCtrl.SetInit(enemys[throwI].addMovePaths);
        }
        // For example, at time 10 with ThrowNextTime 0.5, the next throw happens at 10.5.
        throwTm = Tool.time + enemys[throwI].ThrowNextTime;
        throwI++;
    }
}
