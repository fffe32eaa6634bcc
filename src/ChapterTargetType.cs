public enum ChapterTargetType
{
    Resuce_Animal_Mode,
    Resuce_Animal,
    Limit_Time,
    Resuce_Boss,
    SmashCage,
    FlyDistance,
    Reach_End,
    // The names ChapterContrl's inspector attributes use.
    Resuce_AnimalMode = Resuce_Animal_Mode,
    BossKiller = Resuce_Boss,
    TargetDis = FlyDistance,
}
