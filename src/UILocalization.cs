using System;
using UnityEngine;
using UnityEngine.UI;

public class UILocalization : MonoBehaviour
{
    public static UILocalization Instance;

    public string GetLocalizedValue(string key, Text text = null)
    {
        throw new NotImplementedException();
    }

    public void GetSceneUIText()
    {
        throw new NotImplementedException();
    }

    public void SetLanguage(LanguageSetting language)
    {
        throw new NotImplementedException();
    }
}
