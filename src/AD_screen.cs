// Interstitial positions for ADManager.OpenScreenAdvertisement: the menu uses 2, the sheep choice
// 3 and the pause 5.
public static class AD_screen
{
    public const int LevelGoal_screen = 4;
}
