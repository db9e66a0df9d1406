using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// The game's int settings, read once from Resources/Settings.json (a flat key → int object).
/// An unknown key gives 0.
/// </summary>
public static class FBxxZam
{
    static Dictionary<string, int> values;

    public static int getI(string key)
    {
        if (values == null)
            Load();
        int v;
        if (values.TryGetValue(key, out v))
            return v;
        return 0;
    }

    static void Load()
    {
        values = new Dictionary<string, int>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings.json");
        if (!File.Exists(path))
            return;
        Dictionary<string, int> read = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(path));
        if (read != null)
            values = read;
    }
}
