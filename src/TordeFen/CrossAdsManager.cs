using System;
using UnityEngine;

namespace TordeFen
{
    public class CrossAdsManager : MonoBehaviour
    {
        public static CrossAdsManager Instance;

        public void ShowFloatAds()
        {
            throw new NotImplementedException();
        }

        public void HideFloatAds()
        {
            throw new NotImplementedException();
        }
    }
}
