/*
 * Purchase confirmation popup. Callers fill in the item's name, price and sprites and register buy
 * and close callbacks. Each button runs its callback, if one is set, and then removes the layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PopupConfirmBought : SingletonLayer<PopupConfirmBought>
{

    [SerializeField]
    Button btn_close;
    [SerializeField]
    Button btn_action;

    [SerializeField]
    Text txt_name_item;
    [SerializeField]
    Text txt_price_item;

    [SerializeField]
    Image img_slot_item;
    [SerializeField]
    Image img_item;

    UnityAction callBack_Buy;
    UnityAction callBack_CLose;

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.Close_OnClick();
        }
    }
    public void ShowContent(string itemName, float priceGold, Sprite spSlotItem, Sprite spItem)
    {
        txt_name_item.text = UILocalization.Instance.GetLocalizedValue(itemName, txt_name_item);
        // Format "0" rounds to a whole number, so a price of 149.6 shows as 150.
        txt_price_item.text = priceGold.ToString("0");
        img_slot_item.sprite = spSlotItem;
        img_item.sprite = spItem;
    }

    public void Close_OnClick()
    {
        // The close callback runs before the layer is removed; an unset callback is skipped.
        if(callBack_CLose!=null)
        callBack_CLose();
        LayerManager.instance.RemoveLayer<PopupConfirmBought>();
    }

    public void Buy_OnClick()
    {
        if (callBack_Buy != null)
        callBack_Buy();

        LayerManager.instance.RemoveLayer<PopupConfirmBought>();         
    }

    /// <summary>
    /// Stored until replaced; passing null leaves Buy_OnClick only closing the popup.
    /// </summary>
    public void SetCallBackBuyItem(UnityAction act)
    {
        callBack_Buy = act;
    }

    public void SetCallBackCloseItem(UnityAction act)
    {
        callBack_CLose = act;
    }

}
