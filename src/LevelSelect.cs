/*
 * Start labels each text in array order as level i + 1 from its GDE record. Choose records the
 * level in the user data and calls CarParkGameRule.LoadCurrentLevel only when the record exists
 * and is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>Level select: shows each level's stars or lock and starts an unlocked level.</summary>
public class LevelSelect : MonoBehaviour
{
    public Text[] levelTexts;

    void Start()
    {
        for (int i = 0; i < levelTexts.Length; i++)
        {
            GDELevelDataData data = Main.Sington().GetNowLevelData(i + 1);
            levelTexts[i].text = "Level " + (i + 1) + (data.isunlcok ? "  stars " + data.nowStars : "  locked");
        }
    }

    public void Choose(int level)
    {
        GDELevelDataData data = Main.Sington().GetNowLevelData(level);
        if (data != null && data.isunlcok)
        {
            Main.Sington().GetUserData().nowlevel = level;
            CarParkGameRule.LoadCurrentLevel();
        }
    }
}
