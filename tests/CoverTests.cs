/*
 * Drives the title scene through text commands and checks the settings panel, saved sound, music
 * and control choices, the help and play transitions and the exit dialog. Each test runs on the
 * prefs file Game gives it, and Restart starts the game again on that same file, which is how
 * these tests see what was saved.
 */
using UnityEngine;
using Xunit;

public class CoverTests : Game
{
    [Theory]
    [InlineData(0f, "[off]")]
    [InlineData(0.5f, "[on]")]
    public void SoundToggleStartsFromSavedVolume_OnlyZeroIsOff(float volume, string shown)
    {
        // A saved volume of 0 shows the sound toggle off, and any other value, such as 0.5, shows
        // it on.
        PlayerPrefs.SetFloat("MixerVolume", volume);
        Restart();
        Assert.Contains("Sound " + shown, Run("wait 0.1; call Cover OnSetting; screen"));
    }

    [Fact]
    public void SoundAndMusicTogglesAreKeptAcrossRestart()
    {
        Run("call Cover OnSound false; call Cover OnMusic false");
        Restart();
        var s = Run("wait 0.1; call Cover OnSetting; screen");
        Assert.Contains("Sound [off]", s);
        Assert.Contains("Music [off]", s);
        // Turning music back on is expected to store a MusicVolume of exactly 1.
        Run("call Cover OnMusic true");
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
    }

    [Fact]
    public void SettingsButtonOpensAndClosesThePanel()
    {
        Run("call Cover OnSetting; wait 0.1");
        Assert.True(Shown("Setting"));
        Run("call Cover OnSetting; wait 0.4");
        Assert.False(Shown("Setting"));
    }

    [Fact]
    public void SettingsOpensAgainAfterClose()
    {
        Run("call Cover OnSetting; wait 0.1; call Cover OnCloseSetting; wait 0.4");
        Assert.False(Shown("Setting"));
        Run("call Cover OnSetting; wait 0.4");
        Assert.True(Shown("Setting"));
    }

    [Fact]
    public void ControlSchemeChoiceIsSavedAndUsedInTheLevel()
    {
        var s = Run("call Cover OnSetting; wait 0.1; call CtrlChoose Choose3; screen");
        // Choose3 stores 2, so the saved scheme is the zero-based index of the chosen button.
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.Contains("Chosen3", s);
        Assert.DoesNotContain("Chosen1", s);
        Assert.Contains("Preview3", s);
        ToLevel();
        Assert.Contains("Ctrl3: \"Tilt\"", Screen());
        Assert.False(Shown("Ctrl1"));
    }

    [Fact]
    public void FirstTimeTheControlChooserSavesSchemeOne()
    {
        Assert.False(PlayerPrefs.HasKey("CtrlType"));
        Run("call Cover OnSetting; wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType", -1));
        Assert.True(Shown("Chosen1"));
    }

    [Fact]
    public void HelpButtonOpensHelp()
    {
        // At 1.9 s the scene is still Cover and by 2.1 s it is Help, so the change lands between
        // the two.
        Run("call Cover OnHelp; wait 1.9");
        Assert.Equal("Cover", Scene);
        Run("wait 0.2");
        Assert.Equal("Help", Scene);
        Assert.True(Shown("HelpText"));
    }

    [Fact]
    public void PlayGoesToHelpTheFirstTimeThenToGarageViaLoading()
    {
        // On a fresh prefs file Play leads to Help; after Restart on the same file it goes through
        // Loading to Garage within about a second, so the first visit is remembered in the prefs.
        Run("call Cover OnPlayer; wait 2.1");
        Assert.Equal("Help", Scene);
        Restart();
        Run("call Cover OnPlayer; wait 0.1");
        Assert.Equal("Loading", Scene);
        Run("wait 1");
        Assert.Equal("Garage", Scene);
    }

    [Theory]
    [InlineData("No", false)]
    [InlineData("Yes", true)]
    public void ExitDialog(string answer, bool quits)
    {
        Run("call ExitGame " + answer + "; wait 0.1");
        // Yes requests quitting and leaves the ExitGame dialog shown; No does neither.
        Assert.Equal(quits, Host.QuitRequested);
        Assert.Equal(quits, Shown("ExitGame"));
    }

    [Theory]
    [InlineData("OnBack", "Cover")]
    [InlineData("OnLevel", "LevelSelect")]
    public void HelpLeavesTo(string button, string scene)
    {
        Run("call Cover OnHelp; wait 2.1; call Help " + button + "; wait 2.1");
        Assert.Equal(scene, Scene);
    }
}
