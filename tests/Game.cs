/*
 * Starts the game for every test, feeds it text commands and reads back the scene name, objects
 * and game data. Tests run one at a time because the UnityEngine classes keep time, input and
 * prefs in static fields shared by every test. ToGarage and ToLevel replay the menu route so a
 * test can begin deeper in the game, and Level adds the bus and the Level1 drives.
 */
using System;
using System.IO;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, with its own fresh PlayerPrefs file.
public abstract class Game : IDisposable
{
    /// <summary>
    /// Kept in the temp folder and deleted in Dispose.
    /// </summary>
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "bus-" + Guid.NewGuid() + ".json");

    protected Game()
    {
        // Debug output goes to standard error and is dropped here.
        Console.SetError(TextWriter.Null);
        // Rewarded ads start ready and purchases unpaid; tests that need otherwise set these flags
        // after construction.
        SDKManager.RewardAdReady = true;
        SDKManager.BillingPaid = false;
        Commands.Start(Prefs);
    }

    public void Dispose()
    {
        File.Delete(Prefs);
        // Any error the host recorded during the test fails it here, after the prefs file is
        // removed.
        Assert.Empty(Host.Errors);
    }

    protected void Restart() => Commands.Start(Prefs);

    // Runs commands separated by ';' and returns what they printed.
    protected static string Run(string lines)
    {
        // Commands run in order and their printed outputs are joined; output containing either
        // marker below fails the test at once.
        var s = string.Concat(lines.Split(';').Select(l => Commands.Run(l.Trim())));
        Assert.DoesNotContain("no object", s);
        Assert.DoesNotContain("commands:", s);
        return s;
    }

    protected static string Screen() => Commands.Run("screen");
    protected static string Scene => Application.loadedLevelName;
    protected static GDEUserDataData User => Main.Sington().GetUserData();
    protected static GDELevelDataData LevelData(int n) => Main.Sington().GetNowLevelData(n);
    protected static GDECarData Car(string key) { DictionaryExtensions.TryGetCustom(GDEDataManager.DataDictionary, key, out GDECarData c); return c; }
    protected static GDEItemData Item(string key) { DictionaryExtensions.TryGetCustom(GDEDataManager.DataDictionary, key, out GDEItemData c); return c; }
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static GameObject Obj(string name) => GameObject.Find(name);
    protected static bool Shown(string name) => Obj(name) != null;

    protected static void ToGarage()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        // With today's date already saved, the daily bonus window does not open on the way to
        // Garage.
        if (!PlayerPrefs.HasKey("DailyBonusDate")) PlayerPrefs.SetString("DailyBonusDate", DateTime.Now.ToString("yyyy-MM-dd"));
        Run("call Cover OnPlayer; wait 1.2");
        Assert.Equal("Garage", Scene);
    }

    protected static void ToLevel(int n = 1)
    {
        LevelData(n).isunlcok = true;
        // The level is unlocked in the data before the route Cover, Help, LevelSelect and the
        // chosen level, each wait covering one transition.
        Run("call Cover OnPlayer; wait 2.1; call Help OnLevel; wait 2.1; call LevelSelect Choose " + n + "; wait 1.2");
        Assert.Equal("ingameDay", Scene);
    }
}

// In a level: the rule, the bus, and the drives between the stops of Level1 (stops at z 45, 110, 175, final at 240).
public abstract class Level : Game
{
    protected static CarParkGameRule Rule => CarParkGameRule.instanse;
    protected static RCCCarControllerV2 Bus => Rule.userCar;
    protected const string FirstStop = "hold UpArrow 2.5; wait 3", NextStop = "hold UpArrow 3; wait 3.5";

    protected static void WinLevel1(Action beforeFinal = null)
    {
        // Each drive is followed by a wait at the stop; beforeFinal runs just before the last
        // drive to the final stop.
        Run(FirstStop + "; wait 5;" + NextStop + "; wait 6;" + NextStop + "; wait 6");
        beforeFinal?.Invoke();
        Run(NextStop + "; wait 5");
        Assert.True(Shown("WinNext"));
    }
}
