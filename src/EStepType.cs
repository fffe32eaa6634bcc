// Steps for StepLoggerManager.SendStep, after the UserGuideStep ones.
public static class EStepType
{
    public const int GAME_SETTING_MAINPAGE = 2;
    public const int GAME_SETTING_MAINPAGELOGEND = 3;
}
