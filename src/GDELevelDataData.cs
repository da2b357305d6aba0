using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDELevelDataData
    {
        public bool isunlcok { get; set; }
        public float Time { get; set; }
        public float g1st { get; set; }
        public float g2st { get; set; }
        public float g3st { get; set; }
        public List<int> peopleCount { get; set; }
        public int money { get; set; }
        public int nowStars { get; set; }
    }
}
