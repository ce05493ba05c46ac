/*
 * Each click writes the choice to DataKeeper and then redraws from DataKeeper, so the view always
 * shows what was saved, not what was clicked. The ship callback fires only after an owned ship has
 * been saved.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Ship and drone choice popup opened by CreateSelectShipDrone. Only owned ships and drones are
/// taken (DataKeeper ignores a drone not owned; Empty clears the slot). The choice is saved at once.
/// </summary>
public class SelectShipDroneController : MonoBehaviour
{
    [SerializeField] private Image imgShip;
    [SerializeField] private Text txtDrone1;
    [SerializeField] private Text txtDrone2;

    private UnityAction actShipChoose;

    private void Start()
    {
        UpdateView();
    }

    public void SetCallBackShipChoose(UnityAction action)
    {
        actShipChoose = action;
    }

    public void ShipOnClick(int shipId)
    {
        // Unowned ships are ignored: nothing is saved, nothing is redrawn and no callback fires.
        if (!UIPlayerInfor.Instance.HasOwnShip(shipId))
        {
            return;
        }
        GameData.Instance.dataKeeper.SetCurrentSelectedShipId(shipId);
        UpdateView();
        if (actShipChoose != null)
        {
            actShipChoose();
        }
    }

    public void Drone1OnClick(int drone)
    {
        // The button's int is cast straight to DRONE_NAME, so it must be a value of that enum.
        GameData.Instance.dataKeeper.SelectDrone1((DRONE_NAME)drone);
        UpdateView();
    }

    public void Drone2OnClick(int drone)
    {
        GameData.Instance.dataKeeper.SelectDrone2((DRONE_NAME)drone);
        UpdateView();
    }

    public void Close_OnClick()
    {
        CreateSelectShipDrone.Instance.CloseBoard();
    }

    private void UpdateView()
    {
        // The ship sprite and both drone slots are read back from DataKeeper.
        imgShip.sprite = UIConfig.Instance.GetUpgradeConfig().GetSpriteShipSelected(GameData.Instance.dataKeeper.CurrentSelectedShipId);
        txtDrone1.text = GetDroneText(GameData.Instance.dataKeeper.SelectedDrone(0));
        txtDrone2.text = GetDroneText(GameData.Instance.dataKeeper.SelectedDrone(1));
    }

    private string GetDroneText(DRONE_NAME drone)
    {
        // An empty slot shows blank text; any other slot shows the enum name.
        return drone == DRONE_NAME.Empty ? string.Empty : drone.ToString();
    }
}
