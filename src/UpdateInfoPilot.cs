/*
 * Fills the pilot profile's text fields from saved game data and the upgrade config. Start sets
 * the star total, the normal and hard campaign levels, and the best endless wave once. SetInfo
 * refreshes the nickname, the selected ship's name and the leaderboard ID. It runs on every enable
 * and whenever SET_INFO_PILOT fires while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateInfoPilot : MonoBehaviour
{
    [SerializeField] private Text shipName;
    [SerializeField] private Text pilotName;
    [SerializeField] private Text levelCampaign;
    [SerializeField] private Text stars;
    [SerializeField] private Text endless;
    [SerializeField] private Text deviceID;
    [SerializeField] private Text levelCampaignHard;
    float countTime = 0f;
    private void Start()
    {
        stars.text = GameData.Instance.dataKeeper.TotalStar.ToString();
        levelCampaign.text = "" + GameData.Instance.dataKeeper.GetLevelMaxCurrent(false); //normal
        endless.text = GameData.Instance.dataKeeper.GetHighestEndlessPassedWave().ToString();
        levelCampaignHard.text = "" + GameData.Instance.dataKeeper.GetLevelMaxCurrent(true); //hard
        SetInfo(null);
    }

    /// <summary>
    /// Takes an object so it can be the SET_INFO_PILOT listener; the argument is ignored.
    /// </summary>
    private void SetInfo(object obj)
    {
        pilotName.text = Static.GetNickName();
        int currentSelectedShipId = GameData.Instance.dataKeeper.CurrentSelectedShipId;
        UpgradeShip ship = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(currentSelectedShipId);
        shipName.text = ship.nameShip.ToString();
        deviceID.text = Static.GetMyIdLeaderboard();
    }

    private void OnEnable()
    {
        SetInfo(null);
        EventDispatcher.Instance.RegisterListener(EventID.SET_INFO_PILOT, SetInfo);
    }

    private void OnDisable()
    {
        // Paired with the registration in OnEnable so that a disabled panel stops receiving
        // refreshes.
        EventDispatcher.Instance.RemoveListener(EventID.SET_INFO_PILOT, SetInfo);
    }
}
