using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SaveTests
{
    // The gold VIP bought in the shop: its flag, the sheep and the diamonds it gives are there after a restart.
    [Fact]
    public void APurchaseIsThereAfterARestart()
    {
        Game.Start();
        string prefs = EngineHost.PlayerPrefsPath;
        LPayment.TestPaid = true;
        Game.Do("click BtnBack", "click BtnBack", "click btnBack", "click btnStart", "click coinsBtn", "click BtnGift", "click btnBuy2");
        Assert.True(PanelVip.beBuyVip1);
        // A new process starts with the class's defaults.
        PanelVip.beBuyVip1 = false;
        Game.Start(prefs);
        Assert.True(PanelVip.beBuyVip1);
        Assert.Equal(new[] { 1, 1, 30 }, new[] { Game.Count(ItemEnum.VIP1), Game.Count(ItemID.GetRoleItemEnum(RoleType.T_Sheep, 2)), Game.Count(ItemEnum.Diamond) });
    }

    // A saved game (coins, a second sheep chosen, chapter 3 with stars, VIP, the limited gift, two log-in days, energy 3), read by a new process.
    [Theory]
    [InlineData(false, new[] { 500, 1, 3, 2, 1, 1, 2, 1, 3 })]
    [InlineData(true, new[] { 0, 0, 1, 0, 0, 0, 0, 0, 5 })]
    public void ARestartKeepsProgressUnlessTheClearAllSwitchIsOn(bool clearAll, int[] expected)
    {
        Game.Start();
        string prefs = EngineHost.PlayerPrefsPath;
        LItemManager.Instance.AddItem((int)ItemEnum.Coin, 500);
        LItemManager.Instance.AddItem(ItemID.GetRoleItemID(RoleType.T_Sheep, 1), 1);
        LItemManager.Instance.AddItem(4, 2);
        LItemManager.Instance.GetItem((int)ItemEnum.Energy).Count = 3;
        LPlayerUtils.Save("chapter0Stars", 2);
        LPlayerUtils.Save("beBuyVip1", 1);
        LPlayerUtils.Save("saveGetLoginRewardNum", 2);
        LPlayerUtils.Save("beBuyGift001", 1);
        PlayerPrefs.SetInt("curPlayerI", 1);
        PanelVip.beBuyVip1 = PanelBuyGift_01.beBuyGift001 = false;
        Game.Start(prefs, () => InitSet.self.beClearAllData = clearAll);
        Assert.Equal(expected, new[] { Game.Count(ItemEnum.Coin), Game.Count(ItemID.GetRoleItemEnum(RoleType.T_Sheep, 1)), Game.Count((ItemEnum)4), Data.self.chapterStars[0],
            PanelVip.beBuyVip1 ? 1 : 0, PanelBuyGift_01.beBuyGift001 ? 1 : 0, PanelSevenLogin.saveGetLoginRewardNum, Data.self.curPlayerI, Game.Count(ItemEnum.Energy) });
    }

    // A cut-off saved-data file reads as new data, and the next save writes a good file.
    [Fact]
    public void ADamagedSaveReadsAsNewDataAndTheNextSaveMendsIt()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllText(prefs, "{\"LItem.2.Count\":\"i5");
        Assert.Contains("panel PanelMainMenu(Clone) opened", Game.Start(prefs));
        Game.Do("click BtnReward");
        Game.Start(prefs);
        Assert.Equal(100, Game.Count(ItemEnum.Coin));
    }

    // The background mutes every source; the foreground restores them unless the option has turned the sound off.
    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 0f)]
    public void SoundMutesInTheBackgroundAndComesBackAsTheOptionLeftIt(bool musicOff, float volume)
    {
        Game.Start();
        Game.Do("click BtnBack", "click BtnBack", "click btnOption", musicOff ? "click BtnMusic" : "");
        SoundEffectMgr sound = SoundEffectMgr.self;
        EngineHost.Pause(true);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { sound.bgAS.volume, sound.effectAS.volume, sound.speakAS.volume });
        EngineHost.Pause(false);
        Assert.Equal(new[] { volume, volume, volume }, new[] { sound.bgAS.volume, sound.effectAS.volume, sound.speakAS.volume });
    }

    // Energy saved at 1 with its clock started some time ago: one point per 300 s, up to 5, when the program starts again.
    [Theory]
    [InlineData(610, 3, true)]
    [InlineData(86400, 5, false)]
    public void EnergyRefillsAcrossARestart(int secondsAgo, int energy, bool clockRuns)
    {
        Game.Start();
        string prefs = EngineHost.PlayerPrefsPath;
        LItemManager.Instance.GetItem((int)ItemEnum.Energy).Count = 1;
        PlayerPrefs.SetString("startEnargyTime", DateTime.Now.AddSeconds(-secondsAgo).ToString());
        PlayerPrefs.SetString("beEnaryTime", "1");
        Game.Start(prefs);
        Assert.Equal(energy, Game.Count(ItemEnum.Energy));
        Assert.Equal(clockRuns ? "1" : "0", PlayerPrefs.GetString("beEnaryTime"));
    }

    // A clock saved under another region's date format (the device's region changed) starts again, with no error each second.
    [Fact]
    public void AClockSavedInAnotherRegionsFormatStartsAgain()
    {
        Game.Start();
        string prefs = EngineHost.PlayerPrefsPath;
        LItemManager.Instance.GetItem((int)ItemEnum.Energy).Count = 1;
        PlayerPrefs.SetString("startEnargyTime", "13.05.2024 10:00:00");
        PlayerPrefs.SetString("beEnaryTime", "1");
        Assert.DoesNotContain("Exception", Game.Start(prefs) + Game.Do("wait 2"));
        Assert.True(DateTime.TryParse(PlayerPrefs.GetString("startEnargyTime"), out _));
    }

    // Each start-up step goes to the step server through the engine's WWW once per version (saved at the first start); one that failed goes again.
    [Fact]
    public void AStepIsSentOncePerVersionAndAFailedOneAgain()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        List<string> steps = new List<string>();
        int answer = 500;
        new Thread(() =>
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try { context = server.GetContext(); }
                catch (Exception) { return; }
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (steps) steps.Add(context.Request.Url.AbsolutePath + " " + form.Substring(form.IndexOf("type=")).Split('&')[0]);
                context.Response.StatusCode = answer;
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        string redirect = EngineHost.WebRedirect;
        EngineHost.WebRedirect = "http://127.0.0.1:" + port;
        try
        {
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
            string[] all = { "/game/addInitLog type=0", "/game/addInitLog type=1", "/game/addInitLog type=2", "/game/addInitLog type=3" };
            Assert.Equal(all, Run(prefs, steps, 4, 0));
            answer = 200;
            Assert.Equal(all, Run(prefs, steps, 4, 4));
            Assert.Empty(Run(prefs, steps, 0, 0));
            PlayerPrefs.SetString("version", "2");
            Assert.Equal(all, Run(prefs, steps, 4, 4));
        }
        finally { EngineHost.WebRedirect = redirect; }
    }

    // Starts on the saved data and runs until the server has seen the steps and the game has logged the answers it marks as sent.
    static List<string> Run(string prefs, List<string> steps, int sent, int marked)
    {
        lock (steps) steps.Clear();
        string printed = Game.Start(prefs);
        for (int i = 0; i < 200 && (i < 10 || steps.Count < sent || printed.Split("=>").Length - 1 < marked); i++)
        {
            Thread.Sleep(10);
            printed += Game.Do("wait 0.1");
        }
        lock (steps) { steps.Sort(); return new List<string>(steps); }
    }
}
