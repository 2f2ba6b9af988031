namespace GameDataEditor
{
    /// <summary>
    /// A paint or wheel: resouce names its look.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        public string resouce;
        public bool isunlcok;

        public override void LoadFromSavedData(string dataKey)
        {
            resouce = GDEDataManager.GetString(dataKey, "resouce");
            isunlcok = GDEDataManager.GetBool(dataKey, "isunlcok");
        }
    }
}
