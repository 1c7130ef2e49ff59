/*
 * Wraps Unity PlayerPrefs as typed getters and setters for language, hints, progress per
 * difficulty, saved boards and times, settings toggles, account credentials and daily-challenge
 * dates. Values are read back under the same composed keys, and missing keys return fixed defaults
 * rather than failing.
 */
using UnityEngine;

public static class PlayerPrefsManager
{
    private const string SAVE_GAME_KEY = "new_save_key";
    private const string TIME_KEY      = "time_key";
    private const string STATE_KEY     = "new_save_state";

    /// <summary>
    /// Falls back to the system language, lowercased, when nothing is stored, and to "english" when
    /// LanguageSelector does not list it; the fallback is returned without being saved.
    /// </summary>
    public static string GetLanguage()
    {
        string getLang = PlayerPrefs.GetString("language" , string.Empty );

        if (getLang == string.Empty)
        {
            getLang = Application.systemLanguage.ToString().ToLower();

            if (!LanguageSelector.Contains(getLang))
                getLang = "english";
        }

        return getLang;
    }

    public static void SetLanguage(SystemLanguage language)
    {
        PlayerPrefs.SetString("language", language.ToString().ToLower());
    }

    public static void SetLanguage(string language)
    {
        PlayerPrefs.SetString("language", language.ToLower());
    }

    public static int GetHint()
    {
        return PlayerPrefs.GetInt("hint", 3);
    }

    public static void SetHint(int amount)
    {
        PlayerPrefs.SetInt("hint", amount);
    }

    /// <summary>
    /// Clamping keeps the result within 0 to 999999.
    /// </summary>
    public static void DecreaseHint()
    {
        int hint = GetHint();
        hint--;
        SetHint(Mathf.Clamp(hint, 0, 999999));
    }

    public static void IncreaseHint()
    {
        int hint = GetHint();
        hint++;
        SetHint(Mathf.Clamp(hint, 0, 999999));
    }


    /// <summary>
    /// Keyed by "level" plus the difficulty's enum name, for example "levelDAILY"; -1 means nothing
    /// stored yet, so IncreaseLevel from there stores 0.
    /// </summary>
    public static int GetLevel(Difficulty difficulty)
    {
        return PlayerPrefs.GetInt("level" + difficulty, -1);
    }

    public static void SetLevel(int level, Difficulty difficulty)
    {
        PlayerPrefs.SetInt("level" + difficulty, level);
    }

    public static void IncreaseLevel(Difficulty difficulty)
    {
        SetLevel(GetLevel(difficulty) + 1, difficulty);
    }

    /// <summary>
    /// Only moves progress forward: with 4 stored, passing 3 leaves it and returns false, while
    /// passing 5 stores 5 and returns true.
    /// </summary>
    public static bool SetLastLevel(int level, Difficulty difficulty)
    {
        int lvl = GetLevel(difficulty);
		Debug.Log (level + "   " + lvl);
        if (level > lvl)
        {
            SetLevel(level, difficulty);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses its own prefix, separate from the saved-game keys, and returns null when absent.
    /// </summary>
    public static string GetEncodedState(Difficulty difficulty, int level)
    {
        return PlayerPrefs.GetString(STATE_KEY + difficulty.ToString() + level.ToString(), null);
    }

    public static void SaveGameState(string save, Difficulty difficulty, int level)
    {
        PlayerPrefs.SetString(SAVE_GAME_KEY + difficulty + level.ToString(), save);
    }

    /// <summary>
    /// The parentheses join the enum with the level text first, so the key matches SaveGameState's,
    /// for example "new_save_key" + "DAILY0".
    /// </summary>
    public static string GetGameState(Difficulty difficulty, int level)
    {
        return PlayerPrefs.GetString(SAVE_GAME_KEY + (difficulty + level.ToString()), string.Empty);
    }

    public static void ClearGameState(Difficulty difficulty, int level)
    {
        PlayerPrefs.DeleteKey(SAVE_GAME_KEY + (difficulty + level.ToString()));
    }

    /// <summary>
    /// Time is stored as float seconds per difficulty and level; ResetGameTime writes 0 rather than
    /// deleting the key.
    /// </summary>
    public static void SetTime(float time, Difficulty difficulty, int level)
    {
        PlayerPrefs.SetFloat(TIME_KEY + difficulty + level.ToString(), time);
    }
    public static float GetTime(Difficulty difficulty, int level)
    {
        return PlayerPrefs.GetFloat(TIME_KEY + difficulty + level.ToString(), 0);
    }
    public static void ResetGameTime(Difficulty difficulty, int level)
    {
        SetTime(0, difficulty, level);
    }

    /// <summary>
    /// Sound and timer default to on when unset, night mode to off.
    /// </summary>
    public static void SetSound(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("sound", 1);
        }else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
    }

    public static bool GetSound()
    {
        return PlayerPrefs.GetInt("sound", 1) == 1;
    }

    public static void SetTimer(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("timer", 1);
        }
        else
        {
            PlayerPrefs.SetInt("timer", 0);
        }
    }

