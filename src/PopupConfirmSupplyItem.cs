/*
 * On every enable, checks the network and either shows the ads icon and label with the button
 * usable, or shows a no-connection label with the button disabled. Both labels' localized text is
 * then refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirmSupplyItem : MonoBehaviour
{
    [SerializeField] private GameObject adsIcon;
    [SerializeField] private GameObject adsText;
    [SerializeField] private GameObject noConnectionText;
    private void OnEnable()
    {
        if (AdsManager.Instance.IsNetworkAvailable)
        {
            adsIcon.SetActive(true);
            adsText.SetActive(true);
            noConnectionText.SetActive(false);
            // The ad button is found as the icon's parent, so the icon must stay a direct child of
            // that button.
            adsIcon.transform.parent.GetComponent<Button>().interactable = true;
        }
        else
        {
            adsIcon.SetActive(false);
            adsText.SetActive(false);
            noConnectionText.SetActive(true);
            adsIcon.transform.parent.GetComponent<Button>().interactable = false;
        }

        adsText.GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue("btn_reviveads", adsText.GetComponent<Text>());
        noConnectionText.GetComponent<Text>().text = UILocalization.Instance.GetLocalizedValue("btn_ads_noconnection", noConnectionText.GetComponent<Text>());
    }
}
