/// <summary>
/// Three constants: INGAME = 0, OUTGAME = 1 and IAP = 2.
/// </summary>
public enum QUEST_PROPER
{
    INGAME,
    OUTGAME,
    IAP
}
