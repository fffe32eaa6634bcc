/*
 * These tests play the game through scripted clicks and waits with Game.Do, whose returned log is
 * searched for panel openings and billing lines, then check item counts, saved flags and panel
 * state. Most tests start a fresh game and walk to the sheep screen first. Items are granted
 * through LItemManager before a buy, so each purchase meets a known balance.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
    // From the start to the sheep screen's top bar (the log-in panel closed on the way).
    static void ToSheepScreen()
    {
        Game.Start();
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart");
    }

    [Fact]
    public void CoinPackSpendsDiamondsForCoins()
    {
        ToSheepScreen();
        LItemManager.Instance.AddItem((int)ItemEnum.Diamond, 15);
        // The coin count is read before buying, so the gain is checked against this value rather
        // than a fixed start balance.
        int coins = Game.Count(ItemEnum.Coin);
        Assert.Contains("panel Shop(Clone) opened", Game.Do("click coinsBtn", "click btnBuy0"));
        // 15 granted and 5 left means btnBuy0's coin pack costs 10 diamonds.
        Assert.Equal(5, Game.Count(ItemEnum.Diamond));
        Assert.Equal(coins + 1000, Game.Count(ItemEnum.Coin));
    }

    [Fact]
    public void BackpackItemIsBoughtWithDiamonds()
    {
        Game.Start();
        // The route goes on past ToSheepScreen's clicks, through two more Start buttons, to the
        // same screen the red-packet test reaches.
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1");
        LItemManager.Instance.AddItem((int)ItemEnum.Diamond, 15);
        Assert.Contains("panel PanelBackPacketTips(Clone) opened", Game.Do("click btnPackbage", "click BtnItem0", "click btnBuy"));
        Assert.Equal(5, Game.Count(ItemEnum.Diamond));
        Assert.Equal(1, Game.Count(ItemEnum.Prop2_Card_CoinAdd));
        // The backpack's first slot must show the new count too, not just the item store.
        Assert.Equal("1", PanelBackPacket.self.itemShowTrans[0].itemNum.text);
    }

    // Short of diamonds, the prompt offers the 180-diamond pack; only a paid charge grants it and completes the buy.
    [Theory]
    [InlineData(false, 0, 0)]
    [InlineData(true, 170, 1000)]
    public void ShortOfDiamondsOffersTheDiamondPack(bool paid, int diamonds, int coinsGained)
    {
        ToSheepScreen();
        int coins = Game.Count(ItemEnum.Coin);
        Game.Do("click coinsBtn", "click btnBuy0");
        Assert.Contains("是否花费<size=32>12元</size>购买180钻石", PanelRMBTips.self.promptText.text);
        // With true, 180 diamonds arrive and the waiting 10-diamond coin pack is then bought: 180
        // - 10 = 170, plus 1000 coins. With false, nothing changes and the prompt stays open.
        LPayment.TestPaid = paid;
        // Billing 117 is logged whether or not the charge is paid.
        Assert.Contains("Billing: 117", Game.Do("click btnBuy"));
        Assert.Equal(diamonds, Game.Count(ItemEnum.Diamond));
        Assert.Equal(coins + coinsGained, Game.Count(ItemEnum.Coin));
        Assert.Equal(!paid, PanelRMBTips.bePanelActive());
    }

    [Fact]
    public void RealMoneyPacksStayUnpaid()
    {
        ToSheepScreen();
        // Three real-money packs are tried in one run: VIP, a diamond pack and the gift car.
        string log = Game.Do("click btnVip", "click btnVip6", "click btnBack", "click diamondBtn", "click btnBuy0", "click BtnGift", "click btnBuy0");
        Assert.Contains("Billing: 6 (BUY) no billing here", log);
        Assert.Contains("Billing: 116 (Standard) no billing here", log);
        Assert.Contains("Billing: 110 (Standard) no billing here", log);
        // Both the in-memory flags and their saved copies must stay unset.
        Assert.False(PanelVip.beBuyVip1 || PanelGiftCarAll.beBuyGiftCarAll);
        Assert.Equal(0, LPlayerUtils.GetInt("beBuyVip1") + LPlayerUtils.GetInt("beBuyGiftCarAll"));
        Assert.Equal(0, Game.Count(ItemEnum.Diamond) + Game.Count(ItemEnum.VIP1) + Game.Count(ItemEnum.Gift_Car));
        Assert.False(GameDataSave.BeHas(RoleType.T_Car, 5));
    }

    // Rules gift_screen_percent_count (screen 5: the log-in panel closing); below 50 yuan the cheapest rolled offer opens.
    [Theory]
    [InlineData("1_5_100_1,7_5_100_1", 0, "PanelGift_0.1")]
    [InlineData("2_5_100_1,1_5_100_1", 0, "PanelVIP_Gold")]
    [InlineData("9_5_100_1,8_5_100_1", 15, "PanelPushLYY")]
    [InlineData("1_4_100_1,1_5_0_1,1_5_100_0,12_5_100_1", 0, null)]
    public void PushedOfferFollowsTheRules(string rules, int owned, string offer)
    {
        Game.Start();
        Game.Do("click BtnBack", "click BtnBack");
        // Case three needs item 15 owned to get PanelPushLYY; the other cases add item 0.
        LItemManager.Instance.AddItem(owned, 1);
        ShowGiftBox.self.GetShowGiftBoxData(rules);
        // The whole list of opened panel names is compared, so exactly one offer, or none, may
        // open.
        string[] opened = Regex.Matches(Game.Do("click btnBack"), @"panel (\S+)\(Clone\) opened").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(offer == null ? new string[0] : new[] { offer }, opened);
    }

    // The map's red packet (shown while payment pop-ups are on) moves, plays its opening and opens its gift.
    [Fact]
    public void TheMapsRedPacketOpensItsGift()
    {
        Game.Start(null, () => InitSet.self.popUpPayment = true);
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "wait 1", "click btnStart", "wait 3", "click btnStart", "wait 1");
        Assert.Contains("panel PanelGifYSQ_20(Clone) opened", Game.Do("click btnYSQTF"));
    }
}