    public static bool GetTimer()
    {
        return PlayerPrefs.GetInt("timer", 1) == 1;
    }

    public static void SetNightMode( bool value )
    {
        if (value)
        {
            PlayerPrefs.SetInt("night", 1);
        }
        else
        {
            PlayerPrefs.SetInt("night", 0);
        }
    }

    public static bool GetNightMode()
    {
        return PlayerPrefs.GetInt("night", 0) == 1;
    }

    public static void SetUserID(string id)
    {
        PlayerPrefs.SetString("userID", id);
    }

    /// <summary>
    /// Returns an empty string until a login or registration stores the id.
    /// </summary>
    public static string GetUserID()
    {
        return PlayerPrefs.GetString("userID");
    }

    /// <summary>
    /// True until Registered stores the flag, so Connect registers on first run.
    /// </summary>
    public static bool IsItFirst()
    {
        return PlayerPrefs.GetInt("registered", 0) == 0;
    }

    public static void Registered()
    {
        PlayerPrefs.SetInt("registered", 1);
    }

    /// <summary>
    /// Overwrites the username with eight new random characters.
    /// </summary>
    public static void GenerateNewName()
    {
        PlayerPrefs.SetString("username", ParseHelper.GetRandomString( 8 ) );
    }

    /// <summary>
    /// Generates and stores eight random characters on first read, so later calls return the same
    /// value.
    /// </summary>
    public static string GetUserName()
    {
        string name = PlayerPrefs.GetString("username", string.Empty);
        if (name == string.Empty)
        {
            name = ParseHelper.GetRandomString( 8 );
            PlayerPrefs.SetString("username" , name);
        }
        return name;
    }

    /// <summary>
    /// Created and persisted on first read, like the username.
    /// </summary>
    public static string GetPassword()
    {
        string password = PlayerPrefs.GetString("password", string.Empty);
        if (password == string.Empty)
        {
            password = ParseHelper.GetRandomString( 8 );
            PlayerPrefs.SetString("password", password);
        }
        return password;
    }

    public static void SetDailyStartTime(string time)
    {
        PlayerPrefs.SetString("daily_start_time", time);
    }

    public static string GetDailyStartTime()
    {
        return PlayerPrefs.GetString("daily_start_time", string.Empty);
    }

    public static void DeleteDailyStartTime()
    {
        PlayerPrefs.DeleteKey("daily_start_time");
    }

    /// <summary>
    /// Mistakes are counted per difficulty, starting at 0.
    /// </summary>
    public static void SetMistakes(int value , Difficulty difficulty)
    {
        PlayerPrefs.SetInt("mistakes" + difficulty , value);
    }
    
    public static int GetMistakes(Difficulty difficulty)
    {
        return PlayerPrefs.GetInt("mistakes" + difficulty, 0);
    }

    public static void IncreaseMistake(Difficulty difficulty)
    {
        SetMistakes(GetMistakes(difficulty) + 1 , difficulty);
    }

    /// <summary>
    /// Stored in the device culture's default format, which DayReset parses back with the same
    /// culture.
    /// </summary>
    public static void SetLastDaily()
    {
        PlayerPrefs.SetString( "daily_day" , System.DateTime.Now.ToString() );
    }

    /// <summary>
    /// False when no daily date is stored; otherwise true once the local calendar date differs from
    /// the stored one.
    /// </summary>
    public static bool DayReset()
    {
        string date = PlayerPrefs.GetString("daily_day", string.Empty);
        if (date == string.Empty)
            return false;
        return System.DateTime.Parse( date ).Date != System.DateTime.Now.Date;
    }

    /// <summary>
    /// A one-way flag: only Purged sets it, and nothing here clears it.
    /// </summary>
    public static bool CorruptionPurged()
    {
        return PlayerPrefs.GetInt("purged", 0) == 1;
    }

    public static void Purged()
    {
        PlayerPrefs.SetInt("purged", 1);
    }
}
