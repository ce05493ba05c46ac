/*
 * Pairs an item name with a quantity kept twice; Set copies the ObscuredInt into the int, and Get
 * does the reverse.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemInfo
{
    public string itemName;
    public int quantity;
    public ObscuredInt realQuantity;

    public ItemInfo()
    {
    }

    public void Set()
    {
        this.quantity = (int)this.realQuantity;
    }

    public void Get()
    {
        this.realQuantity = this.quantity;
    }
}
