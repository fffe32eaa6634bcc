/*
 * Drives one partner summon button. SetInit reads from saved data whether the partner is unlocked
 * and resets the cooldown. Update drains the cooldown and draws it as a fill. CanUse gates a
 * press, and SetUse starts the cooldown only when the summon succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayMemberBtn : MonoBehaviour
{
    public Image useTimeFill;
    public GameObject unLock;

    int memberID;
    float useCDTM;
    float curUseCDTM;

    bool beUnLock;      //是否已解锁

    public void SetInit(int index, int cdTM)
    {
        memberID = index;

        // Partner i is unlocked by item enum value 30 + i, so button 2 checks value 32; the
        // partner that is the current sheep never shows the lock.
        beUnLock = GameDataSave.BeHas(ItemID.GetItemID((ItemEnum)(30 + index)));
        unLock.SetActive(!beUnLock);
        if(GetCurSheepI() == memberID)
        {
            unLock.SetActive(false);
        }

        useCDTM = cdTM;
        curUseCDTM = 0;
        useTimeFill.fillAmount = 0;
    }

    int GetCurSheepI()
    {
        if (Data.self.CurPlayer.curType == RoleType.T_Tank)
        {
            return Data.self.CurPlayer.id;
        }
        else
        {
            return Data.self.CurPlayer.sheep.GetComponent<Player>().id;
        }
    }

    void Update()
    {
        if (curUseCDTM > 0)
        {
            curUseCDTM -= Tool.deltaTime;
        }
        else
        {
            curUseCDTM = 0;
        }
        // The fill is the remaining share of the cooldown, so 4 of 10 seconds left gives 0.4; a
        // disabled fill image is held at 1.
        float tempfillAmount = !useTimeFill.enabled ? 1 : curUseCDTM / useCDTM;
        if (useTimeFill.fillAmount != tempfillAmount)
        {
            useTimeFill.fillAmount = tempfillAmount;
        }
    }

    /// <summary>
    /// 技能是否可以释放
    /// </summary>
    public bool CanUse()
    {
        if (!beUnLock && GetCurSheepI() != memberID)
        {

            // A locked press either opens the gift panel, with a callback that rebuilds all
            // buttons, or shows the no-use tip; in both cases it returns false.
            if (AldeniaManager.GetInstance.bePopRole)
            {
                PanelGiftRoleAll.OpenPanel(1, false, () =>
                {
                    GamePanel.self.memberUseControl.SetInit();
                });
            }
            else
            {
                GamePanel.self.memberUseControl.SetShowTip(false);
            }
            return false;
        }
        if (curUseCDTM > 0)
        {
            return false;
        }
        return true;
    }
    public void SetUse()
    {
        if (Data.self.CurPlayer.SummonRabbit(memberID))
        {
            useTimeFill.fillAmount = 1;
            curUseCDTM = useCDTM;
            PanelTeach.self.SetEndTeach(TeachEnum.召唤伙伴);
        }
    }

}
