/// <summary>
/// The state of one named progression. The state starts at 0.
/// </summary>
public class ProgressionCount
{
    public string progressionName;
    public int state;

    public ProgressionCount()
    {
    }
}
