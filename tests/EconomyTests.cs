using Xunit;

public class EconomyTests
{
    // The garage's sheep screen of a new game, past the menu's pop-ups; coins given as a saved game would hold them.
    static void Garage(int coins)
    {
        Game.Start();
        LItemManager.Instance.AddItem((int)ItemEnum.Coin, coins);
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1");
    }

    // On through the car's Start and the chapter map to chapter 1's goal screen, past the level tutorials and dialogs.
    static void Goal(int coins)
    {
        Garage(coins);
        LPlayerUtils.Save("StroyDialog_0Path_0_beShow", 1);
        LPlayerUtils.Save("StroyDialog_0Path_1_beShow", 1);
        foreach (TeachEnum step in new[] { TeachEnum.Teach_Move, TeachEnum.Teach_Attack, TeachEnum.Teach_Skill, TeachEnum.第一关目标牌前, TeachEnum.Teach_Dead_UP }) TeachMgr.self.setTeachTimes(step, -2);
        Game.Do("click btnStart", "wait 3", "click btnStart", "wait 3", "click btnStart", "wait 3");
    }

    // What a hit that leaves no HP calls on the player.
    static string Die()
    {
        Data.self.CurPlayer.curHp = 0;
        Data.self.CurPlayer.SetDead();
        return Game.Do("wait 1");
    }

    [Fact]
    public void AWonLevelAddsItsRewardsProgressAndStarsAndOneVideoDoublesThem()
    {
        Goal(0);
        Game.Do("click btnStart", "wait 0.1");
        GMGSDK.GMGSDK.TestWatched = true;
        Data.self.passGameUseTime = 150;
        Data.self.GameWin();
        Assert.Contains("panel PanelSuccess(Clone) opened", Game.Do("wait 8"));
        int coins = Game.Count(ItemEnum.Coin), fragments = Game.Count(ItemEnum.Debris_Sheep_A102);
        Assert.InRange(coins, 120, 149);
        Assert.InRange(fragments, 1, 3);
        Assert.Equal(0, GameDataSave.GetPassChapterI());
        Assert.Equal(2, LPlayerUtils.GetInt("chapter0Stars"));
        Game.Do("click btnVideo");
        Assert.Equal((2 * coins, 2 * fragments), (Game.Count(ItemEnum.Coin), Game.Count(ItemEnum.Debris_Sheep_A102)));
        Assert.False(ADManager.instance.CheckGameSuccessDouble(0));
        Assert.Equal("no active object named btnVideo\n", Game.Do("click btnVideo"));
        Assert.Contains("panel PanelSelectRole(Clone) opened", Game.Do("click btnNext", "wait 2"));
    }

    // Coins: the chapter's roll plus 5% for VIP1, 10% for VIP2 and 50% for the card, added up; stars: one for the win and
    // one for each time limit met; only the next chapter advances progress.
    [Fact]
    public void SettlementRules()
    {
        Goal(0);
        Game.Do("click btnStart", "wait 0.1");
        Data.self.passGameUseTime = 181;
        Data.self.GameWin();
        Game.Do("wait 8");
        Assert.Equal(1, LPlayerUtils.GetInt("chapter0Stars"));
        ChapterMgr.self.maxRewardCoinsRange = 0;
        SettleReward reward = PanelGameSuccess.self.settleReward;
        foreach ((bool vip1, bool vip2, bool card, int expected) in new[] { (false, false, false, 120), (true, false, false, 126), (false, true, false, 132), (false, false, true, 180), (true, true, true, 198) })
        {
            (PanelVip.beBuyVip1, PanelVip.beBuyVip2, Data.self.beUsePropCoinAdd) = (vip1, vip2, card);
            int before = Game.Count(ItemEnum.Coin);
            reward.GetRewardData();
            Assert.Equal(expected, Game.Count(ItemEnum.Coin) - before);
        }
        foreach ((float time, int stars) in new[] { (100f, 3), (120f, 3), (121f, 2), (180f, 2), (181f, 1) })
        {
            Data.self.passGameUseTime = time;
            Assert.Equal(stars, PanelGameSuccess.self.settleTarget.getSettleTarget(true));
        }
        Assert.Equal(0, PanelGameSuccess.self.settleTarget.getSettleTarget(false));
        // The time card widens both time goals by 30 s.
        Data.self.beUsePropTimeAdd = true;
        Data.self.passGameUseTime = 150;
        Assert.Equal(3, PanelGameSuccess.self.settleTarget.getSettleTarget(true));
        Data.self.beUsePropTimeAdd = false;
        Data.self.passGameUseTime = 100;
        PanelGameSuccess.self.openPanel();
        Assert.Equal((0, 3), (GameDataSave.GetPassChapterI(), LPlayerUtils.GetInt("chapter0Stars")));
    }

