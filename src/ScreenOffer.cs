/// <summary>
/// Three constants: START = 0, DEFEAT = 1 and BACK_TO_MAIN_MENU = 2.
/// </summary>
public enum ScreenOffer
{
    START,
    DEFEAT,
    BACK_TO_MAIN_MENU
}
