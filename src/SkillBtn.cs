/*
 * Drives one skill button's cooldown. SetSkillInit sets the icon and the cooldown length, and
 * SetUseSkill fills the overlay. Update drains it by Tool.deltaTime, and CanUseSkill reports
 * whether it has reached zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillBtn : MonoBehaviour
{
    public Button skillBtn;

    public RawImage skillImg;
    public Image skillImgFill;

    float skillCDTime;
    float curSkillCD;

    void Update()
    {
        if (curSkillCD > 0)
        {
            curSkillCD -= Tool.deltaTime;
        }
        else
        {
            curSkillCD = 0;
        }

        // A disabled button keeps a full overlay; otherwise the fill is the share left, so 1.5 of
        // 6 seconds gives 0.25.
        float tempfillAmount = !skillBtn.enabled ? 1 : curSkillCD / skillCDTime;
        if (skillImgFill.fillAmount != tempfillAmount)
        {
            skillImgFill.fillAmount = tempfillAmount;
        }

    }

    public void SetSkillInit(int roleId,float cdTime)
    {
        curSkillCD = 0;
        skillCDTime = cdTime;
        skillImg.texture = GamePanel.self.skillBtnImgSpr[roleId];
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 技能是否可以释放
    /// </summary>
    public bool CanUseSkill()
    {
        if (curSkillCD > 0)
        {
            return false;
        }
        return true;
    }

    public void SetUseSkill()
    {
        curSkillCD = skillCDTime;
        skillImgFill.fillAmount = 1;
    }

}
