// Stand-in for the game's wrappers over the platform SDK (channels, mail, service pages, server switches, logs), as a store build with no server.
using UnityEngine;

public class AldeniaManager
{
    public static AldeniaManager GetInstance { get; } = new AldeniaManager();

    // Server switches: no server turns none of them on; the cost confirmation stays shown.
    public bool bePopRole, TryPushControl, ShowBigGold, ShowMember, ShowBtUI, ShowLoginVIP, beStationBuy, RandomControl, isCanShow001;
    public bool isShowCostConfirm = true;

    // A store channel, not a carrier channel.
    public bool JudgeChannel() { return false; }

    public bool IsForceValidateUIChannel() { return false; }

    public string GetChannelId() { return ""; }

    public string GetUID() { return ""; }

    // The SDK's network state: none unless a test says so.
    public bool GetIsHaveInternet() { return LAldenia.Instance.IsHaveInternet; }

    public void SetMailCountListener() { Debug.Log("Aldenia: no mail server"); }

    public void ShowServerControl() { Debug.Log("Aldenia: no server switches"); }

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

public class Logment
{
    public static Logment GetInstance { get; } = new Logment();

    public void SetDeathLog(bool isWin, int coins, int wave = 0) { Debug.Log("Death log: " + (isWin ? "win" : "fail") + ", coins " + coins + ", wave " + wave); }
}
