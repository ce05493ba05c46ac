/// <summary>
/// Five constants numbered 0 to 4, plus Empty, which is pinned at 100.
/// </summary>
[System.Serializable]
public enum DRONE_NAME
{
    Falcon,
    Grosbeak,
    Kestrel,
    Nighthawk,
    Hornet,
    Empty = 100,
}
