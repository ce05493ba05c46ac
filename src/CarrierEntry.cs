/// <summary>
/// Three constants: Portal = 0, WormHole = 1 and Carrier = 2; EntryType also has a member named
/// CarrierEntry.
/// </summary>
public enum CarrierEntry
{
    Portal,
    WormHole,
    Carrier
}
