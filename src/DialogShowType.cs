/// <summary>
/// Two values, numbered 0 and 1 in the order declared below.
/// </summary>
public enum DialogShowType
{
    剧情对话框,
    角色对话框,
}
