/*
 * Holds designer-set lookup tables for item icons, pushed roles and boss display data. It exposes
 * them through a static self assigned in Start, so the static helpers need Start to have run
 * first. Start also stores the ratios between a 960x540 reference layout and the current screen
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

public class Constant : MonoBehaviour {

    [System.Serializable]
    public class ItemImg
    {
        public ItemEnum itemID;
        public Sprite itemImg;
    }

    [System.Serializable]
    public class PushRole
    {
        public int chapterI;
        public RoleType roleType;
        public int roleI;
    }

    [System.Serializable]
    public class BossProperty
    {
        public ChapterBossEnum bossType;
        public string bossName;
        public Sprite bossNameImg;
        public Sprite bossTargetImg;
    }

    public static Constant self;

    public List<ItemImg> itemImgList;
    public Sprite[] roleHeadImg;
    public Sprite[] carHeadImg;
    public Sprite[] panterHeadImg;
    public Sprite[] starLvImg;
    public PushRole[] pushRole;
    public PushRole[] pushLevelRabbit;

    public BossProperty[] bossProperty;

    [System.NonSerialized]
    public float uiScaleX;
    [System.NonSerialized]
    public float uiScaleY;

    void Start () {
        self = this;
        // For example, a 1920-pixel-wide screen gives uiScaleX 0.5 and a 1080-pixel-high one gives
        // uiScaleY 0.5.
        uiScaleX = 960f / Screen.width;
        uiScaleY = 540f / Screen.height;
    }

    /// <summary>
    /// Searches itemImgList linearly by item ID. An unlisted ID logs an error and falls back to the
    /// first entry's sprite, so an empty list would throw there.
    /// </summary>
    public static Sprite getItemImg(int itemID)
    {
        for (int i = 0; i < self.itemImgList.Count; ++i)
        {
            if (itemID == (int)self.itemImgList[i].itemID)
            {
                return self.itemImgList[i].itemImg;
            }
        }
        Debug.LogError("Constance_ItemImgList中没有"+LItemManager.Instance.GetItem(itemID).name);
        return self.itemImgList[0].itemImg;
    }

    //避免有新角色时新增角色没有推送小礼盒，
    //设置兔子推送这个函数的逻辑修改为，若到了小礼盒的据点，就推送这个兔子礼盒
    public int GetPushRole(RoleType roleType, int chapterI)
    {
        // With bePopRole off, no role is pushed, and the method returns -1 exactly as it does for
        // an unmatched chapter and role pair.
        if (AldeniaManager.GetInstance.bePopRole == false)
        {
            return -1;
        }

        for (int i = 0; i < pushRole.Length; ++i)
        {
            if (chapterI == pushRole[i].chapterI && roleType == pushRole[i].roleType)
            {
                return pushRole[i].roleI;
            }
        }
        return -1;
    }

    public BossProperty GetBoss(ChapterBossEnum bossEnum)
    {
        for (int i = 0; i < bossProperty.Length; ++i)
        {
            if (bossProperty[i].bossType == bossEnum)
            {
                return bossProperty[i];
            }
        }
        // An unknown boss type falls back to the first entry rather than returning null.
        return bossProperty[0];
    }
}
