/*
 * Spawns pooled effect objects when enabled, for each Spawn entry either at once or after its
 * delay counts down by Tool.deltaTime in Update. The spawn point is the owner, a chosen body
 * transform, or a target. It is optionally dropped onto the ground, then shifted by a local offset
 * in the owner's frame.
 */
using UnityEngine;

/// <summary>
/// 生成特效到指定位置
/// </summary>
public class PlayerShowSkillEffect : MonoBehaviour {

    /// <summary>
    /// 自己的变换组件
    /// </summary>
    Transform thisTF;

    [System.Serializable]
    public class Spawn {
        public GameObject[] Objs;
        /// <summary>
        /// In seconds. A value of 0 or less spawns immediately in OnEnable; otherwise curDelayTime
        /// counts down and the entry fires once when it reaches zero or below.
        /// </summary>
        public float delayTime;
        [System.NonSerialized]
        public float curDelayTime;
        public bool isOnGround;
        public Vector3 addPointLocalV3;
        public bool isChangeRotate;
        public CreatPoint startPoint;
        public bool IsFollowBodyTF;
        [KV.VisibilityWithBool("IsFollowBodyTF",true)]
        public Transform BodyTF;
    }
    public Spawn[] spawns;
    public enum CreatPoint
    {
        Self,
        Target,
    }

    protected Biont biont;
    float curFireTime;  //当前发射时间


    void Awake() {
        thisTF = transform;

        biont = GetComponentInParent<Biont>();
    }

    void OnEnable() {
        for (int i = 0; i < spawns.Length; i++) {
            if (spawns[i].delayTime > 0) {
                spawns[i].curDelayTime = spawns[i].delayTime;
            } else {
                SetSpawn(spawns, i);
            }
        }
    }

    void Update() {
        SetCheckDelaySpawn();
    }

    void SetCheckDelaySpawn() {
        for (int i = 0; i < spawns.Length; i++) {
            if (spawns[i].curDelayTime > 0) {
                spawns[i].curDelayTime -= Tool.deltaTime;
                if (spawns[i].curDelayTime <= 0) {
                    SetSpawn(spawns, i);
                }
            }
        }
    }

    /// <summary>
    /// Example: an addPointLocalV3 of (0,0,1), a lossyScale.x of 2 and an owner turned 90 degrees
    /// about Y give a world offset of (2,0,0).
    /// </summary>
    void SetSpawn(Spawn[] spawns,int index) {
        Vector3 shootV3;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            if (spawns[index].IsFollowBodyTF)
            {
                shootV3 = spawns[index].BodyTF.position;
            }
            else
            {
                shootV3 = biont.myTF.position;
            }
        }
        else
        {
            shootV3 = getTargetPosition();
        }
         
        RaycastHit raycastHitInfo;
        // Casts straight down up to 100 units from the point on the scene layers; with no hit the
        // point is left unchanged.
        if (spawns[index].isOnGround && Physics.Raycast(shootV3, -Vector3.up, out raycastHitInfo, 100, (int)Data.self.sceneLayerMask)) {
            shootV3 = raycastHitInfo.point;
        }

        shootV3 += biont.myTF.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);

        for (int i = 0; i < spawns[index].Objs.Length; i++) {
            // With isChangeRotate false the objects spawn with no rotation; with true they copy
            // the owner's rotation.
            Data.self.objectPool.SetSpawn(spawns[index].Objs[i], shootV3, !spawns[index].isChangeRotate ? Quaternion.identity : Quaternion.Euler(biont.myTF.eulerAngles));
        }
    }

    /// <summary>
    /// 获取敌人 
    /// </summary>
    private Vector3 getTargetPosition()
    {
        // For the player, the target is a camera corner chosen by facing: index 2 when looking
        // right, 3 otherwise. Any other Biont aims at the current player's position.
        if (biont.GetComponent<Player>() != null)
        {
            if (Data.self.CurPlayer.IsLookRight)
            {
                return CameraMgr.self.getCornersPos()[2];
            }
            else
            {
                return CameraMgr.self.getCornersPos()[3];
            }    
        }
        else
        {
            return Data.self.CurPlayer.myTF.position;
        }
    }

}
