/*
 * Keeps the player's head panel in step with the current player. Each frame it turns hit points
 * and anger into fill fractions for two images, and it writes to an image only when that fraction
 * has changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIma : MonoBehaviour
{
    public Image headIma;
    public Image curHpIma;
    public Image curAngleIma;

    public Sprite[] headSprite;

    float tempFillAmount;

    void OnEnable()
    {
        headIma.sprite = headSprite[Data.self.curPlayerI];
        headIma.sprite = headSprite[0];
        curHpIma.fillAmount = 1;
        curAngleIma.fillAmount = 0;
    }

    void Update()
    {
        //血条显示
        {
            // Casting both operands keeps the ratio fractional, so 30 of 120 hit points gives a
            // fill of 0.25.
            tempFillAmount = (float)Data.self.CurPlayer.curHp / (float)Data.self.CurPlayer.maxHp;
            if (tempFillAmount != curHpIma.fillAmount)
            {
                curHpIma.fillAmount = tempFillAmount;
            }
        }

        //愤怒值显示
        {
            tempFillAmount = (float)Data.self.CurPlayer.curAngry / (float)ReadXml.All_Player_Datas[Data.self.curPlayerI].MaxAngle;
            if (tempFillAmount != curAngleIma.fillAmount)
            {
                curAngleIma.fillAmount = tempFillAmount;
            }
        }

    }

}
