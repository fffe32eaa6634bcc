/*
 * Static helpers that keep player progress in LItemManager item records and LPlayerUtils key-value
 * saves, and copy it into Data.self. ReadGameData is the entry point: it may wipe everything
 * through SetClearAllData, forces the starting items and the chapter record, reads purchase flags
 * into panel statics, then loads role HP and chapter stars. Item id 4 holds chapter progress, and
 * ids 10, 20 and 30 get the starting counts; role items are found through ItemID. Role HP comes
 * from GetRoleMaxHp and is written back by SaveRoleProperty under the same keys ReadRoleProperty
 * reads.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 玩家数据读取方法
/// </summary>
public class GameDataSave
{
    /// <summary>
    /// 每次进入游戏时必须读取的数据
    /// </summary>
    public static void ReadGameData()
    {

        //清除所有数据
        SetClearAllData();

        //初始主角
        LItemManager.Instance.GetItem(10).Count = 1;

        //初始随从
        LItemManager.Instance.GetItem(20).Count = 1;

        //初始皮肤
        LItemManager.Instance.GetItem(30).Count = 1;
        //初始第一章
        if (LItemManager.Instance.GetItem(4).Count <= 0)
        {
            // Adds one minus the current count, so a count of 0 gets +1 and ends at 1 and a count
            // of -2 gets +3 and ends at 1; item 4 leaves this block at 1 or more.
            LItemManager.Instance.AddItem(4, -LItemManager.Instance.GetItem(4).Count + 1);
        }

		//是否买了VIP
		PanelVip.beBuyVip1 = LPlayerUtils.GetInt("beBuyVip1") == 1;
		// Like every purchase flag read here, it is stored as an int and counts as bought only
		// when it is exactly 1; any other stored value reads as false.
		PanelVip.beBuyVip2 = LPlayerUtils.GetInt("beBuyVip2") == 1;

        //是否买了超级给力礼包
        PanelGiftRoleAll.beBuyGiftCJ = LPlayerUtils.GetInt("beBuyGiftCJ") == 1;

        //是否已购买限时礼包1
        PanelBuyGift_01.beBuyGiftQGLW = LPlayerUtils.GetInt("beBuyGiftQGLW") == 1;
        PanelBuyGift_01.beBuyGift001 = LPlayerUtils.GetInt("beBuyGift001") == 1;

        //领航队长-七日登录
        PanelGiftLHQ.beBuyGiftLHQ = LPlayerUtils.GetInt("beBuyGiftLHQ") == 1;

        //豪华礼包
        PanelGiftCarAll.beBuyGiftCarAll = LPlayerUtils.GetInt("beBuyGiftCarAll") == 1;

        //如果设置了初始关卡，则设置关卡
        if (InitSet.self != null && InitSet.self.SetChapterI > 0)
        {
            // Sets item 4 to exactly SetChapterI by adding the difference, which may be negative:
            // a stored 3 with SetChapterI 7 adds 4, and a stored 9 adds -2.
            int yet = LItemManager.Instance.GetItem(4).Count;
            LItemManager.Instance.AddItem(4, InitSet.self.SetChapterI - yet);
        }

        // Runs after the wipe and the starting counts, so the ownership tests and GetLevel calls
        // inside ReadRoleProperty see those values.
        ReadRoleProperty();
        //初始化章节星星
        ReadChapterStars();
    }


    /// <summary>
    /// 设置清空所有数据，并初始化
    /// </summary>
    public static void SetClearAllData()
    {
        // Skips the wipe only when an InitSet exists and its beClearAllData is false; with no
        // InitSet at all, the wipe runs.
        if (InitSet.self != null && !InitSet.self.beClearAllData)
            return;

        // Walks item ids 0 to 99 and skips ids for which the manager returns null; every existing
        // item goes to count 0 and level 1 before the listed ids get their starting counts.
        for (int i = 0; i < 100; i++)
        {
            LItem item = LItemManager.Instance.GetItem(i);
            if (item != null)//如果不为空,防表错误
            {
                item.Count = 0;
                item.Level = 1;

                //体力兼容
                if (i == 3)
                    item.Count = EnargyMgr.self.MAX_NUM;
                //主角第一关
                else if (i == 4)
                    item.Count = 1;

                //基础主角
                else if (i == 10)
                    item.Count = 1;
                //基础随从
                else if (i == 20)
                    item.Count = 1;
                //基础主角皮肤
                else if (i == 30)
                    item.Count = 1;
            }
        }

        //重置登录送礼次数
        LPlayerUtils.Save("saveGetLoginRewardNum", 0);
        LPlayerUtils.Save("saveGetLoginRewardDay", 0);

        // Only these purchase keys are reset, and ReadGameData reads the flags after this call, so
        // they come back false; keys not listed here, such as beBuyGiftLHQ, beBuyGiftCarAll and
        // beBuyGift001, keep their stored values.
        LPlayerUtils.Save("beBuyVip1", 0);
        LPlayerUtils.Save("beBuyVip2", 0);
        LPlayerUtils.Save("beBuyGiftCJ", 0);
        LPlayerUtils.Save("beBuyGiftQGLW", 0);
        LPlayerUtils.Save("beBuyGiftWD", 0);
        ClearChapterStars();


        // Must follow the item loop, because ClearRoleProperty reads levels through GetLevel, and
        // those levels were just reset to 1 for existing items in ids 0 to 99.
        ClearRoleProperty();

        //Ads管理器重置数据
        ADManager.instance.RestartData();
    }



    //是否已拥有的商品物品
    public static bool BeHas(ItemEnum itemId)
    {
        return BeHas((int)itemId);
    }
    public static bool BeHas(int itemId)
    {
        // Owned means a count of at least 1; zero and negative counts both read as not owned.
        if (LItemManager.Instance.GetItem(itemId).Count <= 0)
            return false;
        else
            return true;
    }

    //购买或增加物品
    public static void BuyItem(int itemId)
    {
        LItemManager.Instance.AddItem(itemId, 1);
    }


    //角色是否已解锁
    public static bool BeHas(RoleType roleType, int roleI)
    {
        // Maps the role type and index to an item id through ItemID, then applies the same count >
        // 0 test as BeHas(int).
        int itemId = ItemID.GetRoleItemID(roleType, roleI);
        return LItemManager.Instance.GetItem(itemId).Count > 0;
    }

    //购买或解锁角色
    public static void BuyRole(ItemEnum itemEnum)
    {
        // Resolves the enum's role type and index through ItemID.GetRole, which is called once for
        // each field.
        BuyRole(ItemID.GetRole((int)itemEnum).roleType, ItemID.GetRole((int)itemEnum).roleI);
    }
    public static void BuyRole(RoleType roleType, int roleI)
    {
        int itemId = ItemID.GetRoleItemID(roleType, roleI);

        LItemManager.Instance.AddItem(itemId, 1);
        // Sheep purchases also grant the matching skin item at 30 + roleI (roleI 2 gives item 32)
        // and set that skin to level 1.
        if (roleType == RoleType.T_Sheep)
        {
            LItemManager.Instance.AddItem(30 + roleI, 1);//给皮肤库增加一件相应角色的装备
            LItemManager.Instance.GetItem(30 + roleI).Level = 1;
        }

        Data.self.UpdateLvRoleHp(roleType, roleI, false);

        //显示进度
        if (PanelLevelGoal.bePanelActive() || PanelGameSuccess.bePanelActive() || PanelGameFail.bePanelActive())
        {
            // While a goal, success or fail panel is open, the current sheep or car index moves up
            // to the new role only if the new index is higher, and it is never lowered; other role
            // types leave both indices unchanged.
            if (roleType == RoleType.T_Sheep && roleI > Data.self.curPlayerI)
                Data.self.curPlayerI = roleI;
            if (roleType == RoleType.T_Car && roleI > Data.self.curCarI)
                Data.self.curCarI = roleI;
        }
        Data.self.ShowUpdateUI();
    }
    //角色对应的等级
    public static int GetLevel(RoleType roleType, int roleI)
    {
        int itemId = ItemID.GetRoleItemID(roleType, roleI);
        // Logs the item id when the lookup returns null, before the Level read on the next line.
        if (LItemManager.Instance.GetItem(itemId) == null)
            Debug.Log(itemId);
        return LItemManager.Instance.GetItem(itemId).Level;
    }
    //角色对应的--提升至下一个等级
    /// <summary>
    /// 角色对应的--提升至下一个等级
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    /// <returns></returns>
    public static bool AddLevel(RoleType roleType, int roleI)
    {
        int itemId = ItemID.GetRoleItemID(roleType, roleI);

        LItemManager.Instance.UpgradeItem(itemId, 1);//提升至下一个等级

        // After the one-level upgrade, returns true once the level has reached or passed the
        // configured max for this role; for example, level 10 with a max of 10 gives true.
        if (LItemManager.Instance.GetItem(itemId).Level >= RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI))
            return true;
        else
            return false;
    }

    //角色对应的--提升至满级
    /// <summary>
    /// 角色对应的--提升至满级
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="roleI"></param>
    public static void AddMaxLevel(RoleType roleType, int roleI)
    {
        int itemId = ItemID.GetRoleItemID(roleType, roleI);

        LItemManager.Instance.UpgradeItemTo(itemId, RoleDataConfig.self.GetRoleMaxLevel(roleType, roleI));//提升至满级
    }



    /// <summary>
    /// 获得通过最高关卡数
    /// </summary>
    /// <returns></returns>
    public static int GetPassChapterI()
    {
        // A count of 0 or less is first raised to 1 through AddPassChapterI, so the record is set
        // before it is read.
        if (LItemManager.Instance.GetItem(4).Count <= 0)
        {
            AddPassChapterI(1, true);
        }

        // Returns the item-4 count minus 2: a count of 1 gives -1, and a count of 5 gives 3.
        return LItemManager.Instance.GetItem(4).Count - 2;
    }


    /// <summary>
    /// 增加通过的关卡数
    /// </summary>
    public static void AddPassChapterI(int num, bool addTo = true)
    {
        // With addTo false, num is ignored and the count goes up by one.
        if (addTo)
        {
            // In addTo mode, num is a target count capped at ChapterMaxNum, and the count only
            // rises to it: a count of 3 with num 5 adds 2, and a count of 6 with num 5 stays 6.
            if (num > Data.self.ChapterMaxNum)
                num = Data.self.ChapterMaxNum;

            int yet = LItemManager.Instance.GetItem(4).Count;
            if (yet < num)
            {
                LItemManager.Instance.AddItem(4, num - yet);
            }
        }
        else
            LItemManager.Instance.AddItem(4, 1);

        //防止错误,关卡大于最大关卡时,跳到的关卡
        if (LItemManager.Instance.GetItem(4).Count > Data.self.ChapterMaxNum)
        {
            // Whichever path raised it, a count above ChapterMaxNum is set to 0 and then given
            // exactly ChapterMaxNum, so it ends at the cap.
            LItemManager.Instance.GetItem(4).Count = 0;
            LItemManager.Instance.AddItem(4, Data.self.ChapterMaxNum);
        }
    }



    /// <summary>
    /// 读取所有关卡的星级
    /// </summary>
    public static void ReadChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            // Uses one key per index, "chapter" + i + "Stars", so the array length decides how
            // many keys are read; SaveChapterStars writes the same keys.
            Data.self.chapterStars[i] = LPlayerUtils.GetInt("chapter" + i + "Stars");
        }
    }
    /// <summary>
    /// 保存当前关卡的星级
    /// </summary>
    public static void SaveChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            LPlayerUtils.Save("chapter" + i + "Stars", Data.self.chapterStars[i]);
        }
    }
    //清空所有星级信息
    static void ClearChapterStars()
    {
        for (int i = 0; i < Data.self.chapterStars.Length; i++)
        {
            Data.self.chapterStars[i] = 0;
        }
        // Persists the zeros right away, so the stored stars match the cleared array.
        SaveChapterStars();
    }


    static void ReadRoleProperty()
    {

        //玩家
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // The second GetInt argument is the max HP at the role's current level for index 0 and
            // 0 for every other index; the MaxHp read that follows passes index 0 the Hp just
            // loaded.
            Data.self._savePlayers[i].Hp = LPlayerUtils.GetInt("Player" + i + "Hp", i == 0 ? GetRoleMaxHp(RoleType.T_Sheep, i, GetLevel(RoleType.T_Sheep, i)) : 0);
			Data.self._savePlayers[i].MaxHp = LPlayerUtils.GetInt("Player" + i + "MaxHp", i == 0 ? (int)Data.self._savePlayers[i].Hp : 0);
			Data.self._savePlayers[i].beTry = LPlayerUtils.GetInt("Player" + i + "beTry");
			// Roles whose item count is 0 get level-1 HP from InitRoleHp, which replaces whatever
			// was loaded.
			if (LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Sheep, i)).Count == 0)
                InitRoleHp(RoleType.T_Sheep, i);
        }


        // Cars and rabbits follow the same pattern, without a beTry value.
        for (int i = 0; i < Data.self._saveCar.Length; i++)
        {
            Data.self._saveCar[i].Hp = LPlayerUtils.GetInt("Car" + i + "Hp", i == 0 ? GetRoleMaxHp(RoleType.T_Car, i, GetLevel(RoleType.T_Car, i)) : 0);
			Data.self._saveCar[i].MaxHp = LPlayerUtils.GetInt("Car" + i + "MaxHp", i == 0 ? (int)Data.self._saveCar[i].Hp : 0);
			if (LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Car, i)).Count == 0)
                InitRoleHp(RoleType.T_Car, i);
        }


        for (int i = 0; i < Data.self._saveRabbit.Length; i++)
        {
            Data.self._saveRabbit[i].Hp = LPlayerUtils.GetInt("Rabbit" + i + "Hp", i == 0 ? GetRoleMaxHp(RoleType.T_Rabbit, i, GetLevel(RoleType.T_Rabbit, i)) : 0);
			Data.self._saveRabbit[i].MaxHp = LPlayerUtils.GetInt("Rabbit" + i + "MaxHp", i == 0 ? (int)Data.self._saveRabbit[i].Hp : 0);
			if (LItemManager.Instance.GetItem(ItemID.GetRoleItemID(RoleType.T_Rabbit, i)).Count == 0)
                InitRoleHp(RoleType.T_Rabbit, i);
        }
    }

    static void InitRoleHp(RoleType roleType, int roleI)
    {
        // Starts from the player arrays and then swaps in the car or rabbit entries, so roleI
        // first indexes PlayerPropertys and _savePlayers and must be in range there for every role
        // type.
        Data.PlayerProperty pp = Data.self.PlayerPropertys[roleI];
        Data.SavePlayer saveP = Data.self._savePlayers[roleI];
        if (roleType == RoleType.T_Car)
        {
            pp = Data.self.CarPropertys[roleI];
            saveP = Data.self._saveCar[roleI];
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            pp = Data.self.RabbitPropertys[roleI];
            saveP = Data.self._saveRabbit[roleI];
        }

        // Uses level 1 whatever the role's stored level is, and sets Hp equal to the new MaxHp.
        saveP.MaxHp = GetRoleMaxHp(roleType, roleI, 1);
        saveP.Hp = saveP.MaxHp;
    }

    public static int GetRoleMaxHp(RoleType roleType, int roleI, int lv)
    {
        int maxHp = 0;

        // Uses the same player-first lookup as InitRoleHp, so the same index range applies.
        Data.PlayerProperty pp = Data.self.PlayerPropertys[roleI];
        if (roleType == RoleType.T_Car)
        {
            pp = Data.self.CarPropertys[roleI];
        }
        else if (roleType == RoleType.T_Rabbit)
        {
            pp = Data.self.RabbitPropertys[roleI];
        }

        // HP grows by HpAddWithLevel per level up to level 10 and by HpAddWithLevel2 for each
        // level after that; with BaseHp 100, HpAddWithLevel 10 and HpAddWithLevel2 20, level 5
        // gives 150 and level 12 gives 100 + 100 + 40 = 240.
        if (lv <= 10)
            maxHp = pp.BaseHp + pp.HpAddWithLevel * lv;
        else
            maxHp = pp.BaseHp + pp.HpAddWithLevel * 10 + pp.HpAddWithLevel2 * (lv - 10);
        return maxHp;
    }

    public static void SaveRoleProperty()
    {
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            // Values are cast to int before saving, under the keys that ReadRoleProperty reads.
            LPlayerUtils.Save("Player" + i + "Hp", (int)Data.self._savePlayers[i].Hp);
			LPlayerUtils.Save("Player" + i + "MaxHp", (int)Data.self._savePlayers[i].MaxHp);
			LPlayerUtils.Save("Player" + i + "beTry", (int)Data.self._savePlayers[i].beTry);
		}

        for (int i = 0; i < Data.self._saveCar.Length; i++)
        {
            LPlayerUtils.Save("Car" + i + "Hp", (int)Data.self._saveCar[i].Hp);
			LPlayerUtils.Save("Car" + i + "MaxHp", (int)Data.self._saveCar[i].MaxHp);
		}

        for (int i = 0; i < Data.self._saveRabbit.Length; i++)
        {
            LPlayerUtils.Save("Rabbit" + i + "Hp", (int)Data.self._saveRabbit[i].Hp);
			LPlayerUtils.Save("Rabbit" + i + "MaxHp", (int)Data.self._saveRabbit[i].MaxHp);
		}
    }
    /// <summary>
    /// Sets each sheep and car slot to full HP at its current level; rabbit slots and the saved
    /// keys are left as they are.
    /// </summary>
    static void ClearRoleProperty()
    {
        for (int i = 0; i < Data.self._savePlayers.Length; i++)
        {
            Data.self._savePlayers[i].Hp = GetRoleMaxHp(RoleType.T_Sheep, i, GetLevel(RoleType.T_Sheep, i));
            Data.self._savePlayers[i].MaxHp = Data.self._savePlayers[i].Hp;
        }

        for (int i = 0; i < Data.self._saveCar.Length; i++)
        {
            Data.self._saveCar[i].Hp = GetRoleMaxHp(RoleType.T_Car, i, GetLevel(RoleType.T_Car, i));
            Data.self._saveCar[i].MaxHp = Data.self._saveCar[i].Hp;
        }
    }



    //---------------------兼容
    public static int GetRabbitLevel(int id)
    {
        // Works like GetLevel, but maps the id through ItemID.GetRabbitItemID.
        int roleId = ItemID.GetRabbitItemID(id);
        if (LItemManager.Instance.GetItem(roleId) == null)
            Debug.Log(roleId);
        return LItemManager.Instance.GetItem(roleId).Level;
    }

    public static bool AddLevel(int id)
    {
        int roleId = ItemID.GetRabbitItemID(id);

        LItemManager.Instance.UpgradeItem(roleId, 1);

        // Rabbit upgrades use a fixed cap of 20 instead of RoleDataConfig, so this returns true
        // once the level is 20 or more.
        if (LItemManager.Instance.GetItem(roleId).Level >= 20)
            return true;
        else
            return false;
    }
}
