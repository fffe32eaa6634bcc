/// <summary>
/// Two values in declared order: W_StandBy 0 and W_Complete 1.
/// </summary>
public enum RoleAniName
{
    W_StandBy,
    W_Complete,
}
