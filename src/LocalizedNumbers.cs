/*
 * Converts integers to digit strings in the stored language, using Arabic-Indic digits when it is
 * "arabic", and maps a single digit string back to its value.
 */
using UnityEngine;
using UnityEngine.UI;

public static class LocalizedNumbers
{
    static string defaultNumbers = "0123456789";
    static string arabicNumbers = "٠١٢٣٤٥٦٧٨٩";
    static string japanNumbers = "〇一二三四五六七八九";

    /// <summary>
    /// Accepts only 0 to 9, since number indexes the digit table directly; -1 yields a blank, and
    /// any other value throws IndexOutOfRangeException.
    /// </summary>
    public static string ToLocalString( this int number )
    {
        if (number == -1)
            return " ";

        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            return arabicNumbers[number].ToString();
        }

        return defaultNumbers[number].ToString();
    }

    public static string IntToLocalString( this int number )
    {
        string localeNumber = string.Empty;
        
        if (PlayerPrefsManager.GetLanguage() == "arabic")
        {
            int[] numberDigits = GetDigits( number );
            for (int i = 0; i < numberDigits.Length; i++) 
			{
				localeNumber += ( ToLocalString( numberDigits[i] ) );
            }
        }
		else
		{
			return number.ToString();
		}
		return localeNumber;
    }

    /// <summary>
    /// Reads the digits from ToString, so 305 gives {3,0,5}; a minus sign makes int.Parse throw.
    /// </summary>
    public static int[] GetDigits( this int number )
    {

        string str = number.ToString();

        int[] ints = new int[str.Length];

        for (int i = 0; i < ints.Length; i++)
        {
            ints[i] = int.Parse(str[i].ToString());
        }

        return ints;
    }

	public static string ToLocalString( this string nmbr )
	{
		return ToLocalString( getPrettyInt( nmbr ) );
	}

    public static int getPrettyInt( this string nmbr )
    {
        if (nmbr == string.Empty)
            return -1;
        // Contains is a substring test, so a run like "34" also passes and parses to 34, while
        // multi-character Arabic runs match no single digit and fall through to -1.
        if (defaultNumbers.Contains(nmbr))
        {
            return int.Parse(nmbr);
        }
        else if (arabicNumbers.Contains(nmbr))
        {
            for (int i = 0; i < 10; i++)
            {
                if (arabicNumbers[i].ToString() == nmbr)
                {
                    return i;
                }
            }
        }

        return -1;
    }

}
