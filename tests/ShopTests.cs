/*
 * Checks the shop's ad buttons. Each test opens the shop from the garage, and the watched-ad
 * counters kept in PlayerPrefs still apply after Restart. The waiting button hides watching after
 * three rewards, while the no-wait button pays every ad and leaves those counters alone.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Game
{
    public ShopTests() => OpenShop();

    static void OpenShop()
    {
        ToGarage();
        Run("call Coins OnShop; wait 0.1");
    }

    [Fact]
    public void RewardAdWaitsAfterThreeAdsAlsoAfterRestart()
    {
        int rewards = 0;
        Find<WatchAdGetReward>().OnReward.AddListener(() => rewards++);
        Assert.True(Shown("WatchAd"));
        Assert.False(Shown("WaitAd"));
        Run("call WatchAd onClick; call WatchAd onClick; wait 0.6");   // the second within 0.5 s is dropped
        Assert.Equal(1, PlayerPrefs.GetInt("ShopCanWatchTimes"));
        Run("call WatchAd onClick; wait 0.6; call WatchAd onClick; wait 0.1");
        Assert.Equal(3, rewards);
        Assert.False(Shown("WatchAd"));
        // The third reward hides watching and starts a countdown shown as 09:59.
        Assert.Contains("WaitTime: \"09:59\"", Screen());
        Restart();
        OpenShop();
        Assert.True(Shown("WaitAd"));
        Assert.False(Shown("WatchAd"));
    }

    [Fact]
    public void RewardAdWaitEndsAtItsDeadline()
    {
        // With watching switched off and ShopLastReTime stored, reopening the shop after Restart
        // turns watching back on.
        PlayerPrefs.SetInt("ShopCanWatch", 0);
        PlayerPrefs.SetString("ShopLastReTime", "1000");
        Restart();
        OpenShop();
        Assert.True(Shown("WatchAd"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShopCanWatch"));
    }

    [Fact]
    public void NoRewardAdShowsTheNoAdButtons()
    {
        // With no reward ad ready, both watch buttons are hidden, and the no-ad button reports
        // that no video is available.
        SDKManager.RewardAdReady = false;
        Run("wait 0.1");
        Assert.False(Shown("WatchAd") || Shown("WatchAdNow"));
        Run("call NoAd onClick");
        Assert.Contains("No video available", Screen());
        Assert.True(Shown("NoAdNow"));
    }

    [Fact]
    public void NoWaitRewardAdPaysEachAd()
    {
        int rewards = 0;
        Find<WatchADsGetRewardNoWait>().OnReward.AddListener(() => rewards++);
        Run("call WatchAdNow onClick; call WatchAdNow onClick");
        Assert.Equal(1, rewards);                                      // the second within 0.5 s is dropped
        Run("wait 0.6; call WatchAdNow onClick");
        Assert.Equal(2, rewards);
        // Ads from the no-wait button leave the watch counter at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ShopCanWatchTimes"));
    }
}
