/*
 * Syncs a settings panel with the in-game display: toggles show or hide the player's current ship
 * and the background, map buttons step the background's map and refresh a preview sprite, and a
 * color choice sets the main camera's background.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoPanel : MonoBehaviour {

    [SerializeField]
    private GameObject videoPanel;

    [SerializeField]
    private Toggle shipToggle;

    [SerializeField]
    private Toggle enemyToggle;

    [SerializeField]
    private Toggle bossToggle;

    [SerializeField]
    private Toggle bgToggle;

    [SerializeField]
    private Sprite[] maps;

    [SerializeField]
    private Image mapImage;

    [SerializeField]
    private Color green;

    [SerializeField]
    private Color blue;

    private int currentMapIndex;

    private void SetVideoPanel()
    {
        shipToggle.isOn = GameController.Instance.PlayerShip.CurrentShip.gameObject.activeSelf;
        bgToggle.isOn = BGInGame.Instance.gameObject.activeSelf;
        // CurrentMapId is treated as 1-based, so id 1 shows maps[0] and maps needs an entry for
        // every id.
        currentMapIndex = BGInGame.Instance.CurrentMapId - 1;
        mapImage.sprite = maps[currentMapIndex];
    }

    public void ShipToggle()
    {
        GameController.Instance.PlayerShip.CurrentShip.gameObject.SetActive(shipToggle.isOn);
    }

    public void BGToggle()
    {
        BGInGame.Instance.gameObject.SetActive(bgToggle.isOn);
    }

    public void NextMap()
    {
        BGInGame.Instance.NextMap();
        // The id is read back after stepping so the preview matches whatever map the background
        // settled on.
        currentMapIndex = BGInGame.Instance.CurrentMapId - 1;
        mapImage.sprite = maps[currentMapIndex];
    }

    public void PrevMap()
    {
        BGInGame.Instance.PrevMap();
        currentMapIndex = BGInGame.Instance.CurrentMapId - 1;
        mapImage.sprite = maps[currentMapIndex];
    }

    public void SetBGColor(string color) {
        // Only the exact, case-sensitive string "green" selects green; any other value gives blue.
        Camera.main.backgroundColor = color == "green" ? green : blue;
    }

    public void Close()
    {
        // Hides only the panel, so the ship, background and camera settings stay applied.
        videoPanel.SetActive(false);
    }
}
