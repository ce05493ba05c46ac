public class IQuestConfig
{
    public IQuestConfig(InventoryQuest inventoryQuest)
    {
        throw new System.NotImplementedException();
    }
}
