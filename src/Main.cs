/*
 * Sington creates the single instance on its first call. The getters look entries up by key in
 * GDEDataManager.DataDictionary through TryGetCustom and return whatever it puts in the out value.
 */
using System.Collections.Generic;
using GameDataEditor;

/// <summary>Game data service: reads the GDE entries every time, so GDEDataManager.Init reloads the saved game.</summary>
public class Main
{
    static Main instance;

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
        }
        return instance;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out data);
        return data;
    }

    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, object> pair in GDEDataManager.DataDictionary)
        {
            Dictionary<string, object> entry = pair.Value as Dictionary<string, object>;
            // Only entries whose value is a dictionary with a "_gdeSchema" field equal to the name
            // are kept; all others are skipped. Keys come back in the dictionary's enumeration
            // order.
            if (entry != null && entry.ContainsKey("_gdeSchema") && (string)entry["_gdeSchema"] == schemaName)
            {
                keys.Add(pair.Key);
            }
        }
        return keys;
    }
}
