/// <summary>
/// Mini boss subclass that adds nothing to the base MiniBoss class.
/// </summary>
public class Magbolt : MiniBoss {
}
