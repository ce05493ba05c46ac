/*
 * Fills a gift-code reward popup from a JSON object. Each ITEM_NAME enum member whose name appears
 * as a key becomes an entry holding the parsed count. The grid is then set to one, two or three
 * rows based on the entry count, and a slot is cloned from a template for each entry. Each entry
 * is also credited through UIPlayerInfor, and an UpdateUI event is posted afterwards. Both the OK
 * button and the Escape key close the popup.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class PopupReceivedGiftCodeController : MonoBehaviour
{
    [SerializeField]
    private GameObject contentView;

    [SerializeField]
    private GameObject slotItem;

    /// <summary>
    /// This list is rebuilt on every AddItem call, so it holds only the items from the latest
    /// content.
    /// </summary>
    List<ItemCystalsPacksValue> listItemReceved = new List<ItemCystalsPacksValue>();

    public void AddItem(string content)
    {
        listItemReceved = new List<ItemCystalsPacksValue>();
        var node = SimpleJSON.JSON.Parse(content);
        var item_types = System.Enum.GetValues(typeof(ITEM_NAME));
        var itemName = ITEM_NAME.NONE_ITEM;
        for (int i = 0; i < item_types.Length; i++)
        {
            itemName = ((ITEM_NAME)item_types.GetValue(i));
            var itemNameStr = itemName.ToString();
            // Keys are matched by exact enum member name, so JSON keys that name no member are
            // never read.
            if (node[itemNameStr] != null)
            {
                // int.Parse throws on a non-integer value, which stops the method before any
                // layout is set or any reward is granted.
                var countItem = int.Parse(node[itemNameStr].Value);
                ItemCystalsPacksValue itemCreate = new ItemCystalsPacksValue();
                itemCreate.itemName = itemName;
                itemCreate.sumItem = countItem;
                listItemReceved.Add(itemCreate);
            }
        }
        //layout
        if(listItemReceved.Count <= 3) {
            contentView.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
            contentView.GetComponent<GridLayoutGroup>().constraintCount = 1;
            contentView.GetComponent<RectTransform>().offsetMax =  new Vector2(0f, -160f);
        }
        else if(listItemReceved.Count <= 6)
        {
            contentView.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
            contentView.GetComponent<GridLayoutGroup>().constraintCount = 2;
            contentView.GetComponent<RectTransform>().offsetMax =  new Vector2(0f, -80f);
        }else {
            contentView.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
            contentView.GetComponent<GridLayoutGroup>().constraintCount = 3;
            contentView.GetComponent<RectTransform>().offsetMax =  new Vector2(0f, -20f);
        }

        for (int i=0; i<listItemReceved.Count; i++)
        {
            ItemCystalsPacksValue itemValue = listItemReceved[i];
            // In each cloned template, child 0 is the icon, child 1 is the count label and child 2
            // is a marker that is shown only for ship parts.
            GameObject slot = Instantiate(slotItem);
            Transform t = slot.transform;
            t.GetChild(1).GetComponent<Text>().text = Static.GetNumberItemNameFormatString(itemValue.itemName, itemValue.sumItem);
            if (Static.ItemNameIsShipParts((int)itemValue.itemName))
            {
                t.GetChild(2).gameObject.SetActive(true);
            }
            else
            {
                t.GetChild(2).gameObject.SetActive(false);
            }
            slot.GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteBgItem(itemValue.itemName);
            t.GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(itemValue.itemName);
            t.SetParent(contentView.transform, false);
            slot.SetActive(true);
            // Rewards are granted while the slots are built, so calling AddItem twice credits the
            // same items twice.
            UIPlayerInfor.Instance.AddReward(itemValue.itemName, itemValue.sumItem);
        }
        // This event is posted once, after all rewards are added, so listeners refresh using the
        // final totals.
        EventDispatcher.Instance.PostEvent(EventID.UpdateUI, null);
    }

    public void OkButton() {
        OutGameSound.Instance.PlaySoundClickButton();
        CreateInstance<CreatePopupReceivedGiftCode>.Instance.Close();
    }
    void Update()
    {
        // Escape closes the popup without playing the click sound that OkButton plays.
        if(Input.GetKeyDown(KeyCode.Escape)) {
            CreateInstance<CreatePopupReceivedGiftCode>.Instance.Close();
        }
    }
}
