/// <summary>
/// Six values numbered 0 to 5; the first, 0, is the default.
/// </summary>
public enum GiftBoxPathEnum
{
    结算界面,
    地图界面,
    伙伴界面,
    载具界面,
    角色界面,
    每日登陆奖励界面关闭,
}