    // The sheep dies in its car: relive spends the cost, or short of coins a coin pack is offered; unpaid, back on the fail screen leads to the garage.
    [Theory]
    [InlineData(1000)]
    [InlineData(999)]
    public void Relive(int coins)
    {
        Goal(coins);
        Game.Do("click btnStart", "wait 0.1");
        Assert.Contains("panel PanelGameRelive(Clone) opened", Die());
        string printed = Game.Do("click btnRepairAll");
        Assert.Equal((coins % 1000, coins < 1000), (Game.Count(ItemEnum.Coin), Data.self.CurPlayer.isDead));
        if (coins >= 1000) return;
        Assert.Contains("panel PanelRMBTips(Clone) opened", printed);
        Assert.Contains("60000金币", PanelRMBTips.self.promptText.text);
        Game.Do("click btnBuy");
        Assert.Equal(coins, Game.Count(ItemEnum.Coin));
        Assert.Contains("panel PanelFail(Clone) opened", Game.Do("click btnBack", "click btnBack"));
        Assert.Contains("panel PanelSelectRole(Clone) opened", Game.Do("click btnNext", "wait 2"));
    }

    [Fact]
    public void AWatchedVideoRelivesFreeAndIsCountedForTheLevel()
    {
        Goal(0);
        Game.Do("click btnStart");
        GMGSDK.GMGSDK.TestWatched = true;
        Die();
        Game.Do("click btnVideo");
        Assert.Equal((false, 1, 0), (Data.self.CurPlayer.isDead, ADManager.instance.gameReliveTimeInLevel, Game.Count(ItemEnum.Coin)));
    }

    // A broken car is repaired on the goal screen before the level, or a coin pack is offered when coins are short.
    [Theory]
    [InlineData(1000, "scene Level1")]
    [InlineData(999, "60000金币")]
    public void RepairOnTheGoalScreen(int coins, string next)
    {
        Goal(coins);
        Data.self._saveCar[0].Hp = 0;
        Assert.Contains("panel PanelGameRepair(Clone) opened", Game.Do("click btnStart"));
        string printed = Game.Do("click btnRepair", "wait 1");
        Assert.Contains(next, coins >= 1000 ? printed : PanelRMBTips.self.promptText.text);
        Assert.Equal(coins >= 1000 ? (0, 110) : (coins, 0), (Game.Count(ItemEnum.Coin), (int)Data.self._saveCar[0].Hp));
        Assert.Equal(coins >= 1000 ? 110 : 0, LPlayerUtils.GetInt("Car0Hp"));
    }

    // In the garage a damaged car is repaired with repair cards when there are enough (one per 200 HP missing), else with coins.
    [Theory]
    [InlineData(1000, 0)]
    [InlineData(0, 1)]
    public void RepairInTheGarage(int coins, int cards)
    {
        Garage(coins);
        LItemManager.Instance.AddItem((int)ItemEnum.RepairCard, cards);
        Data.self._saveCar[0].Hp = 50;
        Game.Do("click btnStart", "wait 3", "click btnRepair", "click btnRepair");
        Assert.Equal((0, 0, 110), (Game.Count(ItemEnum.Coin), Game.Count(ItemEnum.RepairCard), LPlayerUtils.GetInt("Car0Hp")));
    }

