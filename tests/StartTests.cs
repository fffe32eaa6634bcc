using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTheMainMenuAndAClickOpensAPanel()
    {
        string screen = Game.Start();
        Assert.True(PanelMainMenu.bePanelActive());
        Assert.Contains("btnOption [button]", screen);
        Game.Do("click BtnBack", "click BtnBack");
        Assert.Contains("panel PanelGameOption(Clone) opened", Game.Do("click btnOption"));
    }
}
