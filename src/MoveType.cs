/// <summary>
/// A single value, horizontal, which is 0 and so the default.
/// </summary>
public enum MoveType
{
    horizontal,
}
