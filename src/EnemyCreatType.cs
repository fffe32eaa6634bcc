/// <summary>
/// Four values in order: Wonderful 0, Freedom 1, Regular 2, Ambush 3.
/// </summary>
public enum EnemyCreatType
{
    Wonderful,
    Freedom,
    Regular,
    Ambush,
}
