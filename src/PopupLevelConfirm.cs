using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirms the chosen level before play: shows the level, its best stars and the current ship,
/// which can be changed here. Play closes the popup and runs the next-level callback.
/// </summary>
public class PopupLevelConfirm : SingletonLayer<PopupLevelConfirm>
{
    [SerializeField] private Text txtLevel;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private Image imgShip;

    private Action actNextLevel;

    public void ShowPopup(int level, MODE_PLAY mode)
    {
        UIPlayerInfor.Instance.SetCurrentLevel(level);
        txtLevel.text = level.ToString();
        int star = GameData.Instance.dataKeeper.GetStarRatingByLevel(level, mode == MODE_PLAY.MODE_LEVEL_HARD);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < star);
        }
        UpdateShip();
    }

    public void SetCallBackNextLevel(Action action)
    {
        actNextLevel = action;
    }

    public void SelectShipDrone_OnClick()
    {
        CreateSelectShipDrone.Instance.Init();
        CreateSelectShipDrone.Instance.SetCallBackShipChoose(UpdateShip);
    }

    public void Play_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupLevelConfirm>();
        if (actNextLevel != null)
        {
            actNextLevel();
        }
    }

    public void Close_OnClick()
    {
        LayerManager.instance.RemoveLayer<PopupLevelConfirm>();
    }

    private void UpdateShip()
    {
        imgShip.sprite = UIConfig.Instance.GetUpgradeConfig().GetSpritePreShow(GameData.Instance.dataKeeper.CurrentSelectedShipId);
    }
}
