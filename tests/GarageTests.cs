/*
 * Checks the Garage scene that ToGarage opens for each test, with 500 coins and Bus1 on show:
 * paging through the three cars, buying and upgrading with coins or paid purchases, choosing
 * paints and tyres, badges, the coin counter, the show-room camera and leaving. A second class
 * checks the daily bonus paid on the way in. Tests set coins or unlock flags straight on the game
 * data, then read both the data and the printed screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Game
{
    static Garage Garage => Find<Garage>();

    /// <summary>
    /// xUnit builds a new instance per test, so every test begins freshly in the Garage.
    /// </summary>
    public GarageTests() => ToGarage();

    [Fact]
    public void CarPagesShowTheDataPricesStatsAndLock()
    {
        var s = Run("wait 1; screen");
        Assert.Contains("CarName: \"City Bus\"", s);
        Assert.Contains("Speed fill 0.53", s);       // 80 of 150
        Assert.Contains("SpeedMax fill 0.67", s);    // 80 + 4 * 5
        Assert.Contains("UpgradePrice: \"100\"", s);
        Assert.Contains("Paint3", s);
        Assert.DoesNotContain("CarLock", s);
        s = Run("call Garage OnRight; wait 1; screen");
        Assert.Contains("CarName: \"Coach\"", s);
        Assert.Contains("CarPrice: \"2000\"", s);
        Assert.Contains("CarRealPrice: \"$1.99\"", s);
        Assert.Contains("Speed fill 0.60", s);
        Assert.DoesNotContain("Paint3", s);
    }

    [Fact]
    public void LeftAndRightStopAtTheEnds()
    {
        // On the first car the left button starts disabled, and OnLeft still leaves the index at
        // 0.
        Assert.False(Garage.leftButton.enabled);
        Run("call Garage OnLeft");
        Assert.Equal(0, Garage.nowCar);
        // Three cars give indexes 0 to 2, so the third OnRight changes nothing and the right
        // button turns off.
        Run("call Garage OnRight; call Garage OnRight; call Garage OnRight");
        Assert.Equal(2, Garage.nowCar);
        Assert.False(Garage.rightButton.enabled);
        Assert.True(Garage.leftButton.enabled);
        Assert.True(Garage.carShows[2].activeSelf);
        Assert.False(Garage.carShows[0].activeSelf);
        Run("call Garage OnLeft");
        Assert.Equal("Coach", Garage.motorNameText.text);
    }

    [Fact]
    public void BuyCarWithCoins()
    {
        User.money = 2500;
        Run("call Garage OnRight; call Garage BuyCar; wait 0.4");
        // Coach costs 2000, so 2500 coins leave 500 and the car is unlocked.
        Assert.Equal(500, User.money);
        Assert.True(Car("Bus2").isunlcok);
        Assert.False(Shown("CarLock"));
    }

    [Fact]
    public void BuyCarWithoutEnoughCashOffersTheShop()
    {
        Run("call Garage OnRight; call Garage BuyCar");
        Assert.Contains("Not enough cash", Screen());
        Assert.False(Car("Bus2").isunlcok);
        // The failed buy keeps the starting 500 coins; answering Yes to the notice opens the shop
        // window, not the AddCoins one.
        Assert.Equal(500, User.money);
        Run("call InfoWindow Yes; wait 0.1");
        Assert.True(Shown("PopShopWindow(Clone)"));
        Assert.False(Shown("AddCoins"));
    }

    [Fact]
    public void UpgradeCostsCoinsAndStopsAtMaxLevel()
    {
        User.money = 10000;
        Run("call Garage UPgradeCar; wait 1");
        Assert.Equal(1, Car("Bus1").currentLevel);
        // One upgrade costs 100 coins: 10000 becomes 9900 and the level bar reads 1 of 5, that is
        // 0.20.
        Assert.Equal(9900, User.money);
        Assert.Contains("LevelFill fill 0.20", Screen());
        Run("call Garage UPgradeCar; call Garage UPgradeCar; call Garage UPgradeCar; call Garage UPgradeCar; call Garage UPgradeCar; call Garage UPgradeCar; wait 0.4");
        // Of the six further calls only four are paid, levels 2 to 5 at 100 each, leaving 9500; at
        // level 5 the Upgrade button is gone and the extra calls cost nothing.
        Assert.Equal(5, Car("Bus1").currentLevel);
        Assert.Equal(9500, User.money);
        Assert.False(Shown("Upgrade"));
    }

    [Fact]
    public void UpgradeWithoutEnoughCashChangesNothing()
    {
        User.money = 99;
        Run("call Garage UPgradeCar");
        Assert.Equal(0, Car("Bus1").currentLevel);
        Assert.Contains("Not enough cash", Screen());
    }

    [Fact]
    public void RealMoneyBuyAndFullUpgradeUnpaidChangeNothing()
    {
        // With BillingPaid false, neither the full upgrade of Bus1 nor the real-money buy of Coach
        // changes the data.
        Run("call Garage OnFullyUpgrade; call Garage OnRight; call Garage OnRealMoneyBuy");
        Assert.Equal(0, Car("Bus1").currentLevel);
        Assert.False(Car("Bus2").isunlcok);
    }

    [Fact]
    public void PaidRealMoneyBuyUnlocksTheCar()
    {
        SDKManager.BillingPaid = true;
        Run("call Garage OnRight; call Garage OnRealMoneyBuy; wait 0.4");
        Assert.True(Car("Bus2").isunlcok);
        Assert.Equal(0, Car("Bus2").currentLevel);
        Assert.False(Shown("CarLock"));
    }

    [Fact]
    public void PaidFullUpgradeReachesMaxLevel()
    {
        SDKManager.BillingPaid = true;
        // The full upgrade still reaches level 5 after one coin upgrade, filling the bar to 1.00.
        Run("call Garage UPgradeCar; call Garage OnFullyUpgrade; wait 0.4");
        Assert.Equal(5, Car("Bus1").currentLevel);
        Assert.Contains("LevelFill fill 1.00", Screen());
        Assert.False(Shown("Upgrade"));
    }

    [Fact]
    public void PaintAndTyreTabsSwitchTheBanner()
    {
        Run("call Garage WheelClick; wait 0.4");
        Assert.True(Shown("Tyre2"));
        Assert.False(Shown("Paint2"));
        Assert.Equal(Garage.itemChooseColor, Obj("WheelButton").GetComponent<Image>().color);
        Assert.Equal(Garage.itemUnchooseColor, Obj("PaintButton").GetComponent<Image>().color);
        Run("call Garage PaintClick; wait 0.4");
        Assert.True(Shown("Paint2"));
        Assert.False(Shown("Tyre2"));
    }

    [Fact]
    public void LockedItemBoughtWithCoinsIsChosen()
    {
        Run("call Paint2 OnClick");
        // Paint2 costs 200, so buying it leaves 300 of the 500 coins and makes it the car's paint.
        Assert.Contains("PriceText: \"200\"", Screen());
        Run("call WatchAdToUnlockItem Buy; wait 0.1");
        Assert.Equal(300, User.money);
        Assert.True(Item("Bus1Paint2").isunlcok);
        Assert.Same(Item("Bus1Paint2"), Car("Bus1").nowpaint);
        Assert.False(Shown("WatchAdToUnlockItem"));
        Assert.True(Obj("Paint2").transform.Find("Selected").GetComponent<Image>().enabled);
        Assert.False(Obj("Paint1").transform.Find("Selected").GetComponent<Image>().enabled);
    }

    [Fact]
    public void OwnedItemIsChosenForFree()
    {
        Item("Bus1Tyre2").isunlcok = true;
        // The unlock flag is set straight on the data, then OnRight and OnLeft return to Bus1's
        // page before the owned Tyre2 is clicked; choosing it costs nothing.
        Run("call Garage WheelClick; wait 0.4; call Garage OnRight; call Garage OnLeft; call Tyre2 OnClick");
        Assert.Same(Item("Bus1Tyre2"), Car("Bus1").nowwheel);
        Assert.Equal(500, User.money);
        Run("call Tyre1 OnClick");
        Assert.Same(Item("Bus1Tyre1"), Car("Bus1").nowwheel);
    }

    [Fact]
    public void LockedItemUnlockedByWatchingAnAd()
    {
        // A ready rewarded ad unlocks and chooses Paint3 without touching the coins.
        Run("call Paint3 OnClick; call WatchAdToUnlockItem Watch");
        Assert.True(Item("Bus1Paint3").isunlcok);
        Assert.Same(Item("Bus1Paint3"), Car("Bus1").nowpaint);
        Assert.Equal(500, User.money);
    }

    [Fact]
    public void NoAdReadyKeepsTheItemLocked()
    {
        SDKManager.RewardAdReady = false;
        Run("call Paint3 OnClick; call WatchAdToUnlockItem Watch");
        Assert.False(Item("Bus1Paint3").isunlcok);
        Assert.Contains("No video available", Screen());
    }

    [Fact]
    public void LockedItemWithoutEnoughCoinsOffersAdAndShop()
    {
        User.money = 100;
        // Paint3 costs 400, more than the 100 coins, so the buy fails and the notice again leads
        // to the shop.
        Run("call Paint3 OnClick; call WatchAdToUnlockItem Buy");
        Assert.False(Item("Bus1Paint3").isunlcok);
        Assert.Equal(100, User.money);
        var s = Screen();
        Assert.Contains("Not enough cash", s);
        Assert.Contains("PriceText: \"400\"", s);
        Run("call InfoWindow Yes; wait 0.1");
        Assert.True(Shown("PopShopWindow(Clone)"));
    }

    [Fact]
    public void BadgesShowWhatTheCoinsCanBuy()
    {
        Run("wait 0.3");
        // At 500 coins all three badges show; at 250 only the paint badge does, so the tyre badge
        // needs more than 250 coins.
        Assert.True(Shown("PaintBadge") && Shown("TyreBadge") && Shown("UpgradeBadge"));
        User.money = 250;
        Run("wait 0.3");
        Assert.True(Shown("PaintBadge"));
        Assert.False(Shown("TyreBadge"));
        User.money = 5000;
        // On the locked Coach page even 5000 coins show no badge.
        Run("call Garage OnRight; wait 0.3");
        Assert.False(Shown("PaintBadge") || Shown("TyreBadge") || Shown("UpgradeBadge"));
    }

    [Fact]
    public void CoinsShowTheMoneyGroupedAndOpenTheShop()
    {
        User.money = 1234567;
        // The counter groups thousands with commas.
        Assert.Contains("Coins: \"1,234,567\"", Run("wait 0.6; screen"));
        Run("call Coins OnShop; wait 0.1");
        Assert.True(Shown("PopShopWindow(Clone)"));
        Assert.False(Shown("Social"));
    }

    [Fact]
    public void ShowRoomCameraMovesToTheCarsView()
    {
        // After switching to Coach and waiting 4 s, the main camera is expected near z -9 and the
        // pivot near y 2.
        Assert.Equal(3, Find<CameraSwitchControl>().carCameraList.Count);
        Run("call Garage OnRight; wait 4");
        Assert.InRange(Camera.main.transform.localPosition.z, -9.1f, -8.8f);
        Assert.InRange(Obj("CameraPivot").transform.localPosition.y, 1.9f, 2.1f);
    }

    [Fact]
    public void PlayTakesTheChosenCarToLevelSelect()
    {
        Car("Bus2").isunlcok = true;
        Run("call Garage OnRight; call Garage Play; wait 2.1");
        Assert.Equal("LevelSelect", Scene);
        // Play saves the shown car as the user's current car, and the chosen level then holds a
        // Bus2(Clone) object.
        Assert.Equal("Bus2", User.nowcar);
        Run("call LevelSelect Choose 1; wait 1.2");
        Assert.True(Shown("Bus2(Clone)"));
    }

    [Fact]
    public void BackGoesToCover()
    {
        Run("call Garage OnBack; wait 2.1");
        Assert.Equal("Cover", Scene);
    }
}

/// <summary>
/// Starts from Cover without ToGarage, so no bonus date is saved beforehand.
/// </summary>
public class DailyBonusTests : Game
{
    [Fact]
    public void DailyBonusPaysOncePerDay()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        Run("call Cover OnPlayer; wait 1.2");
        // With no saved bonus date the Daily window opens, and the play button stays masked until
        // the payout ends.
        Assert.True(Shown("Daily"));
        Assert.True(Shown("PlayButtonMask"));
        Run("wait 1.1");
        // Day one pays 50, so 500 becomes 550; after Restart on the same day nothing more is paid.
        Assert.Equal(550, User.money);
        Assert.False(Shown("PlayButtonMask"));
        Run("call Daily Close");
        Assert.False(Shown("Daily"));
        Restart();
        Run("call Cover OnPlayer; wait 2.5");
        Assert.False(Shown("Daily"));
        Assert.Equal(550, User.money);
    }

    [Fact]
    public void DailyBonusPaysTheNextDayAndMarksThoseBefore()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        // Yesterday's date with day 2 saved leads to day 3, which pays 150: 500 becomes 650.
        PlayerPrefs.SetString("DailyBonusDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("DailyBonusDay", 2);
        Run("call Cover OnPlayer; wait 2.5");
        Assert.Equal(650, User.money);
        Assert.Equal(3, PlayerPrefs.GetInt("DailyBonusDay"));
        Assert.Equal("TODAY", Obj("Day3").transform.Find("Label").GetComponent<Text>().text);
        // Day 3 is labelled TODAY, and earlier days show no money amount.
        Assert.Equal("", Obj("Day1").transform.Find("Money").GetComponent<Text>().text);
    }
}
