/// <summary>
/// Eleven constants numbered 0 to 10, from Left = 0 to VerticalSplit = 10.
/// </summary>
public enum AppearType
{
    Left,
    Right,
    Top,
    Bottom,
    TopLeft,
    TopRight,
    BotLeft,
    BotRight,
    TopSplit,
    BotSplit,
    VerticalSplit
}
