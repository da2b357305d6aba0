/*
 * Typed view of a car record: each property passes this object and its field name to GDEField.Get
 * or GDEField.Set, so apart from Key the class stores nothing itself. Garage.GetNowCar returns one
 * of these, and ItemListCtrl reads nowpaint or nowwheel from it to decide which item button shows
 * as selected.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData
    {
        public string Key { get; set; }
        /// <summary>
        /// The field name string is the stored key, so it must keep its exact spelling, isunlcok
        /// included, for reads and writes to reach the same value.
        /// </summary>
        public bool isunlcok { get { return GDEField.Get<bool>(this, "isunlcok"); } set { GDEField.Set(this, "isunlcok", value); } }
        public string toshow { get { return GDEField.Get<string>(this, "toshow"); } set { GDEField.Set(this, "toshow", value); } }
        public int money { get { return GDEField.Get<int>(this, "money"); } set { GDEField.Set(this, "money", value); } }
        public float realmoney { get { return GDEField.Get<float>(this, "realmoney"); } set { GDEField.Set(this, "realmoney", value); } }
        public string payKey { get { return GDEField.Get<string>(this, "payKey"); } set { GDEField.Set(this, "payKey", value); } }
        public int maxLevel { get { return GDEField.Get<int>(this, "maxLevel"); } set { GDEField.Set(this, "maxLevel", value); } }
        public int currentLevel { get { return GDEField.Get<int>(this, "currentLevel"); } set { GDEField.Set(this, "currentLevel", value); } }
        public int upgradeMoney { get { return GDEField.Get<int>(this, "upgradeMoney"); } set { GDEField.Set(this, "upgradeMoney", value); } }
        public float fullyUpgradePrice { get { return GDEField.Get<float>(this, "fullyUpgradePrice"); } set { GDEField.Set(this, "fullyUpgradePrice", value); } }
        public string fullyUpgradePurchaseID { get { return GDEField.Get<string>(this, "fullyUpgradePurchaseID"); } set { GDEField.Set(this, "fullyUpgradePurchaseID", value); } }
        public float maxSpeed { get { return GDEField.Get<float>(this, "maxSpeed"); } set { GDEField.Set(this, "maxSpeed", value); } }
        public float speedAdd { get { return GDEField.Get<float>(this, "speedAdd"); } set { GDEField.Set(this, "speedAdd", value); } }
        public float maxHanding { get { return GDEField.Get<float>(this, "maxHanding"); } set { GDEField.Set(this, "maxHanding", value); } }
        public float handingAdd { get { return GDEField.Get<float>(this, "handingAdd"); } set { GDEField.Set(this, "handingAdd", value); } }
        /// <summary>
        /// The two item lists have no setter, so code can read them but cannot assign a new list
        /// through this class.
        /// </summary>
        public List<GDEItemData> paint_list { get { return GDEField.Get<List<GDEItemData>>(this, "paint_list"); } }
        public List<GDEItemData> wheel_list { get { return GDEField.Get<List<GDEItemData>>(this, "wheel_list"); } }
        /// <summary>
        /// ItemListCtrl compares these with each button's data using ==, which for GDEItemData is
        /// reference equality. The selection therefore shows only when the object returned here is
        /// the same object as the one in the list.
        /// </summary>
        public GDEItemData nowpaint { get { return GDEField.Get<GDEItemData>(this, "nowpaint"); } set { GDEField.Set(this, "nowpaint", value); } }
        public GDEItemData nowwheel { get { return GDEField.Get<GDEItemData>(this, "nowwheel"); } set { GDEField.Set(this, "nowwheel", value); } }
    }
}
