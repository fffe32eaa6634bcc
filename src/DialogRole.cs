/// <summary>
/// A single value, 0, which is therefore also the enum's default.
/// </summary>
public enum DialogRole
{
    所有主角,
}
