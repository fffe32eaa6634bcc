/*
 * In endless mode, shows a countdown to the next reward role on even waves. The countdown depends
 * on EndLessModeMgr's current wave and on whether GameDataSave reports the roles as owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipRewardRole : MonoBehaviour {

    public Animator tipRewardRoleAni;

    public SpriteNumber waveNum;

    public Image roleIMG;

    public Sprite[] rewardRoleIMG;

    private RoleType roleType;

    private int roleI;

    private void Update()
    {
        if (tipRewardRoleAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            // Only the animator's object is turned off, and this component's own object stays
            // active for the next call.
            tipRewardRoleAni.gameObject.SetActive(false);
        }
    }

    public void SetShowTipRewardRole()
    {
        int waveNum = EndLessModeMgr.Instance.waveNum;
        if (!GameDataSave.BeHas(RoleType.T_Car,1))
        {
            // Shown only on waves 2, 4, 6 and 8 while the car check fails. The number is the count
            // of waves left until wave 10, so wave 4 shows 6.
            switch (waveNum)
            {
                case 2:
                case 4:
                case 6:
                case 8:
                    this.waveNum.setNumber(10-waveNum);
                    base.gameObject.SetActive(true);
                    tipRewardRoleAni.gameObject.SetActive(true);
                    roleIMG.sprite = rewardRoleIMG[0];
                    break;
            }
        }
        else if (!GameDataSave.BeHas(RoleType.T_Sheep, 3))
        {
            // The second tip covers waves 12 to 18 and counts toward wave 20, so wave 14 shows 6.
            switch (waveNum)
            {
                case 12:
                case 14:
                case 16:
                case 18:
                    this.waveNum.setNumber(20 - waveNum);
                    base.gameObject.SetActive(true);
                    tipRewardRoleAni.gameObject.SetActive(true);
                    roleIMG.sprite = rewardRoleIMG[1];
                    break;
            }
        }
    }
}
