/// <summary>
/// A single value, Idle0, which is 0 and the enum's default.
/// </summary>
public enum IdleType
{
    Idle0,
}
