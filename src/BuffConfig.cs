public class BuffConfig
{
    public BuffConfig(InventBuff inventBuff)
    {
        throw new System.NotImplementedException();
    }

    public BuffItem GetConfig(ITEM_NAME itemName)
    {
        throw new System.NotImplementedException();
    }
}
