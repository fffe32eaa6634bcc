// Item ids of the roles: sheep i is 10+i, car i is 20+i, rabbit (partner) i is 30+i.
public static class ItemID
{
    public static int GetRoleItemID(RoleType roleType, int roleI)
    {
        if (roleType == RoleType.T_Car)
            return 20 + roleI;
        if (roleType == RoleType.T_Rabbit)
            return 30 + roleI;
        return 10 + roleI;
    }

    public static ItemEnum GetRoleItemEnum(RoleType roleType, int roleI)
    {
        return (ItemEnum)GetRoleItemID(roleType, roleI);
    }

    public static int GetRabbitItemID(int rabbitI)
    {
        return GetRoleItemID(RoleType.T_Rabbit, rabbitI);
    }

    public static int GetItemID(ItemEnum itemEnum)
    {
        return (int)itemEnum;
    }

    public static Role GetRole(int itemId)
    {
        Role role = new Role();
        role.roleType = itemId / 10 == 2 ? RoleType.T_Car : itemId / 10 == 3 ? RoleType.T_Rabbit : RoleType.T_Sheep;
        role.roleI = itemId % 10;
        return role;
    }
}
