/*
 * Tags a GameObject with an item name, and does nothing else.
 */
using UnityEngine;

public class ItemNameClickTooltip : MonoBehaviour
{
    public ITEM_NAME itemName;
}
