/*
 * Shows one ship in the selection slider: SetContent records the ship id, which the slider later
 * reads back, and fills the image and name from that ship's upgrade config entry.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemSelectShip : MonoBehaviour {
    [SerializeField]
    private Image imgShip;
    [SerializeField]
    private Text nameShip;
    [SerializeField]
    private Text descShip;
    [HideInInspector]
    public int idShip;

    void Start() {

    }

    void Update() {

    }

    public void SetContent(int idShip) {
        this.idShip = idShip;
        imgShip.sprite = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(idShip).spritePreShow;
        nameShip.text = UIConfig.Instance.GetUpgradeConfig().GetShipConfig(idShip).nameShip.ToString();
        // Resizes the image to the sprite's own pixel size, so the picture can be larger or
        // smaller than the prefab's layout.
        imgShip.SetNativeSize();
    }
}
