/// <summary>
/// Three values numbered 0 to 2; NORMAL, 0, is the default.
/// </summary>
public enum AnimatorShowType
{
    NORMAL,
    INTERVAL_APPEAR,
    INTERVAL_PLAY,
}
