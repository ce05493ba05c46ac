using UnityEngine;
using UnityEngine.UI;

public class UpdatePriceStringIap : MonoBehaviour
{
    [SerializeField]
    private ItemCrystalsPacksData it;

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame, so later price changes show without another call.
        GetComponent<Text>().text = it.Price;
    }
}
