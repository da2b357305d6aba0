using UnityEngine;

namespace GameDataEditor
{
    public class GDEItemData
    {
        public bool isunlcok { get; set; }
        public int money { get; set; }
        public Color paintcolor { get; set; }
        public string icon { get; set; }
    }
}
