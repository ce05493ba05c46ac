/// <summary>
/// Wraps the level asset and reads its level count again on every call.
/// </summary>
public class LevelConfig
{
    private InventoryLevel _inventoryLevel;

    public LevelConfig(InventoryLevel inventoryLevel)
    {
        _inventoryLevel = inventoryLevel;
    }

    public int GetLevelCount()
    {
        return _inventoryLevel.levelCount;
    }
}
