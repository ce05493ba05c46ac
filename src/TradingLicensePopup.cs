/*
 * Popup layer that shows and grants a daily subscription bonus of N revives, N supply boxes and
 * 1000 × N gold, where N comes from dataKeeper when the popup starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradingLicensePopup : SingletonLayer<TradingLicensePopup>
{
    public Text textSumRevive;
    public Text textSumSupplyBox;
    public Text textSumGold;

    private int dayBonusSubscription;

    void Start()
    {
        // Read once here; Claim_OnClick grants this same count even if the data changes while the
        // popup is open.
        dayBonusSubscription = GameData.Instance.dataKeeper.NumberDayBonusSubscriptionPack();
        textSumRevive.text = "x" + dayBonusSubscription;
        textSumSupplyBox.text = "x" + dayBonusSubscription; 
        textSumGold.text = Static.FormatNumberAddChar(dayBonusSubscription * 1000, ",", 999999999);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public void LoadContent()
    {
    }

    public override void Update()
    {
        base.Update();
        // Escape only deactivates the object; it neither removes the layer nor sets the home popup
        // index the way Close_OnClick does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void Close_OnClick()
    {
        Static.indexShowPopupOnHome = 2;
        LayerManager.instance.RemoveLayer<TradingLicensePopup>();
        OutGameSound.Instance.PlaySoundClickButton();
    }

    /// <summary>
    /// Claim closes the popup before granting the rewards, then marks the bonus as received through
    /// dataKeeper.
    /// </summary>
    public void Claim_OnClick()
    {
        Close_OnClick();
        
        GameData.Instance.dataKeeper.AddFreeSupplyBox(dayBonusSubscription);
        UIPlayerInfor.Instance.AddReward(ITEM_NAME.GOLD_SMALL_AMOUNT, 1000 * dayBonusSubscription);
        GameData.Instance.dataKeeper.AddFreeRevive(dayBonusSubscription);

        GameData.Instance.dataKeeper.SetDayBonusSubscriptionPackWhenReceved();
    }
}
