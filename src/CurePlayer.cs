/*
 * Heals once on each activation by the amount rb.GetDamage returns. It heals either the current
 * player alone or the player plus every rabbit in RabbitMgr. singleEffect is passed to each AddHp
 * call, and OnDisable hides the ground effect that Cure shows.
 */
using UnityEngine;

public class CurePlayer : MonoBehaviour {

    /// <summary>
    /// 是否治疗全体
    /// </summary>
    [CNName("是否治疗全体")]
    public bool isAllCure;
    //boss2 陨石之前角色回血专用
    bool isCured;
    public RabbitBase rb;
    public GameObject showEffect;
    public GameObject allEffect;
    public GameObject singleEffect;
    void OnEnable()
    {
        if (isAllCure)
        {
            CureAll();
        }
        else
        {
            Cure();

        }
        
    }

    /// <summary>
    /// The shared all-heal effect is spawned at the player's position only if at least one AddHp
    /// call returned true.
    /// </summary>
    void CureAll()
    {
        int v = rb.GetDamage();
        bool beSpawnEffect = false;
        if (Data.self.CurPlayer != null)
        {
            beSpawnEffect = Data.self.CurPlayer.AddHp(v, singleEffect);
        }

        for (int i = 0; i < RabbitMgr.Instance.rabbitList.Count; i++)
        {

            if (RabbitMgr.Instance.rabbitList[i].AddHp(v, singleEffect))
            {
                beSpawnEffect = true;
            }

        }

        if (beSpawnEffect)
        {
            Data.self.objectPool.SetSpawn(allEffect, Data.self.CurPlayer.myTF.position);
        }
    }

    void Cure()
    {
        int v = rb.GetDamage();
        if (Data.self.CurPlayer != null)
        {
           Data.self.CurPlayer.AddHp(v, singleEffect);
        }

        //显示脚下的落地波纹和 旋转光效
        if (showEffect)
        {
            showEffect.SetActive(true);
            // Turns the ground effect to face the current player's transform.
            showEffect.transform.LookAt(Data.self.CurPlayer.myTF);
        }
    }

    /// <summary>
    /// Hides the ground effect so that it does not carry over into the next activation.
    /// </summary>
    public void OnDisable()
    {
        if (showEffect)
        {
            showEffect.SetActive(false);
        }
    }
}
