/*
 * Looks up display text by key in a fixed table; an unknown key throws KeyNotFoundException.
 */
using System.Collections.Generic;

public static class StringDatabase
{
    private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
    {
        { "UI_AdRewardSuccessTitle", "Reward Received" },
    };

    public static string GetString(string key)
    {
        return strings[key];
    }
}
