/// <summary>
/// A class that declares no fields or methods.
/// </summary>
public class CampaignRewardConfig
{
}
