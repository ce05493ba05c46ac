/// <summary>
/// A count for one quest string within one questMode. The count starts at 0.
/// </summary>
public class QuestCount
{
    public string questMode;
    public string quest;
    public int count;

    public QuestCount()
    {
    }
}
