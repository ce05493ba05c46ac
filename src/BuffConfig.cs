public class BuffConfig
{
    private InventBuff _inventBuff;

    public BuffConfig(InventBuff inventBuff)
    {
        _inventBuff = inventBuff;
    }

    // Null when the item is not a buff.
    public BuffItem GetConfig(ITEM_NAME itemName)
    {
        return _inventBuff.listBuffItem.Find(b => b.itemName == itemName);
    }
}
