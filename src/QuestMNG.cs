/// <summary>
/// Callbacks that a quest manager implements for quest and level quest updates.
/// </summary>
public interface QuestMNG
{
    void CallBack_UpdateLevelQuest(QUEST_PROPER questProperty, int idQuest);
    void CallBack_UpdateQuest();
}
