/*
 * Fires pooled bullets for a shooting rabbit on a cooldown. Update counts down tempFireCd and, in
 * burst mode, a pause after each burst. When both are spent it fires every bullet from its own
 * Point, or one weighted-random bullet from FirePoint. creatBullet scatters the spawn point around
 * the fire point, tilts edge bullets, adds the swing angle from UpdateChangelAngle and clamps the
 * downward pitch. OnEnable resets the delay, burst and swing state, and OnDisable hides the fire
 * effect that shooting turns on.
 */
using UnityEngine;
using KV;

/// <summary>
/// 兔子shoot类型物体的通用攻击逻辑
/// </summary>
public class RabbitNormalAttack : MonoBehaviour
{
    public RabbitBase curRabbit;                        //自己的兔子类
    public bool isMoreBulletCreat;                      //是否是多子弹射出
    public BulletType[] Bullets;                        //子弹列
    public Transform FirePoint;                         //不是多子弹射出时使用
    public Transform FireEffect;                        //自身贴图开火点上的特殊效果
    public float bulletCreatRadius;                     //子弹范围
    public float bulletCreatTitleHeigh;                 //子弹范围上限，其余自动由子弹偏转决定
    public float CurFireCD = 0.05f;                     //当前开火间隔时间
    public float maxAngleX = 45.0f;                     //最大发射角度（向上为负）
    public float delayTm = 0f;                          //第一发子弹发射延迟

