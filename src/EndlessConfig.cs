public class EndlessConfig
{
    public EndlessConfig(InventEndlessReward inventEndlessReward)
    {
        throw new System.NotImplementedException();
    }

    public EndlessReward GetReward(int index)
    {
        throw new System.NotImplementedException();
    }
}
