public class IQuestConfig
{
    private InventoryQuest _inventoryQuest;

    public IQuestConfig(InventoryQuest inventoryQuest)
    {
        _inventoryQuest = inventoryQuest;
    }
}
