/*
 * Turns button clicks into ship and drone changes. Ship actions use the ship the data keeper marks
 * as selected, and the ship text refreshes on enabling and on each UpdateUI or SET_INFO_PILOT
 * event, which it listens to only while enabled. Drone actions read part names and counts from the
 * config and spend them from stored items. Try actions set the test ship and drone, then open the
 * test screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade tab: upgrades and evolves the ship that the carousel selects, tries ships and drones in
/// the test flight, and unlocks and evolves drones with their parts.
/// </summary>
public class UIUpgradeController : SingletonLayer<UIUpgradeController>
{
    [SerializeField] private Button btnUpgrade;
    [SerializeField] private Button btnEvolve;
    [SerializeField] private Text txtShipInfo;

    void Start()
    {
        btnUpgrade.onClick.AddListener(Upgrade_OnClick);
        btnEvolve.onClick.AddListener(Evolve_OnClick);
    }

    private void OnEnable()
    {
        // Refreshed at once, since events posted while disabled were not heard; the argument is
        // not used.
        UpdateShipInfo(null);
        EventDispatcher.Instance.RegisterListener(EventID.UpdateUI, UpdateShipInfo);
        EventDispatcher.Instance.RegisterListener(EventID.SET_INFO_PILOT, UpdateShipInfo);
    }

    protected override void OnDisable()
    {
        EventDispatcher.Instance.RemoveListener(EventID.UpdateUI, UpdateShipInfo);
        EventDispatcher.Instance.RemoveListener(EventID.SET_INFO_PILOT, UpdateShipInfo);
    }

    private void UpdateShipInfo(object obj)
    {
        int shipId = GameData.Instance.dataKeeper.CurrentSelectedShipId;
        txtShipInfo.text = $"Lv {GameData.Instance.dataKeeper.GetShipLevel(shipId)}  gold {UIPlayerInfor.Instance.GetGoldForLevelUp(shipId)}  pieces {UIPlayerInfor.Instance.GetShipPieceQuantity(shipId)}";
    }

    public void Upgrade_OnClick()
    {
        UIPlayerInfor.Instance.UpgradeShip(GameData.Instance.dataKeeper.CurrentSelectedShipId);
    }

    public void Evolve_OnClick()
    {
        UIPlayerInfor.Instance.EvolveShip(GameData.Instance.dataKeeper.CurrentSelectedShipId);
    }

    public void TryShip_OnClick(int shipId)
    {
        UIPlayerInfor.Instance.SetTestShip(shipId);
        // Trying a ship clears the drone, so the flight has none; TryDrone instead keeps the
        // selected ship.
        UIPlayerInfor.Instance.SetTestDrone(DRONE_NAME.Empty);
        FaderScene.Instance.GotoScreen(SCREEN_NAME.TESTSHIP);
    }

    /// <summary>
    /// Takes the parts of the first evolve step, as the UnlockDrone tutorial counts them.
    /// </summary>
    public void UnlockDrone_OnClick(int drone)
    {
        // The same index picks the config entry and is cast to DRONE_NAME, so the two orders must
        // match; the part's enum text is its item key.
        string part = UIConfig.Instance.GetDroneUpgradeConfig().GetInventoryDroneUpdate().listDroneInfo[drone].drone_part.ToString();
        int partNeed = UIConfig.Instance.GetDroneEvolveConfig()._inventoryDroneEvolve.listDroneEvolve[0].drone_part;
        if (GameData.Instance.dataKeeper.GetItemQuantity(part) >= partNeed)
        {
            GameData.Instance.dataKeeper.AddItem(part, -partNeed);
            GameData.Instance.dataKeeper.UnlockDrone((DRONE_NAME)drone);
        }
    }

    /// <summary>
    /// The parts are taken only when an owned drone below its max_evolve evolves.
    /// </summary>
    public void EvolveDrone_OnClick(int drone)
    {
        DroneInfo info = UIConfig.Instance.GetDroneUpgradeConfig().GetInventoryDroneUpdate().listDroneInfo[drone];
        int evolve = GameData.Instance.dataKeeper.GetDroneEvolve((DRONE_NAME)drone);
        // The next step's count is read at evolve + 1, e.g. evolve 2 reads entry 3; at max_evolve,
        // int.MaxValue makes the check below fail.
        int partNeed = evolve < info.max_evolve ? UIConfig.Instance.GetDroneEvolveConfig()._inventoryDroneEvolve.listDroneEvolve[evolve + 1].drone_part : int.MaxValue;
        // By the && order, EvolveDrone runs only when the parts suffice, and the parts are taken
        // only if it returns true.
        if (GameData.Instance.dataKeeper.GetItemQuantity(info.drone_part.ToString()) >= partNeed && GameData.Instance.dataKeeper.EvolveDrone((DRONE_NAME)drone))
        {
            GameData.Instance.dataKeeper.AddItem(info.drone_part.ToString(), -partNeed);
        }
    }

    public void TryDrone_OnClick(int drone)
    {
        UIPlayerInfor.Instance.SetTestShip(GameData.Instance.dataKeeper.CurrentSelectedShipId);
        UIPlayerInfor.Instance.SetTestDrone((DRONE_NAME)drone);
        FaderScene.Instance.GotoScreen(SCREEN_NAME.TESTSHIP);
    }
}
