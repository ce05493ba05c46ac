using UnityEngine;

namespace TordeFen
{
    /// <summary>
    /// The floating ad for the maker's other games, shown only where the "show_cross_ads" setting
    /// (Static.show_cross_ads) is 1.
    /// </summary>
    public class CrossAdsManager : MonoBehaviour
    {
        public static CrossAdsManager Instance;
        [SerializeField] GameObject floatAds;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            floatAds.SetActive(false);
        }

        public void ShowFloatAds()
        {
            floatAds.SetActive(Static.show_cross_ads == 1);
        }

        public void HideFloatAds()
        {
            floatAds.SetActive(false);
        }
    }
}
