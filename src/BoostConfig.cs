/*
 * Wraps an InventBooster and exposes its booster list through GetListBooster.
 */
using System.Collections.Generic;

public class BoostConfig
{
    private InventBooster _inventBooster;

    public BoostConfig(InventBooster inventBooster)
    {
        _inventBooster = inventBooster;
    }

    public List<BoosterConfig> GetListBooster()
    {
        return _inventBooster.listBooster;
    }
}
