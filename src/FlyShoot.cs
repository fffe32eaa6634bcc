/*
 * Fires pooled bullets from every fire point on a fixed cooldown. The bullet prefab is picked by
 * weighted random choice, and firing optionally runs in bursts separated by a pause. Each volley
 * plays the attack sound once and spawns one bullet per fire point at a random offset. Bullets
 * that can tilt are pitched up or down when they land near the vertical edge of the spawn area.
 */
using UnityEngine;

public class FlyShoot : MonoBehaviour {
    [System.Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        [Range(0f,1f)]
        public float creatMutiple;
        public bool isCanTitle;
        public float titleAngle;
        public TiltType titleType;
    }
    public BulletType[] Bullets;
    public Transform[] FirePoint;

    public float CurFireCD = 0.05f;

    public float bulletCreatRadius;
    public float bulletCreatTitleHeigh;

    [System.NonSerialized]
    public int CurBulletNumber;

    public float delayTm;

    public bool IsSecondShootType;
    //二段发射数量
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;
    //二段发射间隔
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    //当前二段时间差
    private float CurSecondIntervalTm;
    //二段发射计数
    private int CurSecondShootNum;

    private float tempFireCd;

    public enum TiltType
    {
        Normal,
        Special
    }

    public AudioClip AttackAudioClip;

    private void OnEnable()
    {
        // The first volley waits delayTm after enabling, and burst counting restarts.
        tempFireCd = delayTm;

        CurSecondIntervalTm = 0;
        CurSecondShootNum = 0;
    }

    void Update () {
        if (IsSecondShootType)
        {
            // Burst mode: after SecondShootNum volleys, firing pauses for SecondShootIntervalTm.
            // For example, 3 and 1 give three volleys CurFireCD apart, then a one-second gap. The
            // count is checked at the start of the frame after the last volley.
            if (CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }

        tempFireCd -= Tool.deltaTime;
        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
            tempFireCd = CurFireCD;
            for (int i = 0; i < FirePoint.Length; i++)
            {
                creatBullet(getBulletType(), FirePoint[i]);
            }
            CurSecondShootNum++;
        }
    }
    private void creatBullet(int num,Transform oriPos)
    {
        Vector3 endPos;
        Vector3 angleDir=Vector3.zero;
        // Non-tilting bullets spawn in a square of half-size bulletCreatRadius -
        // bulletCreatTitleHeigh around the fire point, at the same z, with no rotation.
        if (!Bullets[num].isCanTitle)
        {
            float tempF = bulletCreatRadius - bulletCreatTitleHeigh;
            endPos = new Vector3(Random.Range(oriPos.position.x-tempF, oriPos.position.x+tempF), Random.Range(oriPos.position.y - tempF, oriPos.position.y + tempF), oriPos.position.z);
        }
        else
        {
            endPos = new Vector3(Random.Range(oriPos.position.x-bulletCreatRadius, oriPos.position.x + bulletCreatRadius), Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
            // Tilting bullets use the full radius and are pitched by titleAngle in the outer
            // vertical band: up above the fire point, down below it. For example, radius 2 and
            // tilt height 0.5 give a band where |dy| ≥ 1.5.
            if (Mathf.Abs(endPos.y - oriPos.position.y) >= (bulletCreatRadius - bulletCreatTitleHeigh))
            {
                if (endPos.y > oriPos.position.y)
                {
                    angleDir = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    angleDir = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                angleDir = Vector3.zero;
            }
        }
       
        Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, endPos, Quaternion.Euler(angleDir));
    }
    private int getBulletType()
    {
        // Roulette pick: a draw in [0, 1] is reduced by each weight until a weight covers the
        // remainder. For example, weights 0.3 and 0.7 with a draw of 0.5 give 0.2 after the first,
        // so index 1 is chosen. If the weights sum below the draw, index 0 is used, which requires
        // Bullets to be non-empty.
        float temp = Random.Range(0f, 1f);
        for (int i = 0; i < Bullets.Length; i++)
        {
            if (Bullets[i].creatMutiple >= temp)
            {
                return i;
            }
            else
            {
                temp -= Bullets[i].creatMutiple;
            }
        }
        return 0;
    }
    private void OnDisable()
    {
        
    }
}
