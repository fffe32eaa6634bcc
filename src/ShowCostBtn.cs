/*
 * Drives the labels and icons of a cost button. SetShowCost and SetShowCostBtnTX call Hide first,
 * so each shows only its own part. SetShowCostForItem and SetShowCostDetials add their text on top
 * of whatever is already shown. SetShowCost picks the first CostShowUI row matching the item id,
 * then writes the count, optional text, a debris sprite, or a currency suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCostBtn : MonoBehaviour
{
    [System.Serializable]
    public class CostShowUI
    {
        /// <summary>
        /// Key that SetShowCost matches against. The Dadge1_Sheep_XYY row also accepts the debris
        /// ids listed in CheckCostDegrisOrDadge.
        /// </summary>
        public ItemEnum costItem;
        public GameObject costShow;
        public Text costNumTX;
        public Text costText;
        public Image costImg;
    }



    public CostShowUI[] costShowUIList;
    public Text costBtnTX;
    public Text costDetialsTX;
    public Text costForItemTX;

    private void Hide()
    {
        for (int i = 0; i < costShowUIList.Length; i++)
        {
            if (costShowUIList[i].costShow)
            {
                costShowUIList[i].costShow.SetActive(false);
            }
        }

        if (costBtnTX)
        {
            costBtnTX.gameObject.SetActive(false);
        }
        if (costDetialsTX)
        {
            costDetialsTX.gameObject.SetActive(false);
        }
        if (costForItemTX)
        {
            costForItemTX.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Disabling hides every part and then the object. Enabling only reactivates the object and
    /// shows no part until a display call runs.
    /// </summary>
    public void SetDisable(bool disable)
    {
        if (disable)
        {
            Hide();
            this.gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }


    public void SetShowCostForItem(string _text)
    {
        if (costForItemTX)
        {
            costForItemTX.gameObject.SetActive(true);
            costForItemTX.text = _text;
        }
    }

    public void SetShowCostDetials(string detialsTX)
    {
        if (costDetialsTX)
        {
            costDetialsTX.gameObject.SetActive(true);
            costDetialsTX.text = detialsTX;
        }
    }

    public void SetShowCostBtnTX(string _text)
    {
        Hide();
        if (costBtnTX)
        {
            costBtnTX.gameObject.SetActive(true);
            costBtnTX.text = _text;
        }
    }

    /// <summary>
    /// Enum overload that forwards the id as an int.
    /// </summary>
    public void SetShowCost(ItemEnum itemId, int costnum, string costText = "")
    {
        SetShowCost((int)itemId, costnum, costText);
    }
    
    /// <summary>
    /// 设置显示，扣除资源。。或者是时间（耐久）
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="costnum"></param>
    public void SetShowCost(int itemId, int costnum, string costText = "")
    {
        Hide();
        for (int i = 0; i < costShowUIList.Length; i++)
        {
            // Rows are tried in array order and only the first match is used. A debris id with no
            // row of its own can therefore land on the Dadge1_Sheep_XYY row.
            if (itemId == (int)costShowUIList[i].costItem || (costShowUIList[i].costItem == ItemEnum.Dadge1_Sheep_XYY && CheckCostDegrisOrDadge(itemId)))
            {
                if (costShowUIList[i].costShow)
                {
                    costShowUIList[i].costShow.SetActive(true);
                }

                if (costShowUIList[i].costNumTX)
                {
                    costShowUIList[i].costNumTX.text = costnum.ToString();
                }
                // An empty costText leaves the row's existing text in place.
                if (!costText.Equals(string.Empty) && costShowUIList[i].costText)
                {
                    costShowUIList[i].costText.text = costText;
                }
                switch (itemId)
                {
                    case (int)ItemEnum.Debris_Sheep_XYY:
                    case (int)ItemEnum.Debris_Sheep_A102:
                    case (int)ItemEnum.Debris_Sheep_YYS:
                    case (int)ItemEnum.Debris_Sheep_HMT:
                    case (int)ItemEnum.Debris_Sheep_JYL:
                    case (int)ItemEnum.Debris_Sheep_HJN:
                    case (int)ItemEnum.Debris_Car_ThirdQIUDONGYI:
                    case (int)ItemEnum.Debris_Car_SIguCiJiaoCheng:
                    case (int)ItemEnum.Debris_Car_Mofadui:
                    case (int)ItemEnum.Debris_Car_WuDuiHaZhiYu:
                    case (int)ItemEnum.Debris_Car_DoubleRocket:
                    case (int)ItemEnum.Debris_Car_Four25:
                        // Debris ids replace the row's image with that item's sprite from
                        // Constant.getItemImg, so one shared row can show different fragments.
                        if (costShowUIList[i].costImg != null)
                        {
                            costShowUIList[i].costImg.sprite = Constant.getItemImg(itemId);
                        }
                        break;
                    case (int)ItemEnum.GoldToken:
                        if (costShowUIList[i].costNumTX)
                        {
                            // The currency unit is appended after the number, for example 30
                            // becomes "30元".
                            costShowUIList[i].costNumTX.text += "元";
                        }
                        break;
                    default:
                        break;
                }
                break;
            }
        }

    }

    //判断是否是碎片或者是 二战炸弹碎片
    private bool CheckCostDegrisOrDadge(int itemID)
    {
        if (itemID == (int)ItemEnum.Debris_Sheep_XYY ||
         itemID == (int)ItemEnum.Debris_Sheep_A102 ||
         itemID == (int)ItemEnum.Debris_Sheep_YYS ||
         itemID == (int)ItemEnum.Debris_Sheep_HMT ||
         itemID == (int)ItemEnum.Debris_Sheep_JYL ||
         itemID == (int)ItemEnum.Debris_Sheep_HJN ||
         itemID == (int)ItemEnum.Debris_Car_SIguCiJiaoCheng ||
         itemID == (int)ItemEnum.Debris_Car_Mofadui ||
         itemID == (int)ItemEnum.Debris_Car_WuDuiHaZhiYu ||
         itemID == (int)ItemEnum.Debris_Car_DoubleRocket ||
         itemID == (int)ItemEnum.Debris_Car_Four25)
        {
            return true;
        }
        return false;
    }

}
