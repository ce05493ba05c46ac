public class IQuest
{
    public QUEST_TYPE2 strTypeQuest;
    public bool isFinish;
    public bool questFinishViewed;
}
