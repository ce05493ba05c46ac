using UnityEngine;

/// <summary>
/// Level map of the play tab for the mode in UIPlayerInfor.CurModePlay: the campaign levels, the
/// hard campaign levels or the endless start. A mode still locked by unlock progression falls back
/// to the campaign. A level opens PopupLevelConfirm only when it is playable and, in the campaign,
/// the player has the stars it requires.
/// </summary>
public class TabPlayMode : SingletonLayer<TabPlayMode>
{
    [SerializeField] private GameObject mapCampaign;
    [SerializeField] private GameObject mapHardCampaign;
    [SerializeField] private GameObject panelEndless;

    private void OnEnable()
    {
        ShowMode(UIPlayerInfor.Instance.CurModePlay);
    }

    public void Campaign_OnClick()
    {
        ShowMode(MODE_PLAY.CAMPAIGN);
    }

    public void HardCampaign_OnClick()
    {
        ShowMode(MODE_PLAY.HARD_CAMPAIGN);
    }

    public void Endless_OnClick()
    {
        ShowMode(MODE_PLAY.ENDLESS);
    }

    private void ShowMode(MODE_PLAY mode)
    {
        bool isOpen = mode == MODE_PLAY.ENDLESS ? CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS)
            : mode == MODE_PLAY.HARD_CAMPAIGN && CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_CAMPAIGN_HARD);
        if (!isOpen)
        {
            mode = MODE_PLAY.CAMPAIGN;
        }
        UIPlayerInfor.Instance.CurModePlay = mode;
        mapCampaign.SetActive(mode == MODE_PLAY.CAMPAIGN);
        mapHardCampaign.SetActive(mode == MODE_PLAY.HARD_CAMPAIGN);
        panelEndless.SetActive(mode == MODE_PLAY.ENDLESS);
        EventDispatcher.Instance.PostEvent(mode == MODE_PLAY.HARD_CAMPAIGN ? EventID.CHANGE_BG_HARD_MODE : EventID.CHANGE_BG_NORMAL);
    }

    public void Level_OnClick(int level)
    {
        bool isHard = UIPlayerInfor.Instance.CurModePlay == MODE_PLAY.HARD_CAMPAIGN;
        if (level > (isHard ? UIConfig.Instance.GetLevelHardModeCount() : UIConfig.Instance.GetLevelCount()) || !GameData.Instance.dataKeeper.IsLevelPlayable(level, isHard) || (!isHard && !UIPlayerInfor.Instance.CheckStarRequire(level)))
        {
            return;
        }
        PopupLevelConfirm popupLevelConfirm = LayerManager.CreateLayer<PopupLevelConfirm>();
        popupLevelConfirm.ShowPopup(level, isHard ? MODE_PLAY.MODE_LEVEL_HARD : MODE_PLAY.MODE_LEVEL_NORMAL);
        popupLevelConfirm.Show(LAYER_TYPE.POPUP);
        popupLevelConfirm.SetCallBackNextLevel(() =>
        {
            FaderScene.Instance.GotoScreen(isHard ? SCREEN_NAME.HARDMODEPLAY : SCREEN_NAME.PLAY);
        });
    }

    public void PlayEndless_OnClick()
    {
        if (CheckLiveTime.Instance.IsUnlockProgression(UNLOCK_PROGRESS.UNLOCK_ENDLESS))
        {
            UIPlayerInfor.Instance.CurModePlay = MODE_PLAY.ENDLESS;
            FaderScene.Instance.GotoScreen(SCREEN_NAME.ENDLESSPLAY);
        }
    }
}
