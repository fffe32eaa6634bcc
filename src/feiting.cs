/*
 * Flying carrier that counts itself in curAttakEnemyNum from enable until disable. On enable it
 * resets its throw state and raises itself by flyHeight. While the game runs it flies forward.
 * Once its throwpoint enters camera view, it drops a monster every throwCD seconds, up to
 * monsterNum, initialising each spawned Enemy. It recycles itself when its tail passes the camera
 * corner in its direction of travel.
 */
using UnityEngine;

public class feiting : MonoBehaviour {

    public float speed;
    public float flyHeight;
    public GameObject monsters;
    public Transform throwpoint;
    public Transform tail;
    public int monsterNum;
    /// <summary>
    /// 投掷CD时间
    /// </summary>
    public float throwCD;
    float spawnTm;
    int throwedNum;
    Transform myTF;
    bool isCanThrow;
    bool isFaceRight;

    void Awake()
    {
        myTF = transform;
    }
    void OnEnable()
    {
        isFaceRight = Data.self.CurPlayer.myTF.position.z > myTF.position.z;
        throwedNum = 0;
        isCanThrow = false;
        // Height is added to the y the object has at enable time.
        Tool.SetPositionY(myTF, myTF.position.y + flyHeight);
        // Faces along z toward the player's depth; isFaceRight records whether that is toward
        // higher z, which selects the exit check.
        myTF.rotation = Quaternion.LookRotation(new Vector3(0, 0, Data.self.CurPlayer.myTF.position.z - myTF.position.z));
        Data.self.curAttakEnemyNum++;
    }

    // Update is called once per frame
    void Update()
    {
        // While the game has not started, the carrier neither moves nor throws.
        if (!ChapterMgr.self.GameStart)
            return;
        myTF.Translate(Vector3.forward * speed * Tool.deltaTime);
        if (!isCanThrow && throwpoint && CameraMgr.self)
        {
            // Throwing is armed once, on the first frame the throwpoint is visible; the first drop
            // then waits a full throwCD.
            if (CameraMgr.self.IsInCameraView(throwpoint.position.z))
            {
                isCanThrow = true;
                // Example: throwCD 2 armed at time 10 gives the first throw at 12, then 14, and so
                // on.
                spawnTm = throwCD + Tool.time;
            }
        }
        if (isCanThrow && Tool.time >= spawnTm)
        {
            spawnTm = throwCD + Tool.time;
            ThrowMonsters();
        }
        if (tail && CameraMgr.self)
        {
            // && binds tighter than ||. A carrier moving toward lower z is checked against corner
            // 0, and one moving toward higher z against corner 1.
            if (!isFaceRight && tail.position.z < CameraMgr.self.getCornersPos()[0].z ||
            isFaceRight && tail.position.z > CameraMgr.self.getCornersPos()[1].z)
            {
                Pool.SetRecycleOrDestroy(gameObject);
            }
            
        }
    }

    void ThrowMonsters()
    {
        // Example: monsterNum 3 allows three drops; after the third, throwing is turned off.
        if (monsters && throwedNum < monsterNum)
        {
            throwedNum++;
            Enemy enemy = Data.self.objectPool.SetSpawn(monsters, throwpoint.position, Quaternion.identity,null,true).gameObject.GetComponent<Enemy>();
            if (enemy != null)
            {
                enemy.SpawnInit(false, IdleType.Idle0);
            }
            if (throwedNum >= monsterNum)
            {
                isCanThrow = false;
            }
        }
    }

    void OnDisable()
    {
        // Balances the increment in OnEnable, so the count covers only enabled carriers.
        Data.self.curAttakEnemyNum--;
    }
}
