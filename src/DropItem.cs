/// <summary>
/// An item name paired with its drop rate.
/// </summary>
[System.Serializable]
public class DropItem
{
    public string itemName;
    public float itemDropRate;
}
