/*
 * Item record for a paint or a wheel, read and written by field name through GDEField; paintcolor
 * has no setter, and ItemListCtrl marks only items whose isunlcok is true.
 */
using UnityEngine;

namespace GameDataEditor
{
    public class GDEItemData
    {
        public bool isunlcok { get { return GDEField.Get<bool>(this, "isunlcok"); } set { GDEField.Set(this, "isunlcok", value); } }
        public int money { get { return GDEField.Get<int>(this, "money"); } set { GDEField.Set(this, "money", value); } }
        public Color paintcolor { get { return GDEField.Get<Color>(this, "paintcolor"); } }
        public string icon { get { return GDEField.Get<string>(this, "icon"); } set { GDEField.Set(this, "icon", value); } }
    }
}
