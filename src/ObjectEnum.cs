public enum ObjectEnum
{
    OBJ_Player,
    OBJ_Enemy,
    OBJ_Boss,
    // ObjectBase hides hp, hurt and death fields for value 3.
    OBJ_Goods,
}
