/*
 * Holds the supported languages and resolves the saved choice against them by name; the static
 * members read the saved setting, and selectLanguage writes it, then reloads the texts and closes
 * the open popup.
 */
using UnityEngine;

/// <summary>
/// The languages the game speaks; its buttons on the language panel store the chosen one, reload
/// the texts and close the panel.
/// </summary>
public class LanguageSelector : MonoBehaviour
{
    public class Language
    {
        public string name;
        public string cultureCode;
        public string displayName;
    }

    public static Language[] languages =
    {
        new Language { name = "english", cultureCode = "en-US", displayName = "English" },
        new Language { name = "arabic", cultureCode = "ar-SA", displayName = "العربية" }
    };

    public static Language lang
    {
        get
        {
            // An unset or unknown saved name falls back to languages[0], English, so lang is never
            // null.
            return find(PlayerPrefsManager.GetLanguage()) ?? languages[0];
        }
    }

    public static bool Contains(string name)
    {
        return find(name) != null;
    }

    /// <summary>
    /// Exact, case-sensitive match on name; gives null when nothing matches.
    /// </summary>
    static Language find(string name)
    {
        foreach (Language language in languages)
        {
            if (language.name == name)
            {
                return language;
            }
        }
        return null;
    }

    public static string GetDisplayLanguage()
    {
        return lang.displayName;
    }

    public void selectLanguage(string name)
    {
        PlayerPrefsManager.SetLanguage(name);
        AutoLanguage.instance.reload();
        PopupController.instance.popOut();
    }
}
