/// <summary>
/// One reward line of a pack: which item it gives and how many.
/// </summary>
[System.Serializable]
public class ItemCystalsPacksValue
{
    public ITEM_NAME itemName;
    public int sumItem;
}
