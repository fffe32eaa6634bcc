/*
 * Drives the main menu through the text commands of the Game harness ("click", "back", "type") and
 * checks what each command prints or which objects become active. Each test begins with
 * Game.Start, so no test depends on another's menu state. Static switches such as the network
 * flag, the channel and the lottery switch are set before Game.Start and reset in a finally block,
 * so the tests after them run under the defaults. The last test instead runs the program as a
 * child process and feeds it commands on standard input.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Used twice to close the two start-up panels; on an offline start these are the online reward
    /// and then the licence notice.
    /// </summary>
    const string PastStartUpPanels = "click BtnBack";

    [Fact]
    public void OptionMusicTurnsAllSoundOffAndOn()
    {
        Game.Start();
        Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnOption", "click BtnMusic");
        SoundEffectMgr sound = SoundEffectMgr.self;
        Assert.False(sound.beAllSoundPlay);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { sound.bgAS.volume, sound.effectAS.volume, sound.speakAS.volume });
        Game.Do("click BtnMusic");
        Assert.True(sound.beAllSoundPlay);
        Assert.Equal(1f, sound.bgAS.volume);
        Assert.Same(sound.M_BG_Menu, sound.bgAS.clip);
    }

    // Offline: the online reward first; online: the licence notice; after it the seven-day log-in.
    [Theory]
    [InlineData(false, "PanelOnlineReward", "PanelBanHao")]
    [InlineData(true, "PanelBanHao", "PanelSevenLogin")]
    public void StartUpChecksFollowTheNetwork(bool online, string first, string next)
    {
        // The start-up checks read this flag while Game.Start runs, so it must be set first.
        LAldenia.Instance.IsHaveInternet = online;
        try
        {
            string started = Game.Start();
            Assert.Contains("panel " + first + "(Clone) opened", started);
            // The online reward panel must appear only on an offline start.
            Assert.Equal(!online, started.Contains("PanelOnlineReward"));
            Assert.Contains("panel " + next + "(Clone) opened", Game.Do("click BtnBack"));
        }
        finally { LAldenia.Instance.IsHaveInternet = false; }
    }

    [Fact]
    public void EachButtonReachesItsPanelOrCall()
    {
        Game.Start();
        // The third back closes the seven-day log-in that follows the start-up panels.
        Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnBack");
        Assert.Contains("no activity page", Game.Do("click btnActivity"));
        Assert.Contains("no customer service page", Game.Do("click btnService"));
        Assert.Contains("no mail page", Game.Do("click btnEmail"));
        Assert.Contains("panel PanelSevenLogin(Clone) opened", Game.Do("click btnLogin", "click btnBack"));
        Game.Do("click btnOption", "click BtnHelp");
        Assert.True(PanelGameOption.self.panelHelp.gameObject.activeSelf);
        Game.Do("back", "click BtnAbout");
        Assert.Equal((false, true), (PanelGameOption.self.panelHelp.gameObject.activeSelf, PanelGameOption.self.panelAbout.gameObject.activeSelf));
        Assert.Contains("panel PanelGameOption(Clone) closed", Game.Do("back", "click BtnBack"));
        // Under the default channel and lottery switch, both buttons stay hidden, so the harness
        // finds no active object to click.
        Assert.Contains("no active object named btn360", Game.Do("click btn360"));
        Assert.Contains("no active object named btnLottery", Game.Do("click btnLottery"));
        Assert.Contains("panel PanelSelectRole(Clone) opened", Game.Do("click btnStart"));
        // A quit ends the session, so each way of quitting begins from a fresh start.
        Game.Start();
        Assert.Contains("the game quit", Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnBack", "click btnExit"));
        Game.Start();
        Assert.Contains("the game quit", Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnBack", "back"));
    }

    // The typed key is redeemed and the panel closes; its back button closes it with no call.
    [Fact]
    public void TheCDKeyPanelRedeemsTheTypedKey()
    {
        Game.Start();
        Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnBack");
        CDKeyPanel panel = PanelMainMenu.self.cdKeyPanel;
        // With no server, the redeem call prints the typed key, which shows that the input's text
        // reached it.
        Assert.Contains("no server to redeem ABC123", Game.Do("click btnCDKey", "type keyInput ABC123", "click BtnOK"));
        Assert.False(panel.gameObject.activeSelf);
        Game.Do("click btnCDKey");
        Assert.True(panel.gameObject.activeSelf);
        Assert.DoesNotContain("redeem", Game.Do("click BtnBack"));
        Assert.False(panel.gameObject.activeSelf);
    }

    // The 360 button shows on the 360 channels, the lottery when the server switch allows it.
    [Fact]
    public void ChannelAndServerSwitchesShowThe360AndLotteryButtons()
    {
        // Both values are read while the menu is built at start, so they are set before
        // Game.Start.
        LBaseData.gameChannel = LGameChannel.Game360;
        AldeniaManager.GetInstance.RandomControl = true;
        try
        {
            Game.Start();
            Game.Do(PastStartUpPanels, PastStartUpPanels, "click btnBack");
            Assert.Contains("no sign-in service", Game.Do("click btn360"));
            Assert.Contains("panel Lucky(Clone) opened", Game.Do("click btnLottery"));
        }
        finally
        {
            LBaseData.gameChannel = LGameChannel.None;
            AldeniaManager.GetInstance.RandomControl = false;
        }
    }

    // The program started with a switches file of one's own (SDK_SERVER_SWITCHES): its server switch shows the lottery.
    [Fact]
    public void TheServerSwitchesFileIsReadAtStart()
    {
        // A unique name keeps runs from reading each other's switches file.
        string switches = Path.Combine(Path.GetTempPath(), "switches-" + Guid.NewGuid() + ".json");
        File.WriteAllText(switches, "{\"RandomControl\": true}");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["SDK_SERVER_SWITCHES"] = switches;
        // A fresh prefs path gives the child process empty saved data, so it starts from the same
        // panels as Game.Start.
        start.Environment["UNITY_PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        using Process program = Process.Start(start);
        // Closing input after "quit" ends the program, so ReadToEnd returns.
        program.StandardInput.Write("click BtnBack\nclick BtnBack\nclick btnBack\nclick btnLottery\nquit\n");
        program.StandardInput.Close();
        Assert.Contains("panel Lucky(Clone) opened", program.StandardOutput.ReadToEnd());
        program.WaitForExit();
    }
}
