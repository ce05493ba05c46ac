using System.Collections.Generic;

public class QuestKeeper
{
    public List<IQuest> listDailyQuest;
    public List<IQuest> listAchievementsQuest;
    public bool isHasDailyGift;

    public IQuest GetQuest(string questType)
    {
        throw new System.NotImplementedException();
    }

    public void CheckRefeshDailyQuest()
    {
        throw new System.NotImplementedException();
    }

    public void SaveQuest()
    {
        throw new System.NotImplementedException();
    }
}
