using System.Collections.Generic;
using UnityEngine;

//serves the game's texts by key from Resources/localisation, a file of key,value lines
public static class LocalisationSystem
{
    private static Dictionary<string, string> values;

    //the text for the key, or the key itself when the file has none
    public static string GetLocalisedValue(string key)
    {
        if (values == null)
        {
            Load();
        }
        return values.TryGetValue(key, out string value) ? value : key;
    }

    //reads the file once; a value in quotes may hold commas, and "" stands for a quote
    private static void Load()
    {
        values = new Dictionary<string, string>();
        string text = Resources.Load<TextAsset>("localisation").text;
        foreach (string line in text.Split('\n'))
        {
            int comma = line.IndexOf(',');
            if (comma < 0)
            {
                continue;
            }
            string value = line.Substring(comma + 1).Trim();
            if (value.Length > 1 && value.StartsWith("\"") && value.EndsWith("\""))
            {
                value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
            }
            values[line.Substring(0, comma).Trim()] = value;
        }
    }
}
