/*
 * Keeps the current language's texts in a static dictionary, reading a key=value text asset named
 * by the saved language on Awake and on reload; reload then calls onTextChanged so labels can
 * refresh, and GetString reads the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the chosen language, read from Resources/Languages (key=value lines). One a scene;
/// reload() reads them again and tells every label through onTextChanged.
/// </summary>
public class AutoLanguage : MonoBehaviour
{
    public static AutoLanguage instance;
    public static Dictionary<string, string> dict = new Dictionary<string, string>();
    /// <summary>
    /// Index 0 is empty so a month number from 1 to 12 indexes its name directly.
    /// </summary>
    public static string[] arabicMonths = { "", "يناير", "فبراير", "مارس", "أبريل", "مايو", "يونيو", "يوليو", "أغسطس", "سبتمبر", "أكتوبر", "نوفمبر", "ديسمبر" };
    public static string[] arabicDays = { "السبت", "الأحد", "الاثنين", "الثلاثاء", "الأربعاء", "الخميس", "الجمعة" };
    public NoParam onTextChanged;

    void Awake()
    {
        instance = this;
        load();
    }

    public void reload()
    {
        load();
        // Without subscribers onTextChanged is null, so it is checked before the call.
        if (onTextChanged != null)
        {
            onTextChanged();
        }
    }

    static void load()
    {
        dict = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Languages/" + PlayerPrefsManager.GetLanguage());
        foreach (string line in asset.text.Split('\n'))
        {
            // Lines with no '=' or with '=' first are skipped; the value is everything after the
            // first '=', and a repeated key keeps its last value.
            int split = line.IndexOf('=');
            if (split > 0)
            {
                dict[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }
    }

    public static string GetString(string key)
    {
        string value;
        // A missing key returns the key itself, so untranslated labels show their key.
        return dict.TryGetValue(key, out value) ? value : key;
    }
}
