/// <summary>
/// Wraps an InventEndlessReward, and GetReward reads the entry at the given index in its reward
/// list.
/// </summary>
public class EndlessConfig
{
    private InventEndlessReward _inventEndlessReward;

    public EndlessConfig(InventEndlessReward inventEndlessReward)
    {
        _inventEndlessReward = inventEndlessReward;
    }

    public EndlessReward GetReward(int index)
    {
        return _inventEndlessReward.listEndlessReward[index];
    }
}