    public bool IsSecondShootType;                      //是否是连体开火
    [VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;                          //连体开火数目
    [VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;                 //连体开火时当前一轮后间隔时间
    /// <summary>
    /// Stays 0 unless IsSecondShootType is set, so without bursts only tempFireCd gates firing.
    /// </summary>
    float CurSecondIntervalTm;                          //连体开火时当前多火后的间隔时间
    int CurSecondShootNum;                              //连体开火时当前开火数目

    float tempFireCd;                                   //开火间隔
    public AudioClip AttackAudioClip;                   //兔子的攻击音效

    /// <summary>
    /// 子弹结构
    /// </summary>
    [System.Serializable]
    public class BulletType
    {
        public GameObject BulletObj;                    //子弹物体
        public Transform Point;                         //是多子弹射出时，对应的发射点
        [Range(0.0f, 1f)]
        public float creatMutiple;                      //子弹射出概率
        public bool isCanTitle = false;                 //子弹是否要倾斜
        public float titleAngle;                        //子弹倾斜角度
        public TiltType titleType = TiltType.Normal;    //子弹倾斜方向类型
    }

    //边缘倾斜方向
    public enum TiltType
    {
        Normal,                                         //正常
        Special,                                        //特殊
    }

    public bool beChangeRotate;                         //是否摆动

    [VisibilityWithBool("beChangeRotate", true)]
    public float minChangeAngle = 0;                    //最小摆动角度
    [VisibilityWithBool("beChangeRotate", true)]
    public float maxChangeAngle;                        //最大摆动角度
    [VisibilityWithBool("beChangeRotate", true)]
    public float changeAngleSpeed;                      //摆动速度

    private float curChangeAngle;                       //当前摆动角度
    /// <summary>
    /// false lowers curChangeAngle toward minChangeAngle, and true raises it toward maxChangeAngle.
    /// </summary>
    private bool beAngleAdd; 

    // Use this for initialization
    void OnEnable()
    {
        tempFireCd = delayTm;
        CurSecondIntervalTm = 0.0f;
        CurSecondShootNum = 0;

        curChangeAngle = 0;
        beAngleAdd = false;
    }

    //控制开火及间隔时间
    void Update()
    {
        if(Bullets.Length <= 0)
        {
            return;
        }
        if(IsSecondShootType)
        {
            // A finished burst starts the pause and resets the count. For example, SecondShootNum
            // 3 and SecondShootIntervalTm 0.5 give three shots CurFireCD apart, a 0.5 gap, then
            // three more.
            if(CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if(CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }
        // The cooldown keeps falling during the pause, so the first shot after the pause fires at
        // once.
        tempFireCd -= Tool.deltaTime;

        UpdateChangelAngle();

        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            if (AttackAudioClip && curRabbit != null && curRabbit.rateData.attackRate == 1)     //音效只在兔子攻击频率不改变的情况下进行播放
            {
                SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
            }
            tempFireCd = CurFireCD;

            // Multi-bullet mode fires every entry from its own Point and ignores creatMutiple. The
            // whole volley still counts as one shot toward SecondShootNum.
            if (isMoreBulletCreat)
            {
                for (int i = 0; i < Bullets.Length; i++)
                {
                    creatBullet(i, Bullets[i].Point);
                }
            }
            else
            {
                creatBullet(getBulletType(), FirePoint);
            }
            CurSecondShootNum++;
        }
    }

    //创建子弹
    void creatBullet(int num, Transform oriPos)
    {
        Vector3 ShootPathV3;                                //发射路径值
        float tempRadius;                                   //发射范围限制/偏移后子弹边缘位置差（限制范围决定了组合的发射范围）
        Vector3 titleV3 = Vector3.zero;                     //子弹偏移角度
        Vector3 myAngleV3;                                  //发射子弹的兔子角度

        //根据限制范围选择偏移发射位置
        if (!Bullets[num].isCanTitle)                       //子弹不允许偏移
        {
            // Non-tilting bullets stay in the inner square: radius 1 and bulletCreatTitleHeigh 0.2
            // give offsets within ±0.8 on x and y.
            tempRadius = bulletCreatRadius - bulletCreatTitleHeigh; //更新限制范围
            Vector3 tempShootPos = oriPos.position;
            ShootPathV3 = new Vector3(Random.Range(tempShootPos.x- tempRadius, oriPos.position.x + tempRadius),  //随机影响x
                                      Random.Range(oriPos.position.y - tempRadius, oriPos.position.y + tempRadius),//随机影响y
                                      oriPos.position.z);                                                   //z不会影响偏移
        }
        else                                                //子弹允许偏移
        {
            Vector3 tempShootPos = oriPos.position;
            ShootPathV3 = new Vector3(Random.Range(tempShootPos.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius), //随机影响x
                                      Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius),   //随机影响y
                                      oriPos.position.z);

            // Tilting bullets use the full radius and tilt only in the outer band. With radius 1
            // and band 0.2, a y offset of 0.9 adds titleAngle, -0.9 subtracts it, and 0.5 adds
            // nothing.
            if (Mathf.Abs(ShootPathV3.y - oriPos.position.y) >= (bulletCreatRadius - bulletCreatTitleHeigh))
            {
                if (ShootPathV3.y > oriPos.position.y)
                {
                    titleV3 = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    titleV3 = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                titleV3 = Vector3.zero;
            }
        }
        // eulerAngles lie in 0–360, so an upward pitch reads above 180 and is not clamped. A
        // downward pitch between maxAngleX and 180 is cut, for example 60 becomes 45 with the
        // default.
        myAngleV3 = oriPos.eulerAngles + titleV3 + new Vector3(curChangeAngle, 0, 0);
        if (myAngleV3.x > maxAngleX && myAngleV3.x < 180)
            myAngleV3.x = maxAngleX;


        //创建实体子弹
        var obj = Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, ShootPathV3, Quaternion.Euler(myAngleV3));
        // The prefab must carry a RabbitBullet, whose SetDir receives the spawn point and the
        // owning rabbit.
        obj.GetComponent<RabbitBullet>().SetDir(ShootPathV3, curRabbit);

        if (FireEffect != null && !FireEffect.gameObject.activeSelf)        // 没开
        {
            FireEffect.gameObject.SetActive(true);                          //让开火类特效都开起来
        }
    }

    //获取子弹概率设计物体
    int getBulletType()
    {
        // Picks by weight, subtracting each weight from one draw. With weights 0.3 and 0.7 and a
        // draw of 0.5, index 0 fails, 0.2 is left, and index 1 is returned. If the weights sum
        // below the draw, 0 is returned.
        float randomHeigh = Random.Range(0.0f, 1.0f);        //概率
        for (var i = 0; i < Bullets.Length; i++)
        {
            if (Bullets[i].creatMutiple >= randomHeigh)
            {
                return i;
            }
            randomHeigh -= Bullets[i].creatMutiple;
        }

        return 0;
    }

    /// <summary>
    /// Ping-pongs curChangeAngle between minChangeAngle and maxChangeAngle at changeAngleSpeed,
    /// heading down first. With min -10, max 10 and speed 20 it reaches -10 after 0.5 and 10 after
    /// a further 1.
    /// </summary>
    private void UpdateChangelAngle()
    {
        if (!beChangeRotate)
            return;

        if (!beAngleAdd)
        {
            curChangeAngle -= changeAngleSpeed * Tool.deltaTime;
            if (curChangeAngle < minChangeAngle)
            {
                curChangeAngle = minChangeAngle;
                beAngleAdd = true;
            }
        }
        else
        {
            curChangeAngle += changeAngleSpeed * Tool.deltaTime;
            if (curChangeAngle > maxChangeAngle)
            {
                curChangeAngle = maxChangeAngle;
                beAngleAdd = false;
            }
        }

    }

    #region 开火特效相关
    /// <summary>
    /// The next shot after re-enabling turns the fire effect back on.
    /// </summary>
    public void OnDisable()
    {
        if (FireEffect != null && FireEffect.gameObject.activeSelf)
        {
            FireEffect.gameObject.SetActive(false);
        }
    }
    #endregion
}
