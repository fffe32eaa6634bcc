/// <summary>
/// No named values are declared; default(HitAniType) is the unnamed 0.
/// </summary>
public enum HitAniType
{
}
