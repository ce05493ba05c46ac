using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily quests' progress, opened from the defeat and endless game-over popups.
/// </summary>
public class PopupQuestProgress : SingletonLayer<PopupQuestProgress>
{
    [SerializeField] private Text txtProgress;

    void OnEnable()
    {
        txtProgress.text = GameData.Instance.questKeeper.GetProgressText(GameData.Instance.questKeeper.listDailyQuest);
    }

    public void Close_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupQuestProgress>();
    }
}
