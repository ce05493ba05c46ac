/// <summary>
/// One difficulty row per level, holding its mob HP, type and behavior values.
/// </summary>
[System.Serializable]
public class Difficult
{
    public int level;
    public float difficulty;
    public float mobHP;
    public float mobType;
    public float mobBehavior;
}
