/*
 * Per-level record that Main.GetNowLevelData fetches under "Level" plus the level number, so level
 * 3 is "Level3". LevelSelect shows nowStars only when isunlcok is true and starts only unlocked
 * levels.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDELevelDataData
    {
        public bool isunlcok { get { return GDEField.Get<bool>(this, "isunlcok"); } set { GDEField.Set(this, "isunlcok", value); } }
        public float Time { get { return GDEField.Get<float>(this, "Time"); } set { GDEField.Set(this, "Time", value); } }
        public float g1st { get { return GDEField.Get<float>(this, "g1st"); } set { GDEField.Set(this, "g1st", value); } }
        public float g2st { get { return GDEField.Get<float>(this, "g2st"); } set { GDEField.Set(this, "g2st", value); } }
        public float g3st { get { return GDEField.Get<float>(this, "g3st"); } set { GDEField.Set(this, "g3st", value); } }
        /// <summary>
        /// Unlike the other fields, peopleCount has no setter, so it can only be read through this
        /// class.
        /// </summary>
        public List<int> peopleCount { get { return GDEField.Get<List<int>>(this, "peopleCount"); } }
        public int money { get { return GDEField.Get<int>(this, "money"); } set { GDEField.Set(this, "money", value); } }
        public int nowStars { get { return GDEField.Get<int>(this, "nowStars"); } set { GDEField.Set(this, "nowStars", value); } }
    }
}
