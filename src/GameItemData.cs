// One item and its count, as a reward or a price.
[System.Serializable]
public class GameItemData
{
    public ItemEnum itemEnum;
    public int itemNum;
}
