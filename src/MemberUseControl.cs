/*
 * Sets up the row of partner summon buttons and the two tips. SetInit gives each button its index
 * and cooldown. SetSelectMember lets a button refuse before firing it. SetShowTip shows exactly
 * one of the two tips.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemberUseControl : MonoBehaviour
{
    public List<PlayMemberBtn> memberBtnList;

    public GameObject memberUseTip;
    public GameObject memberNoUseTip;

    public void SetInit()
    {
        for (int i = 0; i < memberBtnList.Count; i++)
        {
            memberBtnList[i].SetInit(i, (int)RabbitMgr.Instance.GetCd(i));
        }

        // Slots 0 and 5 share one place: slot 5 shows only when the current sheep id is 5, and
        // slot 0 shows otherwise. The list therefore needs at least six buttons.
        memberBtnList[5].gameObject.SetActive(GetCurSheepI()== 5);
        memberBtnList[0].gameObject.SetActive(GetCurSheepI() != 5);
        memberUseTip.SetActive(false);
        memberNoUseTip.SetActive(false);
    }

    int GetCurSheepI()
    {
        if(Data.self.CurPlayer.curType == RoleType.T_Tank)
        {
            return Data.self.CurPlayer.id;
        }
        else
        {
            return Data.self.CurPlayer.sheep.GetComponent<Player>().id;
        }
    }


    public bool SetSelectMember(int index)
    {
        if (!memberBtnList[index].CanUse())
        {
            return false;
        }
        memberBtnList[index].SetUse();
        return true;
    }

    public void SetShowTip(bool beMax)
    {
        memberNoUseTip.SetActive(!beMax);
        memberUseTip.SetActive(beMax);
    }

}
