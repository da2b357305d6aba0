namespace GameDataEditor
{
    public class GDEUserDataData
    {
        public int money { get; set; }
        public int nowlevel { get; set; }
        public string nowcar { get; set; }
        public bool isDayTime { get; set; }
    }
}
