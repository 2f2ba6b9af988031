/*
 * Holds one car's record, read from saved data under its key. Scalar fields are read one by one
 * under field names that match the C# names. The paint and wheel lists are stored as key lists and
 * resolved to GDEItemData objects, and the current paint and wheel are resolved the same way. The
 * temp pair then starts on the same items, so a preview begins at the car's current look.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData : IGDEData
    {
        public string toshow;
        public bool isunlcok;
        public int nowLevel;
        public int money;
        public int upDateMoney;
        public string buycarneedrealmoney;
        public string buycarkeykey;
        public string fullUpdatekey;
        public float speed;
        public float speedAdd;
        public float handl;
        public float handlAdd;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public GDEItemData temppaint;
        public GDEItemData tempwheel;

        public override void LoadFromSavedData(string dataKey)
        {
            toshow = GDEDataManager.GetString(dataKey, "toshow");
            isunlcok = GDEDataManager.GetBool(dataKey, "isunlcok");
            nowLevel = GDEDataManager.GetInt(dataKey, "nowLevel");
            money = GDEDataManager.GetInt(dataKey, "money");
            upDateMoney = GDEDataManager.GetInt(dataKey, "upDateMoney");
            buycarneedrealmoney = GDEDataManager.GetString(dataKey, "buycarneedrealmoney");
            buycarkeykey = GDEDataManager.GetString(dataKey, "buycarkeykey");
            fullUpdatekey = GDEDataManager.GetString(dataKey, "fullUpdatekey");
            speed = GDEDataManager.GetFloat(dataKey, "speed");
            speedAdd = GDEDataManager.GetFloat(dataKey, "speedAdd");
            handl = GDEDataManager.GetFloat(dataKey, "handl");
            handlAdd = GDEDataManager.GetFloat(dataKey, "handlAdd");
            // The keys are resolved in order, so paint_list[i] corresponds to the i-th stored key,
            // which the item scrollers use as their data index.
            paint_list = LoadItems(GDEDataManager.GetStringList(dataKey, "paint_list"));
            wheel_list = LoadItems(GDEDataManager.GetStringList(dataKey, "wheel_list"));
            // The preview starts on what the car has.
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(dataKey, "nowpaint"), out nowpaint);
            GDEDataManager.DataDictionary.TryGetCustom(GDEDataManager.GetString(dataKey, "nowwheel"), out nowwheel);
            // GDEItemData is a class, so this shares the same object rather than copying it;
            // temppaint and nowpaint stay the same instance until one of them is reassigned.
            temppaint = nowpaint;
            tempwheel = nowwheel;
        }

        private static List<GDEItemData> LoadItems(List<string> keys)
        {
            List<GDEItemData> items = new List<GDEItemData>();
            foreach (string key in keys)
            {
                GDEItemData item;
                // The success flag from TryGetCustom is ignored, so every key adds exactly one
                // entry and the list length always equals the key count.
                GDEDataManager.DataDictionary.TryGetCustom(key, out item);
                items.Add(item);
            }
            return items;
        }
    }
}
