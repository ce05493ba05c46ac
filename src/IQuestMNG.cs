public class IQuestMNG : SingletonLayer<IQuestMNG>, QuestMNG
{
    public void CallBack_UpdateLevelQuest(QUEST_PROPER questProperty, int idQuest)
    {
        throw new System.NotImplementedException();
    }

    public void CallBack_UpdateQuest()
    {
        throw new System.NotImplementedException();
    }
}
