/// <summary>
/// No values are named; default(StarLV) is the unnamed value 0.
/// </summary>
public enum StarLV
{
}
