/// <summary>
/// A single constant, VIDEO_ADS, with value 0, which is also this enum's default.
/// </summary>
public enum QUEST_ADS
{
    VIDEO_ADS
}
