// Stand-in for PlayerPrefsX (outside library): int arrays kept in PlayerPrefs as one comma-separated string.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    // A key never set (or not holding a list of ints) gives an empty array.
    public static int[] GetIntArray(string key)
    {
        string stored = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(stored))
        {
            return new int[0];
        }
        string[] parts = stored.Split(',');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            if (!int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
            {
                return new int[0];
            }
        }
        return values;
    }

    public static void SetIntArray(string key, int[] values)
    {
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i].ToString(CultureInfo.InvariantCulture);
        }
        PlayerPrefs.SetString(key, string.Join(",", parts));
    }
}
