using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-play quest popup: the progress of the quests finished and not yet claimed, spending and ads
/// ones aside. It closes itself after 3 s.
/// </summary>
public class QuestInGame : MonoBehaviour
{
    [SerializeField] private Text txtQuest;

    void OnEnable()
    {
        Invoke("Hide", 3f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// False when there is nothing to show, so the popup stays shut.
    /// </summary>
    public bool SetContent()
    {
        List<IQuest> quests = CheckLiveTime.Instance.GetFinishDailyQuestInGame();
        quests.AddRange(CheckLiveTime.Instance.GetFinishAchivementsQuestInGame());
        txtQuest.text = GameData.Instance.questKeeper.GetProgressText(quests);
        return quests.Count > 0;
    }
}