    // The garage's upgrade screen, and the upgrade panel the goal screen's pushed car opens.
    [Theory]
    [InlineData(RoleType.T_Sheep, "Player0MaxHp", "click btnUpgrade")]
    [InlineData(RoleType.T_Car, "Car0MaxHp", "click btnStart", "wait 3", "click btnStart", "wait 3", "click btnStart", "wait 3", "click btnUpLv")]
    public void UpgradeSpendsItsCostAndRaisesLevelAndHp(RoleType type, string saved, params string[] clicks)
    {
        Garage(1000);
        Game.Do(clicks);
        Game.Do("click btnUpLv");
        Assert.Equal((0, 2, 120), (Game.Count(ItemEnum.Coin), GameDataSave.GetLevel(type, 0), LPlayerUtils.GetInt(saved)));
    }

    // From level 10 a sheep's upgrade costs the sheep's own price, not the level's.
    [Fact]
    public void ASheepsUpgradeFromLevelTenCostsItsOwnPrice()
    {
        Garage(20000);
        LItemManager.Instance.UpgradeItemTo(10, 10);
        Game.Do("click btnUpgrade", "click btnUpLv");
        Assert.Equal((10000, 11), (Game.Count(ItemEnum.Coin), GameDataSave.GetLevel(RoleType.T_Sheep, 0)));
    }

    // The second sheep with coins on the garage's unlock button; the third with fragments on the purchase prompt Start leads to.
    [Fact]
    public void ARoleBoughtWithCoinsOrFragmentsIsOwned()
    {
        Garage(10000);
        Game.Do("click btnRight", "click btnUnLock");
        Assert.Equal((0, 1, 1), (Game.Count(ItemEnum.Coin), Game.Count((ItemEnum)11), Game.Count((ItemEnum)31)));
        LItemManager.Instance.AddItem((int)ItemEnum.Debris_Sheep_YYS, 30);
        AldeniaManager.GetInstance.bePopRole = true;
        try { Game.Do("click btnRight", "click btnStart", "click btnBuyTF"); }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
        Assert.Equal((0, 1), (Game.Count(ItemEnum.Debris_Sheep_YYS), Game.Count((ItemEnum)12)));
    }

    // Short of coins the top-up prompt charges a coin pack; a real-money sheep and the max level are charged at once.
    // Billing answers unpaid and nothing changes; only a paid answer finishes the job.
    [Theory]
    [InlineData(false, 0, 1, 1, "click btnUpgrade", "click btnUpLv", "click btnBuy")]
    [InlineData(true, 59000, 2, 1, "click btnUpgrade", "click btnUpLv", "click btnBuy")]
    [InlineData(false, 0, 1, 0, "click btnRight", "click btnUnLock", "click btnBuy")]
    [InlineData(true, 50000, 1, 1, "click btnRight", "click btnUnLock", "click btnBuy")]
    [InlineData(false, 0, 1, 0, "click btnLeft", "click btnUnLock")]
    [InlineData(true, 0, 1, 1, "click btnLeft", "click btnUnLock")]
    [InlineData(false, 0, 1, 1, "click btnMaxLevel")]
    [InlineData(true, 0, 20, 1, "click btnMaxLevel")]
    public void ChargesFinishTheJobOnlyWhenPaid(bool paid, int coins, int level, int owned, params string[] clicks)
    {
        Garage(0);
        LPayment.TestPaid = paid;
        Game.Do(clicks);
        Assert.Equal((coins, level, owned), (Game.Count(ItemEnum.Coin), GameDataSave.GetLevel(RoleType.T_Sheep, 0), Game.Count((ItemEnum)(10 + Data.self.curPlayerI))));
    }
}
