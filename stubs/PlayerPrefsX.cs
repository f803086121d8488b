// Replacement for the PlayerPrefsX helper (not the original): string arrays kept in one PlayerPrefs string.
using UnityEngine;

public class PlayerPrefsX
{
    // Entries are joined by a line feed; an unset key reads as an empty array.
    public static string[] GetStringArray(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new string[0];
        return PlayerPrefs.GetString(key).Split('\n');
    }

    public static bool SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, string.Join("\n", stringArray));
        return true;
    }
}
