// TeachMgr keeps a count per value in an array of 25.
public enum TeachEnum
{
    Teach_Null,
    Teach_Skill,
    Teach_YSQ,
    第一关目标牌前,
    Teach_Attack,
    召唤伙伴,
    Teach_Move,
    Teach_Dead_UP,
    Teach_Relive_Free,
    Teach_FreeUp,
    Teach_EndLess,
    试用前,
    Teach_FlyModelMove,
    Teach_FlyMoveWord,
    Teach_UpLV_Back,
    invalid = Teach_Null,
}
