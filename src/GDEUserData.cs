/*
 * Holds the player's record, read from saved data under its key: the current car's key, the money
 * and the current level.
 */
namespace GameDataEditor
{
    public class GDEUserData : IGDEData
    {
        public string nowcar;
        public int money;
        public int nowlevel;

        public override void LoadFromSavedData(string dataKey)
        {
            nowcar = GDEDataManager.GetString(dataKey, "nowcar");
            money = GDEDataManager.GetInt(dataKey, "money");
            nowlevel = GDEDataManager.GetInt(dataKey, "nowlevel");
        }
    }
}
