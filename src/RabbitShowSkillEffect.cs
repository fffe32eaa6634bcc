/*
 * Launches skill effects each time it is enabled, one pass per entry in spawns. For each entry,
 * SetSpawn picks a point at the owning Biont or at a target position and optionally drops it onto
 * the ground. It then adds an offset in the Biont's local axes. Finally it either activates a
 * prebuilt transform, or spawns a pooled prefab there and passes the rabbit to any bullet
 * components it carries. The Biont is looked up once in Awake, from this object or its parents.
 */
using UnityEngine;
using KV;

/// <summary>
/// 兔子技能生成器
/// </summary>
public class RabbitShowSkillEffect : MonoBehaviour
{
    public enum CreatPoint
    {
        Self,
        Target,
    }

    //兔子发射器数据
    [System.Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;        //当前发射器需要激发的物体组
        public bool isOnGround;                         //是否贴地
        public Vector3 addPointLocalV3;                 //相当于生成的点的偏移
        public bool isChangeRotate;                     //是否将子弹摆向目标
        public CreatPoint startPoint;                   //技能释放的目标位置
    }

    /// <summary>
    /// 兔子发射器需要发射的物体
    /// </summary>
    [System.Serializable]
    public class EffectNeedShow
    {
        public bool isAlreadCreatWithBiont;             //是否是已经创建好了的物体
        [VisibilityWithBool("isAlreadCreatWithBiont", false)]
        public GameObject Obj;                          //需要发射的物体
        [VisibilityWithBool("isAlreadCreatWithBiont", true)]
        public Transform effectTF;                      //需要激活的物体
    }

    public Spawn[] spawns;
    protected Biont biont;
    public RabbitBase rabbit;
    // Use this for initialization
    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    private void OnEnable()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            SetSpawn(spawns, i);
        }
    }

    private void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 shootPoint;

        //计算开火点位置
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            shootPoint = biont.transform.position;
        }
        else
        {
            shootPoint = getTargetPosition();
        }

        //是否贴地
        if (spawns[index].isOnGround)
        {
            RaycastHit hit;
            // The ray starts at the chosen point and reaches 100 units down; on a miss the point
            // keeps its height. The offset is added after grounding, so its y lifts the effect
            // above the ground.
            if (Physics.Raycast(shootPoint, -Vector3.up, out hit, 100, Data.self.sceneLayerMask))
            {
                shootPoint = hit.point;
            }
        }

        //进行偏移
        shootPoint += biont.transform.TransformDirection(spawns[index].addPointLocalV3);

        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithBiont)
            {
                // Prebuilt effects are only switched on, not moved, so shootPoint does not apply
                // to them.
                spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
            }
            else
            {
                // With isChangeRotate the object takes the Biont's rotation, otherwise identity.
                // Each of the three component types found receives the rabbit, which a
                // RabbitSkillBullet needs before SetMove reads its facing.
                GameObject obj = Data.self.objectPool.SetSpawn(spawns[index].EffectNeedShows[i].Obj,
                                                            shootPoint,
                                                            !spawns[index].isChangeRotate ? Quaternion.identity : Quaternion.Euler(biont.myTF.eulerAngles));

                //给每个实体子弹添加数据
                if (obj.GetComponent<RabbitSkillBullet>() != null)
                {
                    obj.GetComponent<RabbitSkillBullet>().SetRabbbit(rabbit);
                }
                if (obj.GetComponent<RabbitBullet_detail>() != null)
                {
                    obj.GetComponent<RabbitBullet_detail>().SetRabbit(rabbit);
                }

                if (obj.GetComponent<SpawnBullet>() != null)
                {
                    obj.GetComponent<SpawnBullet>().rabbit = rabbit;
                }
            }
        }
    }


    Vector3 getTargetPosition()
    {
        // When the owner carries a Player component, the target is camera corner 2 if the current
        // player faces right and corner 3 otherwise. Any other owner aims at the current player's
        // position.
        if (biont.GetComponent<Player>() != null)
        {
            if (Data.self.CurPlayer.IsLookRight)
            {
                return CameraMgr.self.getCornersPos()[2];
            }
            return CameraMgr.self.getCornersPos()[3];
        }
        return Data.self.CurPlayer.myTF.position;
    }
}
