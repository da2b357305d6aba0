/*
 * Builds each scene in code when Host asks for it by name. Commands sets Scenes.Build as Host's
 * scene builder. Small public helpers make named objects, placed transforms, components, text,
 * images, buttons, bars and tween-tagged objects, and Prefabs uses them through using static. Each
 * scene method first adds its script, then passes that script's methods to Btn, so a click calls
 * straight into a component made earlier in the same method. Objects the scripts must find by
 * reference are stored in the scripts' public fields as they are built. Objects that start hidden
 * are created inactive.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Each scene as its scene file would hold it: plain objects with the components and inspector values the scripts read.
public static class Scenes
{
    public static void Build(string name)
    {
        // A name not listed here builds nothing.
        switch (name)
        {
            case "Cover": CoverScene(); break;
            case "Help": HelpScene(); break;
            case "Garage": GarageScene(); break;
            case "LevelSelect": LevelSelectScene(); break;
            case "Loading": Add<Loading>(Txt("Loading", null, "Loading...").gameObject); break;
            // Both ingame scenes share one builder. Night only changes the name of the light
            // object.
            case "ingameDay": case "ingameNight": IngameScene(name == "ingameNight"); break;
        }
    }

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // worldPositionStays is false, so a position set afterwards is local to the parent.
        if (parent != null) g.transform.SetParent(parent, false);
        // The object is deactivated only after it is parented, and its components are added to it
        // while inactive.
        if (!active) g.SetActive(false);
        return g;
    }

    public static Transform At(string name, Transform parent, float x, float y, float z)
    {
        var t = Obj(name, parent).transform;
        t.localPosition = new Vector3(x, y, z);
        return t;
    }

    public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    /// <summary>
    /// This overload lets a component stand in for its object, as in Add&lt;Toggle&gt;(someText).
    /// </summary>
    public static T Add<T>(Component c) where T : Component => c.gameObject.AddComponent<T>();

    public static Text Txt(string name, Transform parent, string text, bool active = true)
    {
        var t = Add<Text>(Obj(name, parent, active));
        t.text = text;
        return t;
    }

    /// <summary>
    /// A filled image starts completely full.
    /// </summary>
    public static Image Img(string name, Transform parent, bool filled = false)
    {
        var i = Add<Image>(Obj(name, parent));
        if (filled) { i.type = Image.Type.Filled; i.fillAmount = 1; }
        return i;
    }

    // A button: its label, its art and the Button; the click's handler lives on the script's object.
    public static Button Btn(string name, Transform parent, string label, UnityAction click = null)
    {
        var t = Txt(name, parent, label);
        Add<Image>(t.gameObject);
        var b = Add<Button>(t.gameObject);
        // Only buttons given a handler get a listener. Commands' "call X onClick" invokes these
        // listeners.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// Each button is named prefix plus label, for example PauseResume or FailRestart, and shows
    /// the label as its text.
    /// </summary>
    static void Btns(string prefix, Transform parent, params (string label, UnityAction click)[] buttons)
    {
        foreach (var b in buttons) Btn(prefix + b.label, parent, b.label, b.click);
    }

    /// <summary>
    /// Tags the component's object with a UITween name and returns the same component, so a call
    /// such as Tw(Txt(...), "ShowInfo") can be stored directly.
    /// </summary>
    public static T Tw<T>(T c, string tweenName) where T : Component
    {
        Add<UITween>(c.gameObject).tweenName = tweenName;
        return c;
    }

    public static GameObject Tw(GameObject g, string tweenName) => Tw(g.transform, tweenName).gameObject;

    // A bar: a filled Image driven by ImageSlot, with an optional filled max mark.
    public static ImageSlot Slot(string name, Transform parent, bool mark)
    {
        // Img sets the fill to 1. The fill is then reset to 0 so the bar starts empty, while the
        // max mark keeps its full fill.
        var img = Img(name, parent, true);
        var s = Add<ImageSlot>(img.gameObject);
        s.slot = img;
        img.fillAmount = 0;
        if (mark) s.maxMark = Img(name + "Max", img.transform, true);
        return s;
    }

    /// <summary>
    /// The marks are named prefix1 to prefixN and labelled in order. An inactive set hides each
    /// mark on its own.
    /// </summary>
    static GameObject[] Marks(string prefix, Transform parent, string[] labels, bool active = true)
    {
        var r = new GameObject[labels.Length];
        for (int i = 0; i < r.Length; i++) r[i] = Txt(prefix + (i + 1), parent, labels[i], active).gameObject;
        return r;
    }

    /// <summary>
    /// The three control names are shared by the cover's control choice and the ingame controls and
    /// pause marks, so index i means the same control everywhere.
    /// </summary>
    static readonly string[] CtrlNames = { "Arrow buttons", "Steering wheel", "Tilt" };

    static void CoverScene()
    {
        var cover = Tw(Obj("Cover"), "Cover");
        var c = Add<Cover>(cover);
        Txt("Title", cover.transform, "Bus Driver");
        Btn("PlayButton", cover.transform, "Play", c.OnPlayer);
        Btn("HelpButton", cover.transform, "Help", c.OnHelp);
        Btn("SettingButton", cover.transform, "Settings", c.OnSetting);
        // The settings panel starts inactive. Its toggles both start on.
        var set = Tw(Obj("Setting", null, false), "Setting").transform;
        c.sound = Add<Toggle>(Obj("Sound", set));
        c.music = Add<Toggle>(Obj("Music", set));
        c.sound.isOn = c.music.isOn = true;
        var cc = Add<CtrlChoose>(Obj("CtrlChoose", set));
        cc.controlTypes = Marks("Preview", cc.transform, CtrlNames);
        cc.yess = new GameObject[3];
        var choose = new UnityAction[] { cc.Choose1, cc.Choose2, cc.Choose3 };
        // Each control button gets a "(chosen)" child, stored in yess at the same index as its
        // Choose handler.
        for (int i = 0; i < 3; i++) cc.yess[i] = Txt("Chosen" + (i + 1), Btn("Ctrl" + (i + 1), cc.transform, CtrlNames[i], choose[i]).transform, "(chosen)").gameObject;
        Btn("CloseSetting", set, "Close", c.OnCloseSetting);
        // The exit dialog is a root Text object holding the ExitGame script and its three buttons.
        var exit = Add<ExitGame>(Txt("ExitGame", null, "Quit the game?"));
        Btn("ExitYes", exit.transform, "Yes", exit.Yes);
        Btn("ExitNo", exit.transform, "No", exit.No);
        Btn("MoreGames", exit.transform, "More games", exit.ShowMoreGame);
    }

    static void HelpScene()
    {
        var h = Tw(Obj("Help"), "Help").transform;
        // The help buttons call back into the HelpUI added to the same object.
        var ui = Add<HelpUI>(h);
        Txt("HelpText", h, "Drive the bus from stop to stop before the clock runs out, let the passengers on and off, then park at the final point.");
        Btn("BackButton", h, "Back", ui.OnBack);
        Btn("LevelButton", h, "Levels", ui.OnLevel);
    }

    static void LevelSelectScene()
    {
        var l = Add<LevelSelect>(Txt("LevelSelect", null, "Choose a level"));
        l.levelTexts = new Text[3];
        // The three level texts start empty.
        for (int i = 0; i < 3; i++) l.levelTexts[i] = Txt("Level" + (i + 1), l.transform, "");
    }

    static void GarageScene()
    {
        var pivot = At("CameraPivot", null, 0, 1, 0);
        // The camera sits 8 m behind a pivot 1 m up, at 2 m in total height.
        var cam = At("MainCamera", pivot, 0, 1, -8);
        Add<Camera>(cam);
        var space = Obj("BusSpace");
        Add<CameraSwitchControl>(space);

        var t = Obj("Garage").transform;
        var g = Add<Garage>(t);
        g.busSpace = space.transform;
        g.ccamera = cam;
        // The grey used for disabled items is also the colour for unchosen items.
        g.disableColor = new Color(0.5f, 0.5f, 0.5f, 1);
        g.enableColor = Color.white;
        g.itemChooseColor = Color.white;
        g.itemUnchooseColor = g.disableColor;
        g.motorNameText = Txt("CarName", t, "");
        g.carsName = new[] { "City Bus", "Coach", "Double Decker" };
        g.carsNameSprite = new[] { new Sprite(), new Sprite(), new Sprite() };
        g.carsNameImage = Img("CarNameImage", t);
        g.leftButton = Btn("Left", t, "<", g.OnLeft);
        g.leftImage = g.leftButton.GetComponent<Image>();
        g.rightButton = Btn("Right", t, ">", g.OnRight);
        g.rightImage = g.rightButton.GetComponent<Image>();
        var carLock = Tw(Obj("CarLock", t), "CarLock").transform;
        g.carNeedMoney = Txt("CarPrice", carLock, "");
        g.CarNeedRealMoneyText = Txt("CarRealPrice", carLock, "");
        Btn("BuyButton", carLock, "Buy", g.BuyCar);
        Btn("RealMoneyBuyButton", carLock, "Buy for real money", g.OnRealMoneyBuy);
        // Each maximum value goes with the bar built on the next line, and each bar has a max
        // mark.
        g.maxSpeedValue = 150;
        g.speedInfo = Slot("Speed", t, true);
        g.maxHandingValue = 100;
        g.handingInfo = Slot("Handling", t, true);
        g.levelFill = Img("LevelFill", t, true);
        var up = Tw(Obj("Upgrade", t), "Upgrade").transform;
        g.upgradeNeedMoney = Txt("UpgradePrice", up, "");
        g.fullyUpgradeNeedRealMoneyText = Txt("FullUpgradePrice", up, "");
        Btn("UpgradeButton", up, "Upgrade", g.UPgradeCar);
        Btn("FullUpgradeButton", up, "Full upgrade", g.OnFullyUpgrade);
        var paint = Btn("PaintButton", t, "Paint", g.PaintClick).transform;
        var wheel = Btn("WheelButton", t, "Tyres", g.WheelClick).transform;
        // Loads the item button objects registered by Prefabs, so Prefabs.Register must have run
        // before the Garage scene is built.
        g.paints = ItemList("PaintBanner", t, "ItemBuyButton/Paint");
        g.wheels = ItemList("WheelBanner", t, "ItemBuyButton/Tyre");
        // The play mask starts hidden, under the tween name playButtonMask.
        Tw(Txt("PlayButtonMask", t, "Collect the daily bonus first", false), "playButtonMask");
        Btn("PlayButton", t, "Play", g.Play);
        Btn("BackButton", t, "Back", g.OnBack);

        var check = Add<GarageUnlockCheck>(Obj("UnlockCheck", t));
        check.targetGarage = g;
        check.paintUnlockAvailable = Txt("PaintBadge", paint, "!").gameObject;
        check.tyreUnlockAvailable = Txt("TyreBadge", wheel, "!").gameObject;
        check.upgradeAvailable = Txt("UpgradeBadge", up, "!").gameObject;

        var coins = Txt("Coins", t, "");
        var c = Add<Coins>(coins.gameObject);
        c.text = coins;
        c.bg = Add<Image>(coins.gameObject);
        c.normalSprite = new Sprite();
        c.disableAddButtonSprite = new Sprite();
        c.addButton = Btn("AddCoins", coins.transform, "+", c.OnShop);
        c.addButtonImage = c.addButton.GetComponent<Image>();
        c.SocialButtons = Txt("Social", coins.transform, "Share").gameObject;

        var daily = Obj("Daily", t, false);
        var d = Add<DailyBonusCtrl>(daily);
        g.daily = daily;
        Txt("DailyTitle", daily.transform, "Daily bonus");
        // Seven day items pay 50 × day coins: day 1 pays 50 and day 7 pays 350. Each has a hidden
        // Got image.
        for (int i = 1; i <= 7; i++)
        {
            var item = Obj("Day" + i, daily.transform);
            Add<Animator>(item);
            var di = Add<DayItem>(item);
            di.day = Txt("Label", item.transform, "Day " + i);
            di.money = Txt("Money", item.transform, "");
            di.dayItemBg = Add<Image>(item);
            di.notGetBgSprite = new Sprite();
            di.hasGetBgSprite = new Sprite();
            di.image = Img("Coin", item.transform);
            di.hasImage = Img("Got", item.transform, true);
            // The Got image is created with the Img helper and then disabled right away.
            di.hasImage.enabled = false;
            di.coins = 50 * i;
            d.DayItems.Add(di);
        }
        Btn("CloseDaily", daily.transform, "OK", d.Close);
    }

    static ItemListCtrl ItemList(string name, Transform parent, string prefab)
    {
        var l = Add<ItemListCtrl>(Tw(Obj(name, parent), name));
        // The loaded object is cast to GameObject and its ItemBuyButton is used as the prefab. The
        // list's own transform is the parent root.
        l.buttonPrefab = ((GameObject)Resources.Load(prefab)).GetComponent<ItemBuyButton>();
        l.listRoot = l.transform;
        return l;
    }

    static void IngameScene(bool night)
    {
        Obj(night ? "NightLight" : "DayLight");
        var cam = Obj("MainCamera");
        Add<Camera>(cam);
        var rule = Add<CarParkGameRule>(Obj("GameRule"));
        // The follow camera is a SmoothFollow on the main camera object, and the player starts as
        // an empty, inactive object.
        rule.followCamera = Add<SmoothFollow>(cam);
        rule.player = Obj("Player", null, false);
        rule.trafficCtrlCenter = Add<TrafficCtrlCenter>(Obj("TrafficCtrlCenter"));
        // These names match the ArrowPositions children on every bus.
        rule.cameraList = new[] { "Camera1", "Camera2", "Camera3" };
        Add<SoundsStmosphere>(Obj("SoundsStmosphere"));
        Add<ParkingLotArrow>(Obj("ParkingLotArrow"));

        var t = Obj("UI").transform;
        var u = Add<CarParkUICtrl>(t);
        rule.uiCtrl = u;
        u.gameRule = rule;
        u.speedText = Txt("Speed", Tw(Obj("UIDashboard", t), "UIDashboard").transform, "0");
        u.gameTimeText = Txt("Time", t, "");
        u.needTimeText = Txt("NeedTime", t, "");
        u.goodText = Txt("Passengers", t, "");
        for (int i = 1; i <= 3; i++) Tw(Txt("ingameStar" + i, t, "*"), "ingameStar" + i);
        u.infoText = Tw(Txt("Info", t, "", false), "ShowInfo");
        Tw(Txt("OpenBusDoor", t, "Front door open", false), "OpenBusDoor");
        Tw(Txt("OpenBackDoor", t, "Back door open", false), "OpenBackDoor");
        u.skipButton = Btn("Skip", t, "Skip", rule.OnSkipButtonClick);
        // The skip button is created and then hidden.
        u.skipButton.gameObject.SetActive(false);
        var controls = Obj("Controls", t);
        u.controlButtonsRoot = controls.transform;
        u.ctrls = Marks("Ctrl", controls.transform, CtrlNames);
        // The CtrlChoose here uses the ingame control marks as its previews and the pause panel's
        // Chosen marks as its ticks.
        var cc = Add<CtrlChoose>(controls);
        cc.controlTypes = u.ctrls;
        Btn("PauseButton", t, "Pause", rule.ShowPause);
        Btn("CameraButton", t, "Camera", rule.CameraNextChange);
        // The menu, level-select and restart delegates are created once and shared by the pause,
        // fail and win panels.
        UnityAction menu = rule.OnMenu, select = rule.OnLevelSelect, restart = rule.OnReset;

        var p = Tw(Obj("Pause", t, false), "Pause").transform;
        u.pause = p.gameObject;
        Txt("PauseTitle", p, "Paused");
        cc.yess = Marks("Chosen", p, CtrlNames);
        Btns("Pause", p, ("Resume", rule.HidePause), ("Music", rule.ChangeMusic), ("Menu", menu), ("LevelSelect", select), ("Restart", restart));

        var f = Tw(Obj("Fail", t, false), "Fail").transform;
        u.fail = f.gameObject;
        Txt("FailTitle", f, "Level failed");
        Btns("Fail", f, ("Menu", menu), ("LevelSelect", select), ("Restart", restart));

        // The win panel uses the tween name win, and its button row uses winOver.
        var w = Tw(Obj("Win", t, false), "win").transform;
        u.win = w.gameObject;
        Txt("WinTitle", w, "Level complete!");
        for (int i = 1; i <= 3; i++) Tw(Txt("Star" + i, w, "*"), "Star" + i);
        u.starCountText = Txt("StarCount", w, "");
        u.starRatioText = Txt("StarRatio", w, "");
        u.starBonusText = Txt("StarBonus", w, "");
        u.timeCountText = Txt("TimeCount", w, "");
        u.timeRatioText = Txt("TimeRatio", w, "");
        u.timeBonusText = Txt("TimeBonus", w, "");
        u.goodCountText = Txt("GoodCount", w, "");
        u.goodRatioText = Txt("GoodRatio", w, "");
        u.goodBonusText = Txt("GoodBonus", w, "");
        u.totalBonus = Txt("TotalBonus", w, "");
        // The new-bus hint starts hidden under the tween name ToBuyNewCar.
        Tw(Txt("ToBuyNewCar", w, "You can afford a new bus!", false), "ToBuyNewCar");
        var over = Tw(Obj("WinOver", w), "winOver").transform;
        Btns("Win", over, ("Next", rule.OnNextLevel), ("Menu", menu), ("LevelSelect", select), ("Restart", restart));
        // The black mask is a plain Image placed last under the UI root.
        u.blackmask = Img("BlackMask", t).gameObject;
    }
}
