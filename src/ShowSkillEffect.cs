/*
 * On each enable, it shows every entry of spawns. For each entry it picks a point, either the
 * parent Biont's position or a target point. It can drop that point onto the ground below, then
 * adds an offset in the Biont's local space. It then switches on effects that already exist or
 * spawns prefabs at the point. When the Biont is an Enemy, spawned bomfar and Monster8Bullet
 * objects are given that enemy's attackTargetObj.
 */
using UnityEngine;
using DG.Tweening;

public class ShowSkillEffect : MonoBehaviour
{
    public enum CreatPoint
    {
        Self,
        Target,
    }

    [System.Serializable]
    public class EffectNeedShow
    {
        /// <summary>
        /// When true, only effectTF is used: it is switched on where it already is and ignores the
        /// computed point.
        /// </summary>
        public bool isAlreadCreatWithBiont;
        [KV.VisibilityWithBool("isAlreadCreatWithBiont", false)]
        public GameObject Obj;
        [KV.VisibilityWithBool("isAlreadCreatWithBiont", true)]
        public Transform effectTF;
    }

    [System.Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;
        public bool isOnGround;
        public Vector3 addPointLocalV3;

        public bool isChangeRotate;
        public CreatPoint startPoint;
    };

    public Spawn[] spawns;

    protected Biont biont;

    void Awake()
    {
        // Looked up once in Awake from the parents, so every spawn is placed relative to that
        // Biont.
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            SetSpawn(spawns, i);
        }
    }


    void SetSpawn(Spawn[] spawns, int index)
    {
        Vector3 point = Vector3.zero;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            point = biont.transform.position;
        }
        else
        {
            point = getTargetPosition();
        }

        if (spawns[index].isOnGround)
        {
            RaycastHit hit;
            // Casts up to 100 units straight down against the scene mask; if nothing is hit, the
            // point stays as it was.
            if (Physics.Raycast(point, -Vector3.up, out hit, 100, (int)Data.self.sceneLayerMask))
            {
                point = hit.point;
            }
        }

        // The offset turns with the Biont, so (0, 0, 2) is two units in front of it whichever way
        // it faces.
        point += biont.transform.TransformDirection(spawns[index].addPointLocalV3);

        for (int i = 0; i < spawns[index].EffectNeedShows.Length; i++)
        {
            if (spawns[index].EffectNeedShows[i].isAlreadCreatWithBiont)
            {
                spawns[index].EffectNeedShows[i].effectTF.gameObject.SetActive(true);
            }
            else
            {
                GameObject tmpGo = Data.self.objectPool.SetSpawn(
                spawns[index].EffectNeedShows[i].Obj,
                point,
                spawns[index].isChangeRotate == false ? Quaternion.identity : Quaternion.Euler(biont.myTF.eulerAngles),
                null, true);

                if (tmpGo.GetComponent<RabbitSkillBullet>() != null)
                {
                }

                // Only enemy casters pass a target to the bullets they spawn; for a Player or
                // other Biont they get none here.
                if (this.biont.GetComponent<Enemy>())
                {
                    if (tmpGo.GetComponent<bomfar>() != null)
                    {
                        tmpGo.GetComponent<bomfar>().SetShootTarget(this.biont, this.biont.GetComponent<Enemy>().attackTargetObj);
                    }

                    if (tmpGo.GetComponent<Monster8Bullet>() != null)
                    {
                        tmpGo.GetComponent<Monster8Bullet>().SetTarget(this.biont.GetComponent<Enemy>().attackTargetObj.transform);
                    }
                }
            }
        }
    }
    Vector3 getTargetPosition()
	{
        // For a Player caster, the point is a camera corner from CameraMgr, chosen by whether the
        // current player looks right. Any other caster aims at the current player's position.
        if (this.biont.GetComponent<Player>() != null)
        {
            if (Data.self.CurPlayer.IsLookRight)
                return CameraMgr.self.getCornersPos()[2];
            else
                return CameraMgr.self.getCornersPos()[3];
        }
        else
            return Data.self.CurPlayer.myTF.position;
	}
}
