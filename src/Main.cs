using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Entry to the game data: the data file is loaded once, on the first call of Sington().
/// </summary>
public class Main
{
    private static Main main;

    public static Main Sington()
    {
        if (main == null)
        {
            main = new Main();
            GDEDataManager.Init("gde_data");
        }
        return main;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        return GDEDataManager.GetAllDataKeysBySchema(schema);
    }

    public GDEUserData GetUserData()
    {
        GDEUserData user;
        GDEDataManager.DataDictionary.TryGetCustom(GetKeysBySchema("User")[0], out user);
        return user;
    }

    /// <summary>
    /// Levels count from 0 in file order; past the last level there is none.
    /// </summary>
    public GDELevelData GetNowLevelData(int level)
    {
        List<string> levels = GetKeysBySchema("Level");
        if (level < 0 || level >= levels.Count)
        {
            return null;
        }
        GDELevelData data;
        GDEDataManager.DataDictionary.TryGetCustom(levels[level], out data);
        return data;
    }
}
