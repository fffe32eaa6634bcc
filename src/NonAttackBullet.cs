/*
 * Moves forward at MoveSpeed and deals no damage. On touching the scene layer it spawns
 * DestroyObj, plays its sound and recycles itself. It is also recycled once the game is won.
 */
using UnityEngine;

public class NonAttackBullet : MonoBehaviour 
{
    public float MoveSpeed;

    public GameObject DestroyObj;

    public AudioClip DeadAudioClip;

    Transform thisTF;

    void Awake()
    {
        thisTF = this.transform;
    }

    void Update()
    {
        if (Data.self.isGameWin)
            Pool.SetRecycleOrDestroy(this.gameObject);

        transform.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            Data.self.objectPool.SetSpawn(DestroyObj, thisTF.position, Quaternion.identity, null, true);
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
            Pool.SetRecycleOrDestroy(this.gameObject);
        }
    }
}
