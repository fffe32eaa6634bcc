/// <summary>
/// Declares no named values; its default is the unnamed 0.
/// </summary>
public enum BossType
{
}
