/*
 * Drives level 1 through scripted input and simulated time and checks its rules: boarding at
 * stops, the countdown and stars, winning and its pay, failing, pausing, cameras, walking off the
 * bus and a few scene props. Each Run script moves the game forward, and the tests then read state
 * through Rule, Bus and User or match the text that Screen returns. EditedLevelTests wraps the
 * scene builder so a level can be changed right after its day scene is built. SavedGameTests
 * checks that progress survives Restart.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Level
{
    /// <summary>
    /// Every test here starts inside the level, so the assertions read a freshly built bus,
    /// passenger list and clock.
    /// </summary>
    public LevelTests() => ToLevel();

    [Fact]
    public void StartBuildsTheLevelBusPassengersArrowCameraTipAndCounter()
    {
        Assert.True(Shown("Level1(Clone)"));
        Assert.Equal(Vector3.zero, Bus.transform.position);
        Assert.Equal(5, Rule.peopleList.Count);               // 3 + 2, none at the last stop
        Assert.Contains("Passengers: \"0/5\"", Screen());
        Assert.False(Shown("LastStop"));
        Assert.False(Shown("FinalPoint"));
        var arrow = Find<ParkingLotArrow>();
        Assert.Equal("Mission", arrow.mode);
        Assert.Equal("Stop1", arrow.target.name);
        Assert.Equal("Camera1", arrow.transform.parent.name);
        Assert.Same(Bus.transform.Find("CameraTarget"), Rule.followCamera.target);
        Assert.Equal("Camera1", Rule.followCamera.cameraName);
        // The tip is not shown at the start and appears only after two seconds of play.
        Assert.False(Shown("Tip1(Clone)"));
        Run("wait 2");
        Assert.True(Shown("Tip1(Clone)"));
    }

    [Fact]
    public void ClockCountsDownAndStarsDropAtTheNeedTimes()
    {
        var s = Screen();
        // The clock starts at 01:59, so after 100.5 s it reads 00:19, as checked below.
        Assert.Contains("Time: \"01:59\"", s);
        Assert.Contains("NeedTime: \"01:20\"", s);
        s = Run("wait 40.5; screen");
        // NeedTime does not just fall with the clock: 01:20 less 40.5 s would be 00:39, but it
        // reads 00:50 once the third star has dropped.
        Assert.Contains("NeedTime: \"00:50\"", s);
        Assert.DoesNotContain("ingameStar3", s);
        Assert.Contains("ingameStar2", s);
        s = Run("wait 60; screen");
        Assert.Contains("Time: \"00:19\"", s);
        // When both extra stars are gone, NeedTime stays at 00:00 while the main clock keeps
        // running.
        Assert.Contains("NeedTime: \"00:00\"", s);
        Assert.DoesNotContain("ingameStar", s);
    }

    [Fact]
    public void TimeOutShowsTheFailScreen()
    {
        // At 119 s the level has not failed yet, and by 120 s it has: the fail flag and the "Time
        // Out!" text come first.
        Run("wait 119");
        Assert.False(Rule.isFail);
        Run("wait 1");
        Assert.True(Rule.isFail);
        Assert.Contains("Info: \"Time Out!\"", Screen());
        Assert.False(Shown("Fail"));
        // The fail panel follows about a second later, with time frozen at scale 0 and the clock
        // clamped to 00:00.
        Run("wait 1.1");
        Assert.True(Shown("FailRestart"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Time: \"00:00\"", Screen());
    }

    [Fact]
    public void StopBoardsPassengersThenTheNextStopLetsThemOff()
    {
        Run(FirstStop);
        // Parking at Stop1 makes it the current mission and takes control away from the driver
        // while the doors are open.
        Assert.Same(Obj("Stop1").GetComponent<BusParkMission>(), Rule.currentParkingMission);
        Assert.False(Bus.canControl);
        var s = Screen();
        Assert.Contains("OpenBusDoor", s);
        Assert.Contains("Skip", s);
        float time = Rule.time;
        Run("wait 1");
        Assert.Equal(time, Rule.time);                          // the clock waits while boarding
        // Boarding takes under five seconds: three people get on, all three are queued to get off,
        // and the arrow moves on to Stop2.
        Run("wait 4");
        Assert.True(Bus.canControl);
        Assert.Contains("Passengers: \"3/5\"", Screen());
        Assert.Equal(3, Rule.busRoadInfo.getOffList.Count);
        Assert.Equal("Stop2", Find<ParkingLotArrow>().target.name);
        // At the next stop the three riders leave by the back door and the last two board, so the
        // count reaches 5/5 and getOffList holds the new two.
        Run(NextStop);
        Assert.Contains("OpenBackDoor", Screen());
        Run("wait 6");
        Assert.Contains("Passengers: \"5/5\"", Screen());
        Assert.Equal(2, Rule.busRoadInfo.getOffList.Count);
        // With every passenger picked up, the last-stop marker appears and the skip button goes
        // away.
        Assert.True(Shown("LastStop"));
        Assert.False(Shown("Skip"));
    }

    [Fact]
    public void SkipButtonFinishesBoardingAtOnce()
    {
        Run(FirstStop);
        Assert.True(Shown("Skip"));
        // Skipping ends the boarding in 0.8 s instead of about five, with the same three
        // passengers on board.
        Run("call GameRule OnSkipButtonClick; wait 0.8");
        Assert.True(Bus.canControl);
        Assert.Contains("Passengers: \"3/5\"", Screen());
        Assert.False(Shown("Skip"));
    }

    [Fact]
    public void LastStopThenFinalPointWinsAndPaysTheBonus()
    {
        // Three stops use up all missions, and only then do the final point and the arrow's
        // "Final" mode appear.
        Run(FirstStop + "; wait 5;" + NextStop + "; wait 6;" + NextStop + "; wait 6");
        Assert.Equal(0, Rule.missionCount);
        Assert.True(Shown("FinalPoint"));
        Assert.Equal("Final", Find<ParkingLotArrow>().mode);
        Run(NextStop);
        Assert.True(Rule.iswin);
        Run("wait 5");
        var s = Screen();
        // Each star pays 50, so three stars give 150. GoodBonus adds 500 and TimeBonus is the
        // whole seconds left. For example, 80 s left gives 650 + 80 = 730.
        Assert.Contains("StarCount: \"x3\"", s);
        Assert.Contains("StarBonus: \"150\"", s);
        Assert.Contains("GoodBonus: \"500\"", s);
        int timeBonus = (int)Rule.time;
        Assert.Contains("TimeBonus: \"" + timeBonus + "\"", s);
        Assert.Contains("TotalBonus: \"" + (650 + timeBonus) + "\"", s);
        // The total is added to the 500 coins already held, so 730 would leave 1230. The win also
        // stores the stars and unlocks level 2.
        Assert.Equal(500 + 650 + timeBonus, User.money);
        Assert.Equal(3, LevelData(1).nowStars);
        Assert.True(LevelData(2).isunlcok);
        Assert.True(Shown("WinNext"));
        // Going back through the garage shows the saved stars on the level list.
        Run("call GameRule OnLevelSelect; wait 1.2; call Garage Play; wait 2.1");
        s = Screen();
        Assert.Contains("Level 1  stars 3", s);
        Assert.Contains("Level 2  stars 0", s);
    }

    [Theory]
    [InlineData(60f, 0, "x2", 100)]
    [InlineData(100f, 3, "x0", 0)]
    public void WinPaysOnlyTheStarsAboveTheBest(float timeLeft, int best, string stars, int bonus)
    {
        // Stars are paid only above the stored best: with best 0 and 60 s left, two stars pay 100;
        // with best 3, even a full three-star run pays x0.
        LevelData(1).nowStars = best;
        WinLevel1(() => Rule.time = timeLeft);
        var s = Screen();
        Assert.Contains("StarCount: \"" + stars + "\"", s);
        Assert.Contains("StarBonus: \"" + bonus + "\"", s);
        // The stored best never falls; it becomes the larger of the old best and the stars earned.
        Assert.Equal(System.Math.Max(best, int.Parse(stars.Substring(1))), LevelData(1).nowStars);
    }

    [Fact]
    public void NextLevelsClockRuns()
    {
        WinLevel1();
        // Moving on goes through the garage with level 2 selected and time scale restored to 1.
        Run("call GameRule OnNextLevel; wait 1.2");
        Assert.Equal("Garage", Scene);
        Assert.Equal(2, User.nowlevel);
        Assert.Equal(1f, Time.timeScale);
        Run("call Garage Play; wait 2.1; call LevelSelect Choose 2; wait 1.2");
        float time = Rule.time;
        // Level 2's clock starts near 150 s and loses two seconds over a two-second wait.
        Assert.InRange(time, 149f, 150f);
        Run("wait 2");
        Assert.Equal(time - 2, Rule.time, 0.1f);
    }

    [Fact]
    public void NextLevelAfterTheLastLevelGoesToCover()
    {
        // With level 3 as the current level, "next" goes back to the cover, and the level number
        // stays 3.
        User.nowlevel = 3;
        Run("call GameRule OnNextLevel; wait 1.2");
        Assert.Equal("Cover", Scene);
        Assert.Equal(3, User.nowlevel);
    }

    [Fact]
    public void CameraButtonCyclesTheViews()
    {
        // Each press moves the view: Camera1, then Camera2 (the arrow is reparented too), then the
        // cockpit view, then Camera1 again.
        Run("call GameRule CameraNextChange");
        Assert.Equal("Camera2", Rule.followCamera.cameraName);
        Assert.Equal("Camera2", Find<ParkingLotArrow>().transform.parent.name);
        // The short wait lets the first-person switch hide the dashboard and show the cockpit.
        Run("call GameRule CameraNextChange; wait 0.4");
        Assert.True(Rule.followCamera.isFirstPerson);
        Assert.True(Shown("Cockpit"));
        Assert.False(Shown("UIDashboard"));
        Run("call GameRule CameraNextChange; wait 0.4");
        Assert.Equal("Camera1", Rule.followCamera.cameraName);
        Assert.True(Shown("UIDashboard"));
        Assert.False(Shown("Cockpit"));
    }

    [Fact]
    public void StopNearASpecialAreaIsViewedFromIt()
    {
        // After the first stop, driving ahead ends at a stop beside SpecialView, and the camera is
        // anchored there instead of following the bus.
        Run(FirstStop + "; wait 5;" + "hold UpArrow 3; wait 3.5");
        var special = Obj("SpecialView").transform;
        Assert.Same(special, Rule.followCamera.anchor);
        Assert.Equal(special.position, Rule.followCamera.transform.position);
        Run("call GameRule CameraNextChange");
        Assert.Equal(0, Rule.nowCameraIndex);                  // ignored while stopped
        // Once that stop's boarding is over, the anchor is released and the special-area list is
        // emptied.
        Run("wait 6");
        Assert.Null(Rule.followCamera.anchor);
        Assert.Empty(Rule.specialAreaList);
    }

    [Fact]
    public void PauseFreezesTheClockAndResumeRunsIt()
    {
        // While paused, neither the clock nor the bus moves over two seconds of waiting.
        Run("hold UpArrow 1; call GameRule ShowPause");
        float time = Rule.time;
        Vector3 at = Bus.transform.position;
        Run("wait 2");
        Assert.Equal(time, Rule.time);
        Assert.Equal(at, Bus.transform.position);
        Assert.True(Shown("PauseResume"));
        // Changing the music does not stop HidePause. About a second after it, the pause panel is
        // gone and the clock has run on past its paused value.
        Run("call GameRule ChangeMusic; call GameRule HidePause; wait 1.1");
        Assert.False(Shown("Pause"));
        Assert.True(Rule.time < time - 1);
    }

    [Fact]
    public void PauseIsIgnoredWhileStopped()
    {
        // A pause asked for while the doors are open is dropped: time keeps running and no panel
        // appears.
        Run(FirstStop + "; call GameRule ShowPause; wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause"));
    }

    [Theory]
    [InlineData("OnMenu", "Cover")]
    [InlineData("OnLevelSelect", "Garage")]
    [InlineData("OnReset", "ingameDay")]
    public void PauseMenuButtonsLeaveWithTimeRunning(string button, string scene)
    {
        // Each pause button passes through the Loading scene, and the scene it lands on runs at
        // normal speed.
        Run("call GameRule ShowPause; call GameRule " + button + "; wait 0.1");
        Assert.Equal("Loading", Scene);
        Run("wait 1.1");
        Assert.Equal(scene, Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LeaveAndRideTheBus()
    {
        // The C key puts the player beside the bus at (2, 0, 2), and the camera follows the player
        // while the bus stays still.
        Run("key C; wait 1");
        Assert.True(Rule.player.activeSelf);
        Assert.Equal(new Vector3(2, 0, 2), Rule.player.transform.position);
        Assert.Same(Rule.player.transform, Rule.followCamera.target);
        Run("hold UpArrow 1");
        Assert.Equal(0f, Bus.speed);
        // V boards only after the door trigger has been entered. Boarding hands the camera back to
        // the bus in the Camera2 view, and the bus can drive again.
        Run("call BusDoor OnTriggerExit; key V; wait 1");
        Assert.True(Rule.player.activeSelf);                    // away from the door
        Run("call BusDoor OnTriggerEnter; key V; wait 1");
        Assert.False(Rule.player.activeSelf);
        Assert.Same(Bus.transform, Rule.followCamera.target);
        Assert.Equal("Camera2", Rule.followCamera.cameraName);
        Run("hold UpArrow 1");
        Assert.True(Bus.speed > 20);
    }

    [Fact]
    public void ReverseSpeedIsLimited()
    {
        // Five seconds in reverse move the bus below z = 0 but hold its speed to about 45–56.
        // Driving forward after that goes past 85.
        Run("hold DownArrow 5");
        Assert.True(Bus.transform.position.z < 0);
        Assert.InRange(Bus.speed, 45f, 56f);
        Run("wait 4; hold UpArrow 5");
        Assert.True(Bus.speed > 85);
    }

    [Fact]
    public void SpeedDisplayShowsKmPerHour()
    {
        // One second of throttle gives about 27–30, and the dial text matches the bus speed within
        // 1.5.
        Run("hold UpArrow 1");
        Assert.InRange(Bus.speed, 27f, 30f);
        Assert.Equal(Bus.speed, float.Parse(Find<CarParkUICtrl>().speedText.text), 1.5f);
        Assert.DoesNotContain("Rpm fill 0.00", Screen());
    }

    [Fact]
    public void ColorDoorLoopsThroughItsColours()
    {
        var mat = Obj("StationDoor").GetComponent<Renderer>().material;
        // Fifty-four samples 0.03 s apart cover 1.62 s, enough for two passes through the colours.
        var seen = new Color[54];
        for (int i = 0; i < 54; i++) { Run("wait 0.03"); seen[i] = mat.color; }
        // Near sums the red, green and blue differences and ignores alpha, so the halved alpha of
        // c * 0.5 does not matter.
        bool Near(Color a, Color b) => System.Math.Abs(a.r - b.r) + System.Math.Abs(a.g - b.g) + System.Math.Abs(a.b - b.b) < 0.02f;
        foreach (var c in new[] { Color.red, Color.green, Color.yellow })
            Assert.Contains(seen, x => Near(x, c * 0.5f));
        for (int i = 0; i < 27; i++) Assert.True(Near(seen[i], seen[i + 27]));   // 0.9 s loop
    }

    [Fact]
    public void LampLightFollowsVisibility()
    {
        // The lamp's projector is on only while the lamp is visible to a camera.
        var light = Obj("LampLight").GetComponent<Projector>();
        Assert.False(light.enabled);
        Run("call StreetLamp OnBecameVisible");
        Assert.True(light.enabled);
        Run("call StreetLamp OnBecameInvisible");
        Assert.False(light.enabled);
    }

    [Fact]
    public void TransformInfoRestoresASavedPose()
    {
        var info = new TransformInfo();
        Run("hold UpArrow 1; wait 3");
        // The saved pose is taken after driving straight ahead, so the expected yaw is 0. Loading
        // it undoes both the move and the 90° turn.
        info.SaveInfo(Bus.transform);
        Vector3 at = Bus.transform.position;
        Run("move Bus1(Clone) 5 0 -5");
        Bus.transform.rotation = Quaternion.Euler(0, 90, 0);
        info.LoadInfo(Bus.transform);
        Assert.Equal(at, Bus.transform.position);
        Assert.Equal(0f, Bus.transform.eulerAngles.y, 3);
    }
}

// Levels as a designer may set them up otherwise: in the editor, or with a shorter data file.
public class EditedLevelTests : Level
{
    static void ToEditedLevel(System.Action<CarParkGameRule> edit)
    {
        var build = Host.SceneBuilder;
        Host.SceneBuilder = n => { build(n); if (n == "ingameDay") edit(Obj("GameRule").GetComponent<CarParkGameRule>()); };
        ToLevel();
    }

    [Fact]
    public void LevelWithoutAnArrowStartsAndIsWon()
    {
        // With the arrow switched off, the level still counts passengers, sets up the camera and
        // can be won.
        ToEditedLevel(r => Obj("ParkingLotArrow").SetActive(false));
        Assert.Contains("Passengers: \"0/5\"", Screen());
        Assert.Equal("Camera1", Rule.followCamera.cameraName);
        Assert.False(Shown("FinalPoint"));
        WinLevel1();
    }

    [Fact]
    public void EditorLevelStartsAndItsClockCountsUp()
    {
        // An editor level with its own LevelCreator builds the same five passengers, but its clock
        // counts up.
        ToEditedLevel(r => { r.EditorLevel = true; r.levelCreator = ((GameObject)Object.Instantiate(Resources.Load("Level/Level1"))).GetComponent<LevelCreator>(); });
        Assert.Equal(5, Rule.peopleList.Count);
        float time = Rule.time;
        Run("wait 2");
        Assert.Equal(time + 2, Rule.time, 0.1f);
    }

    [Fact]
    public void WinningTheLastLevelStillPays()
    {
        // Dropping every line that names "Level2" from the data makes level 1 the last level. The
        // level is then reloaded, with 1.2 s to finish loading.
        var lines = Resources.Load<TextAsset>("gde_data").text.Split('\n');
        GameDataEditor.GDEDataManager.Init(string.Join("\n", System.Array.FindAll(lines, l => !l.Contains("\"Level2\""))));
        CarParkGameRule.LoadCurrentLevel();
        Run("wait 1.2");
        WinLevel1();
        Assert.True(User.money > 1000);
        // The win still pays: the coins pass 1000, and the total shown is the coins less the 500
        // held before.
        Assert.Contains("TotalBonus: \"" + (User.money - 500) + "\"", Screen());
    }
}

public class SavedGameTests : Level
{
    [Fact]
    public void GameDataIsKeptAcrossRestart()
    {
        // The script sets the FristTime flag, then closes the daily panel, upgrades the car and
        // unlocks Paint2 before winning level 1.
        PlayerPrefs.SetInt("FristTime", 1);
        Run("call Cover OnPlayer; wait 2.5; call Daily Close; call Garage UPgradeCar; call Paint2 OnClick; call WatchAdToUnlockItem Buy");
        Run("call Garage Play; wait 2.1; call LevelSelect Choose 1; wait 1.2");
        WinLevel1();
        int coins = User.money;
        // After Restart, the coins, level fill, selected paint and level stars must all read back
        // the same.
        Restart();
        var garage = Run("call Cover OnPlayer; wait 1.2; screen");
        Assert.Contains("Coins: \"" + coins + "\"", garage);
        Assert.Contains("LevelFill fill 0.20", garage);
        Assert.Contains("Paint2: \"Paint\"\n      Selected fill 1.00", garage);
        var levels = Run("call Garage Play; wait 2.1; screen");
        Assert.Contains("Level 1  stars 3", levels);
        Assert.Contains("Level 2  stars 0", levels);
    }
}
