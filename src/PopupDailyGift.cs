using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup layer of the daily gift table. Child i of listDay shows day i (child 0 the item, child 1 the
/// amount, child 2 the received mark). The current day's reward can be claimed once a day.
/// </summary>
public class PopupDailyGift : SingletonLayer<PopupDailyGift>
{
    [SerializeField] Transform listDay;
    [SerializeField] Button btnClaim;

    int curDay;

    void OnEnable()
    {
        curDay = GameData.Instance.dataKeeper.GetCurDayDailyGift();
        for (int i = 0; i < listDay.childCount; i++)
        {
            DailyGiftCFG config = UIConfig.Instance.GetDailyGiftConfig().GetGiftConfig(i);
            Transform day = listDay.GetChild(i);
            day.GetChild(0).GetComponent<Image>().sprite = UIConfig.Instance.GetItemConfig().GetSpriteItemWithName(config.nameReward);
            day.GetChild(1).GetComponent<Text>().text = config.sumReward.ToString();
            day.GetChild(2).gameObject.SetActive(i < curDay);
        }
        btnClaim.interactable = DataPlayerRecord.CheckExpireDailyGift();
    }

    public void Claim_OnClick()
    {
        if (!DataPlayerRecord.CheckExpireDailyGift())
        {
            return;
        }
        DailyGiftCFG config = UIConfig.Instance.GetDailyGiftConfig().GetGiftConfig(curDay);
        UIPlayerInfor.Instance.AddReward(config.nameReward, (int)config.sumReward);
        GameData.Instance.dataKeeper.SaveCountReceiveDailiGift();
        DataPlayerRecord.SetTimeReceivedDailyGift();
        GameData.Instance.questKeeper.isHasDailyGift = false;
        OutGameSound.Instance.PlaySoundClaimGem();
        Close_OnClick();
    }

    /// <summary>
    /// Index 1 lets UINavigatorController go on to the trading licence popup.
    /// </summary>
    public void Close_OnClick()
    {
        Static.indexShowPopupOnHome = 1;
        LayerManager.instance.RemoveLayer<PopupDailyGift>();
        OutGameSound.Instance.PlaySoundClickButton();
    }
}
