/// <summary>
/// Eight values numbered 0 to 7; Path_Null, 0, is the default.
/// </summary>
public enum DialogPath
{
    Path_Null,
    关卡开始,
    关卡结束,
    Path_FlySky,
    Path_FlyMoveTeach,
    无尽关卡开始,
    第一关_目标牌前,
    第一关试用教学前,
}
