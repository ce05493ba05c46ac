using Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI's side of LocalizationManager: texts by string key, and the scene's Texts named after a
/// key. The Text argument is where a font for the language would be set; nothing is drawn here.
/// </summary>
public class UILocalization : MonoBehaviour
{
    public static UILocalization Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public string GetLocalizedValue(string key, Text text = null)
    {
        return LocalizationManager.Instance.GetLocalizedValue(key);
    }

    public void GetSceneUIText()
    {
        foreach (Text text in FindObjectsOfType<Text>())
        {
            string value = GetLocalizedValue(text.name);
            if (value != text.name)
            {
                text.text = value;
            }
        }
    }

    public void SetLanguage(LanguageSetting language)
    {
        LocalizationManager.Instance.LoadLanguage((int)language);
    }
}
