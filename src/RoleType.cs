public enum RoleType
{
    T_Sheep,
    T_Car,
    T_Rabbit,
    T_Wu,
    XiongDa,
    T_None,
    // Older names of the sheep.
    Player = T_Sheep,
    T_Role = T_Sheep,
    T_Tank = T_Sheep,
    T_Cat = T_Sheep,
}
