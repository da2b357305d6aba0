/*
 * Checks choosing a level on the level list, which the constructor's script reaches through the
 * cover and help screens. Level 2 starts in the day or night scene only once it is unlocked.
 */
using Xunit;

public class LevelSelectTests : Game
{
    public LevelSelectTests() => Run("call Cover OnPlayer; wait 2.1; call Help OnLevel; wait 2.1");

    [Theory]
    [InlineData(true, "ingameDay", "DayLight")]
    [InlineData(false, "ingameNight", "NightLight")]
    public void UnlockedLevelStarts(bool day, string scene, string light)
    {
        // The day flag picks both the scene that loads and the light that must be shown.
        User.isDayTime = day;
        LevelData(2).isunlcok = true;
        Run("call LevelSelect Choose 2; wait 1.2");
        Assert.Equal(scene, Scene);
        Assert.Equal(2, User.nowlevel);
        Assert.True(Shown("Level2(Clone)") && Shown(light));
    }

    [Fact]
    public void LockedLevelDoesNotStart()
    {
        Assert.Contains("Level 2  locked", Screen());
        Run("call LevelSelect Choose 2; wait 1.2");
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal(1, User.nowlevel);
    }
}
