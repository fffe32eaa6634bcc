public enum HurtType
{
    // NON, Null and NULL all mean no hurt type, the default a debuff is reset to.
    NON,
    Red,
    Debuff,
    Down,
    FlyAway,
    HardHurt,
    Stun,
    Burn,
    Forzen,
    SlowDown,
    Immobilize,
    SpecialHurt,
    Null = NON,
    NULL = NON,
}
