/// <summary>
/// A single value, canTry, which is 0 and so the default.
/// </summary>
public enum BeTryState
{
    canTry,
}
