/// <summary>
/// A class whose only constructor takes an InventoryQuest.
/// </summary>
public class IQuestConfig
{
    public IQuestConfig(InventoryQuest inventoryQuest)
    {
    }
}
