/// <summary>
/// A single constant, LOGIN, with value 0, which is also this enum's default.
/// </summary>
public enum QUEST_LOGIN
{
    LOGIN
}
