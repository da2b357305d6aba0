/*
 * Player save record that Main.GetUserData fetches under "UserData"; LevelSelect.Choose writes
 * nowlevel through GDEField before calling CarParkGameRule.LoadCurrentLevel.
 */
namespace GameDataEditor
{
    public class GDEUserDataData
    {
        public int money { get { return GDEField.Get<int>(this, "money"); } set { GDEField.Set(this, "money", value); } }
        public int nowlevel { get { return GDEField.Get<int>(this, "nowlevel"); } set { GDEField.Set(this, "nowlevel", value); } }
        public string nowcar { get { return GDEField.Get<string>(this, "nowcar"); } set { GDEField.Set(this, "nowcar", value); } }
        public bool isDayTime { get { return GDEField.Get<bool>(this, "isDayTime"); } set { GDEField.Set(this, "isDayTime", value); } }
    }
}
