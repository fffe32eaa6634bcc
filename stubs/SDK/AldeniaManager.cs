// Stand-in for the game's wrappers over the platform SDK (channels, mail, service pages, server switches, logs), as a store build whose server's switches come from a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class AldeniaManager
{
    public static AldeniaManager GetInstance { get; } = new AldeniaManager();

    AldeniaManager() { ServerSwitches.Apply(this); }

    // Server switches, as the switches file gives them; by default all off and the cost confirmation shown.
    public bool bePopRole, TryPushControl, ShowBigGold, ShowMember, ShowBtUI, ShowLoginVIP, beStationBuy, RandomControl, isCanShow001;
    public bool isShowCostConfirm = true;

    // A store channel, not a carrier channel.
    public bool JudgeChannel() { return false; }

    public bool IsForceValidateUIChannel() { return false; }

    public string GetChannelId() { return ""; }

    public string GetUID() { return ""; }

    // The SDK's network state, as the switches file gives it.
    public bool GetIsHaveInternet() { return LAldenia.Instance.IsHaveInternet; }

    public void SetMailCountListener() { Debug.Log("Aldenia: no mail server"); }

    public void ShowServerControl() { Debug.Log("Aldenia: the server switches come from the switches file"); }

    public void initPusePaymentData() { Debug.Log("Aldenia: no pushed payment data"); }

    public void GetAdPage() { Debug.Log("Aldenia: no ad page"); }

    public void ShowAboutChannel() { Debug.Log("Aldenia: no channel page"); }

    public void ShowActivityPage() { Debug.Log("Aldenia: no activity page"); }

    public void OpenKefu() { Debug.Log("Aldenia: no customer service page"); }

    public void ShowMailAbout() { Debug.Log("Aldenia: no mail page"); }

    // No server checks the key, so nothing is given.
    public void giveUserReward(string cdKey) { Debug.Log("Aldenia: no server to redeem " + cdKey); }

    public void SendPageLog(bool isPage, string button, string page) { Debug.Log("Page log: " + button + " / " + page); }
}

// The server's answers read at start from the JSON file that SDK_SERVER_SWITCHES names (by default ServerSwitches.json beside
// the program): each key is a field's name; a field the file does not name keeps its value.
static class ServerSwitches
{
    static readonly Dictionary<string, bool> values = Read(Environment.GetEnvironmentVariable("SDK_SERVER_SWITCHES") ?? Path.Combine(AppContext.BaseDirectory, "ServerSwitches.json"));

    static Dictionary<string, bool> Read(string file)
    {
        try { return JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(file)); }
        catch (Exception e) when (e is JsonException || e is IOException)
        {
            Debug.Log("Server switches: " + file + " not read, the switches keep their values: " + e.Message);
            return new Dictionary<string, bool>();
        }
    }

    internal static void Apply(object target)
    {
        foreach (var field in target.GetType().GetFields())
            if (field.FieldType == typeof(bool) && values.TryGetValue(field.Name, out bool value)) field.SetValue(target, value);
    }
}

public class Logment
{
    public static Logment GetInstance { get; } = new Logment();

    public void SetDeathLog(bool isWin, int coins, int wave = 0) { Debug.Log("Death log: " + (isWin ? "win" : "fail") + ", coins " + coins + ", wave " + wave); }
}
