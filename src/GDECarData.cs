using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData
    {
        public string Key { get; set; }
        public bool isunlcok { get; set; }
        public string toshow { get; set; }
        public int money { get; set; }
        public float realmoney { get; set; }
        public string payKey { get; set; }
        public int maxLevel { get; set; }
        public int currentLevel { get; set; }
        public int upgradeMoney { get; set; }
        public float fullyUpgradePrice { get; set; }
        public string fullyUpgradePurchaseID { get; set; }
        public float maxSpeed { get; set; }
        public float speedAdd { get; set; }
        public float maxHanding { get; set; }
        public float handingAdd { get; set; }
        public List<GDEItemData> paint_list { get; set; }
        public List<GDEItemData> wheel_list { get; set; }
        public GDEItemData nowpaint { get; set; }
        public GDEItemData nowwheel { get; set; }
    }
}
