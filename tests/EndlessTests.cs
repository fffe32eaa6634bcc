using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests
{
    // From a new game's chapter map, the endless goal screen's start: the endless level.
    static string StartEndless()
    {
        Game.Start();
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1");
        return Game.Do("click btnEndless", "wait 2", "click btnEndless", "wait 10");
    }

    // The player walks on, put there at once rather than walked by the move pad.
    static string Walk(float distance)
    {
        Data.self.CurPlayer.transform.position += Vector3.forward * distance;
        return Game.Do("wait 1");
    }

    // The wave's room ends the wave as it does once its enemies are beaten (its trigger and enemies are level content); the chest follows.
    static string WinWave()
    {
        EndLessModeMgr.Instance.SetMissionOver(EndLessModeMgr.Instance.transform.Find("Enemy1")?.gameObject);
        GamePanel.self.showGameWin();
        return Game.Do("wait 10");
    }

    [Fact]
    public void EndlessRunsItsRoadsAndWavesFromTheChapterMapAndItsSettlementShowsWhatItsChestsPaid()
    {
        Assert.Contains("scene EndLess", StartEndless());
        EndLessModeMgr endLess = EndLessModeMgr.Instance;
        Assert.True(Data.self.endlessMode);
        Assert.Equal(4, Game.Count(ItemEnum.Energy));
        Assert.Equal(2, endLess.loadedRoadList.Count(road => road.activeInHierarchy));
        Walk(10);
        Assert.Equal(0, endLess.waveNum);
        Game.Do("press moveControl right", "wait 5", "release");
        Assert.Equal(1, endLess.waveNum);
        Assert.True(endLess.transform.Find("Enemy1").gameObject.activeSelf);
        Assert.Contains("panel PanelEndLessGetTreasure(Clone) closed", WinWave());
        int coins = Data.self.endLessRewardItemData[0];
        Assert.True(coins > 0);
        Assert.Equal(coins, Game.Count(ItemEnum.Coin));
        Assert.False(Data.self.isGameWin);
        Walk(200);
        Walk(30);
        Assert.Equal(2, endLess.waveNum);
        Assert.Contains("panel PanelEndLessSettle(Clone) opened", Game.Do("click pauseBtn", "click quitBtn", "click btnOK"));
        Assert.Equal("x" + coins, PanelEndLessSettle.self.settleReward.rewardNums[0].text);
        Assert.Contains("endLessDistance \"" + (int)endLess.moveDistance + "\"", Game.Do("wait 5", "screen"));
        Assert.Equal(coins, Game.Count(ItemEnum.Coin));
        string back = Game.Do("wait 1", "click BtnNext", "wait 3");
        Assert.Contains("panel PanelEndLessGoal(Clone) opened", back);
        Assert.False(Data.self.endlessMode);
    }

    // Once the settlement has shown all, its button controller takes the strip's upgrade to the upgrade panel.
    [Fact]
    public void TheSettlementsUpgradeButtonOpensTheUpgradePanel()
    {
        StartEndless();
        Game.Do("click pauseBtn", "click quitBtn", "click btnOK", "wait 6");
        Assert.Contains("panel PanelUpdate(Clone) opened", Game.Do("click btnUpLv"));
    }

    // Diamonds come only after a boss wave: the first boss wave's for sure, and it is saved so the next game rolls for it.
    [Fact]
    public void ABossWavesChestPaysItsDiamonds()
    {
        StartEndless();
        WinWave();
        Assert.Equal(0, Game.Count(ItemEnum.Diamond));
        Data.self.beEndLessBoss = true;
        WinWave();
        Assert.Equal(10, Game.Count(ItemEnum.Diamond));
        Assert.True(PlayerPrefs.HasKey("EndLessRewardDiamond1"));
    }

    // Fragments every fourth wave from the first, one more each time up to five; wave 10's chest is car 1 instead.
    [Fact]
    public void AWavesChestPaysFragmentsByItsWaveAndWaveTensACar()
    {
        StartEndless();
        foreach ((int wave, int fragments) in new[] { (1, 1), (3, 0), (5, 2), (17, 5), (21, 5) })
        {
            EndLessModeMgr.Instance.waveNum = wave;
            int before = Game.Count(ItemEnum.Debris_Car_SIguCiJiaoCheng);
            WinWave();
            Assert.Equal(fragments, Game.Count(ItemEnum.Debris_Car_SIguCiJiaoCheng) - before);
        }
        EndLessModeMgr.Instance.waveNum = 10;
        WinWave();
        Assert.True(PanelEndLessGetTreasure.self.GetRoleTF.activeSelf);
        Game.Do("click GetRewardRole");
        Assert.True(GameDataSave.BeHas(RoleType.T_Car, 1));
        Assert.False(PanelEndLessGetTreasure.bePanelActive());
    }

    // Wave 1 has a supply station: it comes, plays and opens the supply panel along the road, whose first repair is free.
    [Fact]
    public void WaveOnesSupplyStationOpensTheSupplyPanelWhoseFirstRepairIsFree()
    {
        StartEndless();
        Walk(30);
        WinWave();
        Data.self.CurPlayer.curHp = 1;
        Walk(100);
        Assert.True(EndLessModeMgr.Instance.transform.Find("Station").gameObject.activeSelf);
        Walk(20);
        Assert.False(PanelSupply.bePanelActive());
        Assert.True(Data.self.CurPlayer.IsDisControl);
        Assert.Contains("panel PanelEndLessSupply(Clone) opened", Walk(20));
        Game.Do("wait 1", "click btnRepair", "wait 2");
        Assert.False(PanelSupply.bePanelActive());
        // The station's intro over, the player has control again.
        Game.Do("wait 8");
        Assert.False(Data.self.CurPlayer.IsDisControl);
        Assert.Equal((int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp, (int)Data.self.CurPlayer.curHp);
        Assert.Equal(0, Game.Count(ItemEnum.Coin) - Data.self.endLessRewardItemData[0]);
        Walk(60);
        Assert.False(EndLessModeMgr.Instance.transform.Find("Station").gameObject.activeSelf);
    }
}
