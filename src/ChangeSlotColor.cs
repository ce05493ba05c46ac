using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slot background of a reward: a piece of an owned ship gets that ship's evolve colour, any other
/// item its own background.
/// </summary>
public class ChangeSlotColor : MonoBehaviour
{
    public void UpdateImageSlotItem(ITEM_NAME item)
    {
        GetComponent<Image>().sprite = UIPlayerInfor.Instance.GetSpBgItemPieceShipFromItem(item);
    }
}
