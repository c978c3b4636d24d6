// A small working replacement for the EncryptedPlayerPrefs plug-in: the values are kept in memory
// for the run of the process, so nothing is written out to encrypt; keys are held as the game
// sets them.
using System.Collections.Generic;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static Dictionary<string, int> values = new Dictionary<string, int>();

    public static bool HasKey(string key)
    {
        return values.ContainsKey(key);
    }

    public static void SetInt(string key, int value)
    {
        values[key] = value;
    }

    public static int GetInt(string key)
    {
        return values.GetValueOrDefault(key);
    }

    public static void DeleteAll()
    {
        values.Clear();
    }
}
