/*
 * Sets this object's Image to the item's background sprite and its first child's Image to the
 * item's own sprite.
 */
using UnityEngine;

public class ChangeSlotItemEffectClaim : MonoBehaviour
{
    public void SetItemName(ITEM_NAME item_name)
    {
        GetComponent<UnityEngine.UI.Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(item_name);
        transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(item_name);
    }
}
