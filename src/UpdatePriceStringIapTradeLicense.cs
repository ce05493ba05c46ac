/*
 * Each frame, while the subscription is active, shows the pack's price in this object's Text;
 * otherwise the text is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatePriceStringIapTradeLicense : MonoBehaviour
{
    [SerializeField]
    private ItemCrystalsPacksData it;

    // Update is called once per frame
    void Update()
    {
        if (GameData.Instance.dataKeeper.IsActiveSubscription())
        {
            GetComponent<Text>().text = it.Price;
        }
    }
}
