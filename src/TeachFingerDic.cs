/// <summary>
/// Four values in order: F_LeftDown 0, F_RightDown 1, F_LeftUp 2, F_RightUp 3.
/// </summary>
public enum TeachFingerDic
{
    F_LeftDown,
    F_RightDown,
    F_LeftUp,
    F_RightUp,
}
