using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests
{
    // Past the online reward and the licence notice: the seven-day log-in opens when a day is due.
    static readonly string[] ToSevenLogin = { "click BtnBack", "click BtnBack" };
    static readonly string[] ToRoleSelect = { "click BtnBack", "click BtnBack", "click btnBack", "click btnStart" };
    // The treasure hunt's tickets, priced 10 diamonds each in the SDK price table.
    const int NormalTicket = 42;
    static readonly int Yesterday = DateTime.Now.AddDays(-1).DayOfYear;

    static string Restart(params string[] commands)
    {
        return Game.Start(EngineHost.PlayerPrefsPath) + Game.Do(commands);
    }

    [Fact]
    public void OnlineRewardPays100CoinsOnce()
    {
        Game.Start();
        int coins = Game.Count(ItemEnum.Coin);
        Game.Do("click BtnReward");
        Assert.Equal(coins + 100, Game.Count(ItemEnum.Coin));
        Assert.Contains("panel PanelOnlineReward(Clone) opened", Restart("click BtnReward"));
        Assert.Equal(coins + 100, Game.Count(ItemEnum.Coin));
    }

    [Fact]
    public void SevenDayLogInPaysADayOnceAndTheNextDayFollows()
    {
        Game.Start();
        int coins = Game.Count(ItemEnum.Coin);
        Assert.Contains("panel PanelSevenLoginGet(Clone) opened", Game.Do(ToSevenLogin.Append("click btnGet").ToArray()));
        Assert.Equal(coins + 1000, Game.Count(ItemEnum.Coin));
        Assert.DoesNotContain("PanelSevenLogin(Clone)", Restart(ToSevenLogin));
        Assert.Contains("no active object named btnGet", Game.Do("click btnLogin", "click btnGet"));
        LPlayerUtils.Save("saveGetLoginRewardDay", Yesterday);
        Restart(ToSevenLogin.Append("click btnGet").ToArray());
        Assert.Equal(coins + 2000, Game.Count(ItemEnum.Coin));
        Assert.Equal(2, LPlayerUtils.GetInt("saveGetLoginRewardNum"));
    }

    // Day 7 of the first cycle gives the sheep, of a later one its reward; a finished cycle starts again.
    [Theory]
    [InlineData(6, "0", 0, true)]
    [InlineData(6, "1", 20000, false)]
    [InlineData(7, "0", 1000, false)]
    public void DaySevenAndANewCycle(int claimed, string firstCycleDone, int coinsPaid, bool sheep)
    {
        Game.Start();
        LPlayerUtils.Save("saveGetLoginRewardNum", claimed);
        LPlayerUtils.Save("saveGetLoginRewardDay", Yesterday);
        PlayerPrefs.SetString("beGetFirstSevenDay", firstCycleDone);
        Restart();
        int coins = Game.Count(ItemEnum.Coin);
        Game.Do(ToSevenLogin.Append("click btnGet").ToArray());
        Assert.Equal(coins + coinsPaid, Game.Count(ItemEnum.Coin));
        Assert.Equal(sheep, GameDataSave.BeHas(ItemEnum.Sheep5_LYY));
        Assert.Equal(claimed % 7 + 1, LPlayerUtils.GetInt("saveGetLoginRewardNum"));
    }

    [Fact]
    public void AVideoDoublesTheDayOnlyWhenTheAdSdkHasOne()
    {
        Game.Start();
        int coins = Game.Count(ItemEnum.Coin);
        Assert.Contains("no active object named btnVideo", Game.Do(ToSevenLogin.Append("click btnVideo").ToArray()));
        GMGSDK.GMGSDK.TestWatched = true;
        Game.Do("click btnBack", "click btnLogin", "click btnVideo");
        Assert.Equal(coins + 2000, Game.Count(ItemEnum.Coin));
    }

    // With the server's VIP switch on: a non-VIP is sent to the VIP shop, a VIP gets the day doubled.
    [Fact]
    public void VipDoublesTheDay()
    {
        AldeniaManager.GetInstance.ShowLoginVIP = true;
        try
        {
            Game.Start();
            int coins = Game.Count(ItemEnum.Coin);
            Assert.Contains("panel PanelVIP(Clone) opened", Game.Do(ToSevenLogin.Append("click btnVipGet").ToArray()));
            Assert.Equal(coins, Game.Count(ItemEnum.Coin));
            LPayment.TestPaid = true;
            Game.Do("click btnVip6", "click btnVipGet");
            Assert.Equal(coins + 2000, Game.Count(ItemEnum.Coin));
        }
        finally { AldeniaManager.GetInstance.ShowLoginVIP = false; }
    }

    // When the SDK has a reward video at start, closing the log-in offers the day's video panel; a watch pays its list.
    [Fact]
    public void TheDailyVideoPanelPaysItsList()
    {
        Game.Start();
        try
        {
            GMGSDK.GMGSDK.TestWatched = true;
            PanelShowVideo.CheckCanWatchVideo();
            int coins = Game.Count(ItemEnum.Coin), diamonds = Game.Count(ItemEnum.Diamond);
            Assert.Contains("panel PanelSevenLoginVideo(Clone) opened", Game.Do(ToSevenLogin.Append("click btnBack").ToArray()));
            Game.Do("click btnOK");
            Assert.Equal((coins + 1000, diamonds + 10), (Game.Count(ItemEnum.Coin), Game.Count(ItemEnum.Diamond)));
            Assert.Equal(DateTime.Now.DayOfYear, LPlayerUtils.GetInt(PanelShowVideo.panelName + "_saveShowVideoDay"));
            // Paid once a day: closing the log-in again offers no video.
            Assert.DoesNotContain("PanelSevenLoginVideo(Clone) opened", Game.Do("click btnBack", "click btnLogin", "click btnBack"));
        }
        // A static the next start does not clear.
        finally { PanelShowVideo.beCanShow = false; }
    }

    // The role select's video pays its config's 10 diamonds, 3 times a day.
    [Fact]
    public void WatchVideoPaysItsRewardUpToTheDailyCap()
    {
        Game.Start();
        int diamonds = Game.Count(ItemEnum.Diamond);
        Assert.Contains("no active object named btnVideo", Game.Do(ToRoleSelect.Append("click btnVideo").ToArray()));
        GMGSDK.GMGSDK.TestWatched = true;
        Game.Do(new[] { "click btnBack", "click btnStart" }.Concat(Enumerable.Repeat("click btnVideo", 4)).ToArray());
        Assert.Equal(diamonds + 30, Game.Count(ItemEnum.Diamond));
        LPlayerUtils.Save(ADManager.SaveNowDay, Yesterday);
        Game.Start(EngineHost.PlayerPrefsPath);
        GMGSDK.GMGSDK.TestWatched = true;
        Game.Do(ToRoleSelect.Append("click btnVideo").ToArray());
        Assert.Equal(diamonds + 40, Game.Count(ItemEnum.Diamond));
    }

    [Fact]
    public void ADrawSpendsATicketPaysARewardAndCounts()
    {
        Game.Start();
        LItemManager.Instance.AddItem(NormalTicket, 1);
        LItemManager.Instance.AddItem((int)ItemEnum.Diamond, 10);
        int coins = Game.Count(ItemEnum.Coin);
        Game.Do(ToRoleSelect.Concat(new[] { "click btnFindTreasure", "click btnFind", "wait 1" }).ToArray());
        // The first normal draw ever pays the first reward.
        Assert.Equal(coins + 1000, Game.Count(ItemEnum.Coin));
        Assert.Equal(0, Game.Count((ItemEnum)NormalTicket));
        // Out of tickets: one is bought with diamonds and the draw goes on; seed 1 draws the coins.
        Assert.Contains("panel PanelTicketTips(Clone) opened", Game.Do("click btnFindAgain"));
        UnityEngine.Random.seed = 1;
        Game.Do("click btnBuy");
        Assert.Equal((coins + 2000, 0), (Game.Count(ItemEnum.Coin), Game.Count(ItemEnum.Diamond)));
        Assert.Equal(2, PlayerPrefs.GetInt("curNomalLuckLimitNum"));
    }

    // Today's five draws used: refused, the ticket kept; yesterday's: the count starts again.
    [Theory]
    [InlineData(0, 1, 5)]
    [InlineData(-1, 0, 1)]
    public void TheTreasureHuntCapsDrawsADay(int day, int ticketsLeft, int drawsCounted)
    {
        Game.Start();
        PlayerPrefs.SetInt("curNomalLuckLimitNum", 5);
        PlayerPrefs.SetFloat("lastNomalLuckDayTm", DateTime.Now.AddDays(day).DayOfYear);
        LItemManager.Instance.AddItem(NormalTicket, 1);
        Game.Do(ToRoleSelect.Concat(new[] { "click btnFindTreasure", "click btnFind" }).ToArray());
        Assert.Equal(ticketsLeft, Game.Count((ItemEnum)NormalTicket));
        Assert.Equal(drawsCounted, PlayerPrefs.GetInt("curNomalLuckLimitNum"));
    }

    // The offer comes from level content (the boss's hurt, a trigger), so it is opened as that content does; the car is
    // the level's only: neither owned nor chosen, and hits leave it whole.
    [Fact]
    public void ATrialCarPlaysTheLevel()
    {
        Game.Start();
        Game.Do(ToRoleSelect);
        LPlayerUtils.Save("StroyDialog_0Path_0_beShow", 1);
        LPlayerUtils.Save("StroyDialog_0Path_1_beShow", 1);
        foreach (TeachEnum step in new[] { TeachEnum.Teach_Move, TeachEnum.Teach_Attack, TeachEnum.Teach_Skill, TeachEnum.第一关目标牌前 }) TeachMgr.self.setTeachTimes(step, -2);
        Game.Do("wait 1", "click btnStart", "wait 3", "click btnStart", "wait 3", "click btnStart", "wait 3", "click btnStart", "wait 3");
        PanelTryUseRole.OpenPanel(RoleType.T_Car, 5);
        Game.Do("click btnTry");
        Player car = Data.self.CurPlayer;
        Assert.Equal("car5(Clone)", car.transform.parent.name);
        car.SetReceiveAttack(100, Vector3.zero, false);
        Assert.Equal(car.maxHp, car.curHp);
        Assert.Equal(0, Data.self.curCarI);
        Assert.False(GameDataSave.BeHas(RoleType.T_Car, 5));
    }

    // LuckyData weighs coins 70 and diamonds 30.
    [Fact]
    public void DrawsFollowTheWeightsWithAFixedSeed()
    {
        Game.Start();
        LItemManager.Instance.AddItem(NormalTicket, 1);
        Game.Do(ToRoleSelect.Concat(new[] { "click btnFindTreasure", "click btnFind" }).ToArray());
        UnityEngine.Random.seed = 14;
        PanelLuckyGet draw = PanelLuckyGet.self;
        Assert.InRange(Enumerable.Range(0, 1000).Count(i => draw.getNomalReward() == 0), 650, 750);
        Assert.InRange(Enumerable.Range(0, 1000).Count(i => draw.getSpecialReward() == 0), 650, 750);
    }
}
