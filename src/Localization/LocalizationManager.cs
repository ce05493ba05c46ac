using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Holds the texts of the chosen language, read from Resources/Localization/&lt;LanguageSetting&gt;
    /// (English where a language has no file). The choice is kept in PlayerPrefs "language".
    /// </summary>
    public class LocalizationManager : MonoBehaviour
    {
        public static LocalizationManager Instance;
        Dictionary<string, string> texts;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            LoadLanguage(GetLanguage());
        }

        public void LoadLanguage(int language)
        {
            PlayerPrefs.SetInt("language", language);
            TextAsset file = Resources.Load<TextAsset>("Localization/" + (LanguageSetting)language) ?? Resources.Load<TextAsset>("Localization/English");
            texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(file.text);
        }

        public bool GetIsReady()
        {
            return texts != null;
        }

        public int GetLanguage()
        {
            return PlayerPrefs.GetInt("language", (int)LanguageSetting.English);
        }

        public string GetLocalizedValue(LocalizationKey key)
        {
            return GetLocalizedValue(key.ToString());
        }

        /// <summary>
        /// A key with no text reads as itself.
        /// </summary>
        public string GetLocalizedValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : key;
        }
    }
}
