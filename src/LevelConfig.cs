public class LevelConfig
{
    public LevelConfig(InventoryLevel inventoryLevel)
    {
        throw new System.NotImplementedException();
    }

    public int GetLevelCount()
    {
        throw new System.NotImplementedException();
    }
}
