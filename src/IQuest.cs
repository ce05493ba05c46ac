/// <summary>
/// One quest of the quest table, named by its config enum (quest), as saved. level is the step of
/// the table's reward list that the quest is at (always 0 for a daily quest). questFinishViewed is
/// set when the finished step's reward is claimed.
/// </summary>
public class IQuest
{
    public string quest;
    public QUEST_TYPE2 strTypeQuest;
    public int level;
    public int progress;
    public bool isFinish;
    public bool questFinishViewed;
}
