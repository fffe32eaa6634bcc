/// <summary>
/// No named values are declared; its default is the unnamed 0.
/// </summary>
public enum UIPathEnum
{
}
