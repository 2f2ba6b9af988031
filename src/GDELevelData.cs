/*
 * Holds one level's unlock flag, read from saved data under its key.
 */
namespace GameDataEditor
{
    public class GDELevelData : IGDEData
    {
        public bool isunlcok;

        public override void LoadFromSavedData(string dataKey)
        {
            isunlcok = GDEDataManager.GetBool(dataKey, "isunlcok");
        }
    }
}
