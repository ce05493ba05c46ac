/// <summary>
/// Holds one kind of owned item and the count of it.
/// </summary>
public class OwnItem
{
    public ITEM_NAME itemName;
    public int sum;
}
