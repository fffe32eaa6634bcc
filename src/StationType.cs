/// <summary>
/// Declares no named values; its default value is the unnamed 0.
/// </summary>
public enum StationType
{
}
