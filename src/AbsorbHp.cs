/*
 * Drains HP from one target per interval and adds it to parentBiont, which is capped at maxHp.
 * With bePlayer set it targets the enemy layer, otherwise the player layer. Trigger enter and stay
 * both pass through one gate flag, beAbsorb. LateUpdate closes the gate after each open frame and
 * reopens it absorbIntervalTime later.
 */
using UnityEngine;

public class AbsorbHp : MonoBehaviour
{
    public Biont parentBiont;
    public bool bePlayer;
    [CNName("吸血时间")]
    public float absorbTime;
    [CNName("吸血时间间隔")]
    public float absorbIntervalTime;
    [CNName("吸血量")]
    public int absorbHp;
    [CNName("吸血量增加值")]
    public int absorbHpWithLv;
    public HurtType absorbHpHurtType;

    int absorbHPData;
    bool beAbsorb;
    bool bePauseAbsorb;
    float curDelayTM;

    private void OnEnable()
    {
        // Drain grows with level: the player's level when bePlayer is set, otherwise the chapter
        // level. For example, 10 + 2 * 4 = 18.
        absorbHPData = absorbHp + (absorbHpWithLv * (bePlayer ? Data.self.CurPlayer.curLevel : Data.self.GetChapterLv()));
        beAbsorb = true;
        bePauseAbsorb = false;
        curDelayTM = 0f;
    }

    void LateUpdate()
    {
        // The gate stays open only for the physics callbacks before this LateUpdate. It closes
        // even if nothing was hit, so the interval restarts either way.
        if (beAbsorb)
        {
            beAbsorb = false;
            bePauseAbsorb = true;
        }
        if (bePauseAbsorb)
        {
            curDelayTM += Time.deltaTime;
            if (curDelayTM >= absorbIntervalTime)
            {
                bePauseAbsorb = false;
                curDelayTM = 0f;
                beAbsorb = true;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!beAbsorb)
            return;

        if (bePlayer)
        {
            if (other.gameObject.layer == Data.self.enemyLayer)
                SetAbsorb(other.gameObject);
        }
        else if (other.gameObject.layer == Data.self.playerLayer)
            SetAbsorb(other.gameObject);
    }

    /// <summary>
    /// Entry applies the same layer filter and interval gate as OnTriggerStay.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        OnTriggerStay(other);
    }

    void SetAbsorb(GameObject other)
    {
        // Closing the gate here makes any other collider in the same physics step skip, so at most
        // one target is drained per open window.
        beAbsorb = false;
        bePauseAbsorb = true;

        if (other.GetComponent<Biont>() != null)
        {
            other.GetComponent<Biont>().SetReceiveAttack(absorbHPData, Vector3.zero, false, absorbHpHurtType, 0f);
        }

        // The heal applies even when the target has no Biont. It is capped, so 95 + 18 with a max
        // of 100 gives 100.
        parentBiont.curHp += absorbHPData;
        if (parentBiont.curHp > parentBiont.maxHp)
        {
            parentBiont.curHp = parentBiont.maxHp;
        }
        UIDebuff.SetUIDebuff(parentBiont.transform, UIDebuff.DebuffType.吸血, absorbHPData, new Vector3(0, 10f, 0), 0f);
    }
}
