/// <summary>
/// Declares no named values, so its default is an unnamed 0.
/// </summary>
public enum MemberType
{
}
