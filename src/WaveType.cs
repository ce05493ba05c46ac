/// <summary>
/// Enum of the seven kinds of wave.
/// </summary>
public enum WaveType
{
    Formation,
    Free,
    Meteor,
    Stalk,
    Elite,
    MiniBoss,
    Boss
}
