/*
 * Runs the vehicle selection screen. Start reads every "Car" schema entry, instantiates each
 * preview from Resources under busSpace, registers its camera info and selects the user's current
 * car. FreashPage redraws everything for nowCar: arrows, name, preview, lock banner, paint and
 * wheel lists, prices, stat bars and level fill. Cars are bought or upgraded with in-game money
 * directly, or with real money through SDKManager.BillItem. Paint and wheel choices arrive as
 * ChangeColor and ChangeWheel notifications and are written onto the current car's data.
 */
using UnityEngine;

using GameDataEditor;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Garage : SDKComponent
{
	/// <summary>
	/// cars and carShows are filled in the same order, so nowCar indexes both. carsName and
	/// carsNameSprite must follow that order too.
	/// </summary>
	public List<GDECarData> cars = new List<GDECarData> ();
	public int nowCar;
	public List<GameObject> carShows = new List<GameObject> ();
	public Transform busSpace;
	public Transform ccamera;
	public Button rightButton;
	public Button leftButton;
	public Image rightImage;
	public Image leftImage;
	public Color disableColor;
	public Color enableColor;
	public Text carNeedMoney;
    public Text CarNeedRealMoneyText;

	public float maxSpeedValue;
	public ImageSlot speedInfo;
	public float maxHandingValue;
	public ImageSlot handingInfo;
	public Image levelFill;
	public Text upgradeNeedMoney;
    public Text fullyUpgradeNeedRealMoneyText;
	public ItemListCtrl paints;
	public ItemListCtrl wheels;
	bool isnowPageLock;

	public GameObject daily;
    public string[] carsName;


    public Text motorNameText;


    public Sprite[] carsNameSprite;
    public Image carsNameImage;

    public Color itemChooseColor;
    public Color itemUnchooseColor;

    public bool unlockEveryThing;

    #region Init
    // Use this for initialization
    void Start()
    {
		List<string> list = Main.Sington ().GetKeysBySchema ("Car");
		for (int i = 0; i < list.Count; i++) {
			GDECarData data;
			GDEDataManager.DataDictionary.TryGetCustom (list [i], out data);
			cars.Add (data);
		}
        if (busSpace.GetComponent<CameraSwitchControl>())
            busSpace.GetComponent<CameraSwitchControl>().carCameraList.Clear();
        for (int i = 0; i < cars.Count; i++)
        {
			GameObject obj = (GameObject)Instantiate (Resources.Load ("ShowBus/" + cars [i].toshow));
            // Setting parent keeps the world pose, so the prefab's own local pose is saved first
            // and reapplied afterwards. This puts the preview at its prefab offset relative to
            // busSpace.
            Vector3 localPos = obj.transform.localPosition;
            Vector3 localEulerAngles = obj.transform.localRotation.eulerAngles;
            obj.transform.parent = busSpace;
            if(obj.GetComponent<ShowCarCameraInfo>() && busSpace.GetComponent<CameraSwitchControl>())
                busSpace.GetComponent<CameraSwitchControl>().carCameraList.Add(obj.GetComponent<ShowCarCameraInfo>());
            obj.transform.localPosition = localPos;
            obj.transform.localRotation = Quaternion.Euler(localEulerAngles);
            carShows.Add(obj);
            // nowCar stays 0 when no car's key matches the saved current car.
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }
            if (!DailyBonusCtrl.IsGot())
            {
                daily.SetActive(true);
                UITween.ShowTween("playButtonMask");
            }
        }
        FreashPage();
        PaintClick();
        isnowPageLock = false;
        UITween.SetTweenHide("CarLock");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
    }

    public void Play()
    {
		// The shown car's key is stored as the user's current car before level select loads.
		Main.Sington ().GetUserData ().nowcar = GetNowCar().Key;
        ChangeScene.StartChange("LevelSelect", 2);
    }
    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }
    void ChangeColor(NotificationCenter.Notification note)
    {
		// The sender is cast to ItemBuyButton, and its data becomes the current car's paint.
		// FreashPartyBusSurface is then posted so the preview can redraw.
		GetNowCar ().nowpaint = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
		MasterAudio.PlaySound("Paint");
    }
    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = ((ItemBuyButton)note.sender).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        MasterAudio.PlaySound("WheelUpdate");
    }
	public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }
    #endregion

    #region Fresh
    void FreashPage()
    {
        // The arrows do not wrap; each is disabled and tinted at its end of the list.
        if (nowCar == 0)
        {
            leftButton.enabled = false;
            leftImage.color = disableColor;
        }
        else
        {
            leftButton.enabled = true;
            leftImage.color = enableColor;
        }
        if (nowCar == cars.Count - 1)
        {
            rightButton.enabled = false;
            rightImage.color = disableColor;
        }
        else
        {
            rightButton.enabled = true;
            rightImage.color = enableColor;
        }
        if (motorNameText != null)
        {
            motorNameText.text = carsName[nowCar];
        }

        if (carsNameImage != null)
        {
            carsNameImage.sprite = carsNameSprite[nowCar];
            carsNameImage.SetNativeSize();

        }
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].SetActive(false);
        }
        carShows[nowCar].SetActive(true);
        // isnowPageLock records whether the CarLock tween is shown, so show and hide run only when
        // the lock state changes between pages.
        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            if (!isnowPageLock)
            {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
        }
        paints.CreatList(cars[nowCar].paint_list);
        wheels.CreatList(cars[nowCar].wheel_list);
        carNeedMoney.text = string.Empty + cars[nowCar].money;
        CarNeedRealMoneyText.text = "$" + GetNowCar().realmoney;

        upgradeNeedMoney.text = string.Empty + GetNowCar().upgradeMoney;
        fullyUpgradeNeedRealMoneyText.text = "$" + GetNowCar().fullyUpgradePrice;
        // A stat at a level is its base plus the per-level add times the level. For example,
        // maxSpeed 100, speedAdd 5, maxLevel 4 and currentLevel 2 give a bar max of 120 and a
        // current value of 110.
        float maxSpeed = GetNowCar().maxSpeed + GetNowCar().speedAdd * GetNowCar().maxLevel;
        float currentSpeed = GetNowCar().maxSpeed + GetNowCar().speedAdd * GetNowCar().currentLevel;
        speedInfo.Init(maxSpeedValue, maxSpeed);
        speedInfo.FreshInfo(currentSpeed);
        float maxHanding = GetNowCar().maxHanding + GetNowCar().handingAdd * GetNowCar().maxLevel;
        float currentHanding = GetNowCar().maxHanding + GetNowCar().handingAdd * GetNowCar().currentLevel;
        handingInfo.Init(maxHandingValue, maxHanding);
        handingInfo.FreshInfo(currentHanding);
        // The float cast avoids integer division; level 2 of 4 fills 0.5.
        levelFill.fillAmount = (float)GetNowCar().currentLevel / GetNowCar().maxLevel;
        if (GetNowCar().currentLevel >= GetNowCar().maxLevel)
        {
            UITween.HideTween("Upgrade");
        }
        else
        {
            UITween.ShowTween("Upgrade");
        }
    }

    /// <summary>
    /// BuySucceeded below treats a completed purchase as an unlock when the current car is locked,
    /// and as a full upgrade otherwise.
    /// </summary>
    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, GetNowCar().payKey);

    }
	

	public void UPgradeCar(){
		WatchAdToUnlockItem.Close ();
		// Upgrading stops at maxLevel, and FreashPage hides the Upgrade tween there.
		if (GetNowCar ().currentLevel < GetNowCar ().maxLevel) {
			UPgradeCarYes();
		}
	}
	void UPgradeCarYes(){
		// Money is checked and then deducted. On a shortage, an info window is opened with
		// "GoShop" as its action name.
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].upgradeMoney) {
			Main.Sington ().GetUserData ().money -= cars [nowCar].upgradeMoney;
			GetNowCar ().currentLevel++;
			FreashPage ();
			MasterAudio.PlaySound ("upgrade");
		} else {
			InfoWindowsCtrl.AddInfo (this.gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);
		}
	}

    public void OnFullyUpgrade()
    {
        WatchAdToUnlockItem.Close();
        // A full upgrade is only billed for an unlocked car. That keeps the unlock branch in
        // BuySucceeded from catching it.
        if (GetNowCar().isunlcok)
        {
            SDKManager.Instance().BillItem(this, GetNowCar().fullyUpgradePurchaseID);
        }
    }

    public override void BuySucceeded()
    {
        // A locked car means the purchase was an unlock. With unlockEveryThing set, every paint
        // and wheel of that car is unlocked as well.
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            if(unlockEveryThing)
            {
                UnloclAllCarComponent();
            }
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            MasterAudio.PlaySound("Buy");

        }
        else
            FullUpgradeSuccess();

        FreashPage();
    }
    public void OnAdNoAvailable()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true);
    }
    public void UnloclAllCarComponent()
    {
        for (int i = 0; i < GetNowCar().paint_list.Count; i++)
            GetNowCar().paint_list[i].isunlcok = true;
        for (int i = 0; i < GetNowCar().wheel_list.Count; i++)
            GetNowCar().wheel_list[i].isunlcok = true;
    }
    public void FullUpgradeSuccess()
    {
        // The full-upgrade purchase raises the car straight to its top level.
        GetNowCar().currentLevel = GetNowCar().maxLevel;
        MasterAudio.PlaySound("upgrade");
        FreashPage();
    }
    

	public void BuyCar(){
		BuyCarYes ();
	}
	void BuyCarYes(){
		// Follows the same pattern as upgrading: deduct the car's price, unlock it, redraw the
		// page.
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].money) {
			Main.Sington ().GetUserData ().money -= cars [nowCar].money;
			cars [nowCar].isunlcok = true;
			FreashPage ();
			MasterAudio.PlaySound ("Buy");
		} else {
			InfoWindowsCtrl.AddInfo (this.gameObject, "Not enough cash!\nDo you want to buy some?", "GoShop", false);
		}
	}

	void GoShop(){
		// Opens the same pop-up shop as Coins.OnShop, using the scene's Coins object. Nothing
		// happens when the scene has no Coins.
		var coins = FindObjectOfType<Coins> ();
		if (coins) {
			coins.SocialButtons.SetActive(false);
			coins.addButton.gameObject.SetActive(false);
			GameObject thePopShop = coins.popShop;
			if (thePopShop == null) {
				thePopShop = (GameObject)Instantiate (Resources.Load ("PopShopWin/PopShopWindow"));
				thePopShop.transform.GetComponent<Canvas> ().sortingOrder = 4;
			}
			else
				thePopShop.SetActive(true);
		}
	}
    #endregion
    #region API
    public void OnLeft()
    {
        WatchAdToUnlockItem.Close();
        // The index is clamped to 0 through cars.Count − 1 here and in OnRight, in addition to the
        // arrows being disabled at the ends.
        nowCar--;
        if (nowCar < 0)
            nowCar = 0;
        FreashPage();
    }
    public void OnRight()
    {
        WatchAdToUnlockItem.Close();
        nowCar++;
        if (nowCar == cars.Count)
            nowCar--;
        FreashPage();
    }
    /// <summary>
    /// The paint and wheel tabs exclude each other: one banner shows, the other hides, and the
    /// buttons found by the names "PaintButton" and "WheelButton" are tinted. Start calls
    /// PaintClick, so the paint tab opens first.
    /// </summary>
    public void PaintClick()
    {
        WatchAdToUnlockItem.Close();
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        GameObject.Find("PaintButton").GetComponent<Image>().color = itemChooseColor;
        GameObject.Find("WheelButton").GetComponent<Image>().color = itemUnchooseColor;
    }
    public void WheelClick()
    {
        WatchAdToUnlockItem.Close();
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        GameObject.Find("WheelButton").GetComponent<Image>().color = itemChooseColor;
        GameObject.Find("PaintButton").GetComponent<Image>().color = itemUnchooseColor;
    }
    #endregion
    #region Update
    void Update()
    {

    }
    #endregion
}
