/// <summary>
/// Six values, 0 to 5 in order: NOMAL is 0 and NULL is 5.
/// </summary>
public enum CameraMoveType
{
    NOMAL,
    QUICK,
    BACK,
    MOVEIN,
    MOVEOUT,
    NULL,
}
