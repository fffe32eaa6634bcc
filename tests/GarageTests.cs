using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    // The main menu, past the pop-ups a new user gets (online reward, licence notice, log-in reward).
    static void Menu(string prefs = null)
    {
        Game.Start(prefs);
        Game.Do("click BtnBack", "click BtnBack", "click btnBack");
    }

    // Menu Start, the sheep's Start and the car's Start: the chapter map.
    static string ToMap()
    {
        return Game.Do("click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1");
    }

    [Fact]
    public void ChosenSheepAndCarGoThroughChapterOnesGoalScreenToTheLevel()
    {
        Menu();
        LItemManager.Instance.AddItem(11, 1);
        LItemManager.Instance.AddItem(21, 1);
        string printed = Game.Do("click btnStart", "click btnRight", "click btnStart", "wait 3", "click btnRight", "wait 3", "click btnStart", "wait 1", "click btnStart");
        Assert.Contains("panel Panellevelgoal(Clone) opened", printed);
        Assert.Equal("第1关", PanelLevelGoal.self.chanpterNumTX.text);
        Assert.Contains("scene Level1", Game.Do("click btnStart"));
        Assert.Equal(4, Game.Count(ItemEnum.Energy));
        Menu(EngineHost.PlayerPrefsPath);
        Assert.Equal((1, 1), (Data.self.curPlayerI, Data.self.curCarI));
    }

    // An unowned sheep: with no server switch Start snaps back to an owned one; with the switch it leads to its purchase.
    [Theory]
    [InlineData(false, 0, "panel PanelShowTips opened")]
    [InlineData(true, 1, "panel PanelBuyRoleTips(Clone) opened")]
    public void StartWithAnUnownedSheep(bool popRole, int chosen, string opened)
    {
        Menu();
        AldeniaManager.GetInstance.bePopRole = popRole;
        try
        {
            Assert.Contains(opened, Game.Do("click btnStart", "click btnRight", "click btnStart"));
            Assert.Equal(chosen, Data.self.curPlayerI);
            Assert.False(PanelSelectPlane.bePanelActive());
        }
        finally { AldeniaManager.GetInstance.bePopRole = false; }
    }

    // Straight from the start, the first sheep's greeting ends after the change: the next sheep, still hidden, has its animator.
    [Fact]
    public void ASheepChangedAsTheGarageOpensIsShownWithNoException()
    {
        Game.Start();
        Assert.DoesNotContain("Exception", Game.Do("click btnStart", "click btnRight", "wait 3"));
        Assert.True(PanelCarport.self.driverList[1].gameObject.activeSelf);
    }

    [Fact]
    public void APartnerComesWithItsSheep()
    {
        Menu();
        LItemManager.Instance.AddItem(12, 1);
        Game.Do("click btnStart", "click btnRabbit", "click BtnSelect2");
        Assert.True(PanelSelectMember.self.memberUIShows[2].selectShow.activeSelf);
        Assert.Equal((1, 0), (LItemManager.Instance.GetItem(32).Count, LItemManager.Instance.GetItem(33).Count));
    }

    // The sheep screen's slide area: a swipe left shows the next sheep, as btnRight does, and right the one before; a tap plays
    // the shown sheep's special animation.
    [Fact]
    public void TheSlideAreaTurnsTheSheepAndATapPlaysItsSpecialAnimation()
    {
        Menu();
        Game.Do("click btnStart", "wait 3", "swipe slideEventTrigger left", "wait 3");
        Assert.Equal(1, Data.self.curPlayerI);
        Game.Do("swipe slideEventTrigger right", "wait 3");
        Entered special = new Entered();
        PanelCarport.self.driverList[0].GetComponentInChildren<Animator>().behaviours.Add(("UI_IdleSpecial", special));
        Game.Do("click slideEventTrigger");
        Assert.Equal(1, special.count[0]);
    }

    // Counts the entries into the state that holds it (its copies share the count).
    class Entered : StateMachineBehaviour
    {
        public int[] count = { 0 };

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => count[0]++;
    }

    [Fact]
    public void TheMapShowsSavedProgressAndStarsAndStartPlaysTheNextChapter()
    {
        Menu();
        LItemManager.Instance.AddItem(4, 3);
        LPlayerUtils.Save("chapter0Stars", 3);
        LPlayerUtils.Save("chapter1Stars", 1);
        Menu(EngineHost.PlayerPrefsPath);
        ToMap();
        ChapterItem[] tiles = PanelSelectChapter.self.chapterMap.chapterItem;
        Assert.Equal("passed passed passed current locked", string.Join(" ", tiles.Take(5).Select(t => t.btn.GetComponent<Image>().sprite.name)));
        Assert.Equal(new[] { 3, 1, 0 }, tiles.Take(3).Select(t => t.starsTF.Count(s => s.gameObject.activeSelf)));
        Assert.True(tiles[1].starsTF[1].gameObject.activeSelf);
        Assert.DoesNotContain("Panellevelgoal", Game.Do("click chapter4"));
        Game.Do("click chapter1");
        Assert.Equal("第2关", PanelLevelGoal.self.chanpterNumTX.text);
        Game.Do("click btnBack", "click btnStart");
        Assert.Equal("第4关", PanelLevelGoal.self.chanpterNumTX.text);
        Assert.Equal(3, Data.self.selectChapterI);
    }

    // Chapter 3's goal screen pushes the chosen sheep: owned, it offers the upgrade and no unlock.
    [Fact]
    public void TheGoalScreenOffersNoUnlockForAnOwnedRole()
    {
        Menu();
        LItemManager.Instance.AddItem(4, 2);
        LItemManager.Instance.AddItem(11, 1);
        LItemManager.Instance.AddItem((int)ItemEnum.Coin, 10000);
        int coins = Game.Count(ItemEnum.Coin);
        Game.Do("click btnStart", "click btnRight", "click btnStart", "wait 3", "click btnStart", "wait 1", "click btnStart");
        Assert.True(PanelLevelGoal.self.btnUpLv.activeInHierarchy);
        Assert.Contains("no active object named btnUnLock", Game.Do("click btnUnLock"));
        Assert.Equal((coins, 1), (Game.Count(ItemEnum.Coin), Game.Count((ItemEnum)11)));
    }

    // A car with no HP goes to repair and no energy to the energy tip, both spending nothing;
    // else the chosen cards are spent with the energy.
    [Theory]
    [InlineData(0, 5, "panel PanelGameRepair(Clone) opened", 5, 1)]
    [InlineData(100, 0, "panel PanelheartTips(Clone) opened", 0, 1)]
    [InlineData(100, 5, "scene Level2", 4, 0)]
    public void TheGoalScreensStart(int hp, int energy, string printed, int energyLeft, int cardsLeft)
    {
        Menu();
        LItemManager.Instance.AddItem(4, 1);
        LItemManager.Instance.AddItem((int)ItemEnum.Prop2_Card_CoinAdd, 1);
        ToMap();
        Data.self._saveCar[0].Hp = hp;
        LItemManager.Instance.GetItem(3).Count = energy;
        Game.Do("click btnStart", "click btnPropCoin");
        Assert.Contains(printed, Game.Do("click btnStart"));
        Assert.Equal((energyLeft, cardsLeft), (Game.Count(ItemEnum.Energy), Game.Count(ItemEnum.Prop2_Card_CoinAdd)));
        Assert.Equal(cardsLeft == 0, Data.self.beUsePropCoinAdd);
    }

    // Energy saved as regenerating since some minutes ago comes back one per REVECT_TIME (300 s), up to MAX_NUM (5).
    [Theory]
    [InlineData(1, 200, 1)]
    [InlineData(1, 650, 3)]
    [InlineData(1, 3000, 5)]
    public void EnergyComesBackAsTimeRuns(int energy, int secondsAgo, int expected)
    {
        Menu();
        LItemManager.Instance.GetItem(3).Count = energy;
        PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
        PlayerPrefs.SetString("beEnaryTime", "1");
        Menu(EngineHost.PlayerPrefsPath);
        Assert.Equal(expected, Game.Count(ItemEnum.Energy));
    }
}
