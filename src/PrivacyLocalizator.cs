using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the privacy window, looked up first by Language and then by key.
/// </summary>
public static class PrivacyLocalizator
{
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>
    {
        {
            Language.RUS, new Dictionary<string, string>
            {
                {"PrivacyPolicy.Title","Политика конфиденциальности"},
                {"PrivacyPolicy.PolicyText","Политика конфиденциальности"},
                {"PrivacyPolicy.LostIntenetConnection","Нет подключения к интернету"},
                {"PrivacyPolicy.Loading","Загрузка..."},
                {"PrivacyPolicy.Agree","Я принимаю политику конфиденциальности"},
                {"PrivacyPolicy.Apply","Принять"},
                {"PrivacyPolicy.Retry","Повторить"},
            }
        },
        {
            Language.ENG, new Dictionary<string, string>
            {
                {"PrivacyPolicy.Title","Privacy Policy"},
                {"PrivacyPolicy.PolicyText","Privacy Policy"},
                {"PrivacyPolicy.LostIntenetConnection","No internet connection"},
                {"PrivacyPolicy.Loading","Loading..."},
                {"PrivacyPolicy.Agree","I accept the Privacy Policy"},
                {"PrivacyPolicy.Apply","Apply"},
                {"PrivacyPolicy.Retry","Retry"},
            }
        }
    };

    /// <summary>
    /// A Russian system language gives the Russian text and anything else the English one; an
    /// unknown key logs and gives an empty string.
    /// </summary>
    public static string GetTextValue(string key)
    {
        Language language = Application.systemLanguage == SystemLanguage.Russian ? Language.RUS : Language.ENG;
        string result;
        if (!_localizedTexts[language].TryGetValue(key, out result))
        {
            Debug.Log("No privacy text for key " + key);
            result = string.Empty;
        }
        return result;
    }
}
