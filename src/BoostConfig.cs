using System.Collections.Generic;

public class BoostConfig
{
    public BoostConfig(InventBooster inventBooster)
    {
        throw new System.NotImplementedException();
    }

    public List<BoosterConfig> GetListBooster()
    {
        throw new System.NotImplementedException();
    }
}
