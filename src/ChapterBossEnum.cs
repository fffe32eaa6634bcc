/// <summary>
/// Four values numbered 0 to 3 in the order declared here.
/// </summary>
public enum ChapterBossEnum
{
    机甲灰太狼,
    狂暴大野猪,
    狼族大将军,
    机甲灰太狼二世,
}
