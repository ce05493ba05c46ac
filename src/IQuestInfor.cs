/*
 * Holds the state shared by every quest: display text, target and current counts, id, type and the
 * listener that is told about progress. Subclasses fill dicAction in their constructors, and
 * InitQuest then runs the entry for an id. The protected UpdateQuest and UpdateLevel forward
 * progress to the QuestMNG given to SetListener, so SetListener must be called before any progress
 * event reaches a quest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class IQuestInfor
{
    public string name;
    public string desc;
    public int progress;
    public int curProgress;
    public const int default_value = -1;
    protected Dictionary<int, UnityEvent> dicAction;
    public int idQuest;
    public int isClaimed;
    public QUEST_PROPER questProperty;

    public ACTION_OUTGAME actOutGame;
    public ACTION_INGAME actInGame;
    public QUEST_TYPE questType;

    public bool isDone;

    private QuestMNG _listener;

    private UnityEngine.Events.UnityAction _action;

    public ITEM_NAME reward = ITEM_NAME.GOLD_SMALL_AMOUNT;
    public int sumReward = 1000;
    public int levelQuest = 1;

    public IQuestInfor()
    {
    }

    public void SetTypeQuest(QUEST_TYPE type)
    {
        questType = type;
    }

    public UnityAction GetAction()
    {
        return _action;
    }

    /// <summary>
    /// An id missing from dicAction is ignored and leaves idQuest unchanged. After init, a quest
    /// whose curProgress already meets progress is marked done at once.
    /// </summary>
    public void InitQuest(int idQuest)
    {
        if (dicAction.ContainsKey(idQuest))
        {
            this.idQuest = idQuest;

            dicAction[idQuest].Invoke();

            CheckFinishQuest();
        }
    }

    protected void CheckFinishQuest()
    {
        // Uses >=, so a count above the target also counts as done.
        if (curProgress >= progress)
        {
            isDone = true;
        }
    }

    protected void UpdateLevel()
    {
        isDone = true;
        _listener.CallBack_UpdateLevelQuest(questProperty, idQuest);
    }

    protected void UpdateQuest()
    {
        _listener.CallBack_UpdateQuest();
    }

    public void SetListener(QuestMNG listener)
    {
        _listener = listener;
    }

    public void SetAction(UnityAction action)
    {
        _action = action;
    }

    /// <summary>
    /// For example, 3 of 15 kills gives "3/15".
    /// </summary>
    public string GetCurrentProgress()
    {
        return curProgress + "/" + progress;
    }

    public virtual void UpdateQuestOutGame(ACTION_OUTGAME act)
    {

    }

    public virtual void UpdateQuestKillEnemy(int enemy)
    {

    }

    public virtual void UpdateQuestUseTry()
    {

    }

    public virtual void UpdateQuestPassLevel()
    {

    }
}
