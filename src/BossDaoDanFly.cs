/*
 * Drives a boss missile. On enable it tilts by DeviationNum degrees over rotateTm with a DOTween
 * rotation, then flies forward at a rising speed. The first time it leaves the camera view (tested
 * on y), it spawns a red-cross marker at the player and stores that position. DelayCreatBoom
 * seconds after enable, a timer drops the bomb prefab 100 units above the stored position and
 * deactivates the missile.
 */
using UnityEngine;
using DG.Tweening;

public class BossDaoDanFly : MonoBehaviour 
{
    public float DeviationNum;
    
    public float rotateTm;

    public float moveSpeed;
    public float acceleration;

    /// <summary>
    /// Makes sure only one marker is spawned and dropPos is stored only once per flight.
    /// </summary>
    bool isCreatSign;
    bool isCanFly = false;

    float curMoveSpeed;
    /// <summary>
    /// 红叉调用坐标
    /// </summary>
    Vector3 dropPos;

    Transform myTF;

    /// <summary>
    /// 延时创建炸弹
    /// </summary>
    public float DelayCreatBoom;
    /// <summary>
    /// 延时创建的炸弹
    /// </summary>
    public GameObject hongYangPing;
    /// <summary>
    /// 当飞出镜头时，创建红叉
    /// </summary>
    public GameObject hongYangSign;

    void Awake()
    {
        myTF = this.transform;
    }

    void OnEnable()
    {
        isCanFly = false;
        isCreatSign = false;

        curMoveSpeed = moveSpeed;

        myTF.DORotate(myTF.eulerAngles + new Vector3(DeviationNum, 0, 0), rotateTm).OnComplete(() => 
        {
            // Flight starts only after the tilt tween ends, so the missile always travels along
            // the tilted forward direction.
            isCanFly = true;
        });

        Tool.SetCoroutine(this, () => 
        {
            // The timer does not wait for the view check. dropPos is whatever value was last
            // stored when this fires.
            Data.self.objectPool.SetSpawn(hongYangPing, dropPos + new Vector3(0, 100, 0), Quaternion.identity, null, true);

            this.gameObject.SetActive(false);

        }, DelayCreatBoom, false);
    }
    void Update () 
	{
        if (isCanFly)
        {
            myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
            // Speed rises after each move. For example, with moveSpeed 5, acceleration 10 and 0.1
            // s frames, the steps use 5, 6, 7 units per second.
            curMoveSpeed += Tool.deltaTime * acceleration;

            if (!CameraMgr.self.IsInCameraView2(myTF.position.y) && !isCreatSign) 
            {
                isCreatSign = true;
                Data.self.objectPool.SetSpawn(hongYangSign, Data.self.CurPlayer.myTF.position, Quaternion.identity, null, true);
                dropPos = Data.self.CurPlayer.myTF.position;
            }
		}
    }
    void OnDisable()
    {
        // Resets the tilt, so the next use from the pool adds DeviationNum from zero again.
        myTF.eulerAngles = Vector3.zero;
    }
}
