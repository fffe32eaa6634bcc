/// <summary>
/// Thirteen values numbered 0 to 12 in order; NORMAL, 0, is the default.
/// </summary>
public enum BiontType
{
    NORMAL,
    平底锅狼,
    骑车狼,
    狼牙棒狼,
    垃圾桶狼,
    土豪狼,
    举牌狼,
    巫师狼,
    炸弹球BOSS,
    狼族大将军,
    狂暴大野猪,
    钻地狼,
    拳击狼,
}
