using System;
using UnityEngine;

namespace Localization
{
    public class LocalizationManager : MonoBehaviour
    {
        public static LocalizationManager Instance;

        public bool GetIsReady()
        {
            throw new NotImplementedException();
        }

        public int GetLanguage()
        {
            throw new NotImplementedException();
        }

        public string GetLocalizedValue(LocalizationKey key)
        {
            throw new NotImplementedException();
        }
    }
}
