/*
 * Builds each object the game loads from Resources in code and registers it with Host under its
 * Resources path: the passenger, two shop item buttons, the tips, the shop window, and for each n
 * from 1 to 3 a level layout, a bus and a show-room camera setting. Objects are made with the
 * Scenes helpers, so the child names and layout are exactly what the scripts look up. The one
 * passenger object is both registered and given to every level's people loader. Level spacing is
 * set by the stop loop in Level.
 */
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

// The prefabs the scripts load from Resources, built in code and registered by path (call inside Host.Build).
public static class Prefabs
{
    public static void Register()
    {
        var passenger = Obj("Passenger");
        Add<Animator>(passenger);
        Add<DancePeople>(passenger);
        Host.Register("Passenger", passenger);
        Host.Register("ItemBuyButton/Paint", ItemButton("Paint", ItemBuyButton.ItemType.paint));
        Host.Register("ItemBuyButton/Tyre", ItemButton("Tyre", ItemBuyButton.ItemType.wheel));
        // Registers paths such as Level/Level1, Bus/Bus1 and ShowBus/Bus1 for n = 1, 2, 3.
        for (int n = 1; n <= 3; n++)
        {
            Host.Register("Level/Level" + n, Level(n, passenger));
            Host.Register("Bus/Bus" + n, Bus(n));
            var show = Add<ShowCarCameraInfo>(Obj("ShowBus" + n));
            // Larger buses get a higher, farther camera: n = 1 gives height 1.5 and distance -8,
            // and n = 3 gives 2.5 and -10.
            show.cameraTargetHight = 1 + 0.5f * n;
            show.cameraDistance = -7 - n;
            Host.Register("ShowBus/Bus" + n, show.gameObject);
        }
        // The tips have no parent, so each is registered as its own root object.
        Host.Register("Tip1", Txt("Tip1", null, "Hold the UP arrow to drive to the bus stop the arrow shows, then stop inside it.").gameObject);
        Host.Register("Tip1-2", Txt("Tip1-2", null, "Passengers who boarded leave at the next stop.").gameObject);
        Host.Register("Tip2", Txt("Tip2", null, "Press the camera button to change the view.").gameObject);
        Host.Register("PopShopWin/PopShopWindow", Shop());
    }

    static GameObject ItemButton(string name, ItemBuyButton.ItemType type)
    {
        // The item button is a Text object named after the item. Its Image, colour swatch, lock,
        // price and frames all hang under it.
        var g = Txt(name, null, name).gameObject;
        var b = Add<ItemBuyButton>(g);
        b.type = type;
        b.button = Add<Image>(g);
        b.paintColor = Img("Color", g.transform);
        b.carlock = Img("Lock", g.transform);
        Add<Text>(b.carlock.gameObject).text = "locked";
        b.needmoney = Txt("Price", b.carlock.transform, "");
        // The selection frame is a filled Image and starts hidden. The plain frame is the only
        // entry in unSelectFrame.
        b.selectedFrame = new[] { Img("Selected", g.transform, true) };
        b.selectedFrame[0].enabled = false;
        b.unSelectFrame = new[] { Img("Frame", g.transform) };
        return g;
    }

    static GameObject Bus(int n)
    {
        var b = Obj("Bus" + n);
        Add<Rigidbody>(b);
        Add<RCCCarControllerV2>(b);
        Add<VehicleController>(b);
        // The door trigger sits at (2, 0, 2), the same local spot as the first boarding point, and
        // points back to its bus.
        Add<GoUpTriger>(At("BusDoor", b.transform, 2, 0, 2)).car = b;
        var road = Add<BusRoadInfo>(Obj("RoadInfo", b.transform));
        // Riders board through three points ending near the bus middle. They leave through three
        // points running backwards and out to the side.
        road.getInPoints = new[] { At("GetIn1", road.transform, 2, 0, 2), At("GetIn2", road.transform, 1.2f, 0, 2), At("GetIn3", road.transform, 0, 0, 1) };
        road.getOffPoints = new[] { At("GetOff1", road.transform, 0, 0, -1), At("GetOff2", road.transform, 1.2f, 0, -2), At("GetOff3", road.transform, 3, 0, -2) };
        var arrows = Add<ArrowPositionList>(Obj("ArrowPositions", b.transform));
        // The children are named Camera1 to Camera3, matching the ingame cameraList, because
        // ArrowPositionList finds the arrow's spot by camera name.
        arrows.positions = new[] { At("Camera1", arrows.transform, 0, 4, 6), At("Camera2", arrows.transform, 0, 6, 8), At("Camera3", arrows.transform, 0, 2.5f, 4) };
        At("CameraTarget", b.transform, 0, 2, 0);
        var dash = Add<VehicleDetailControl>(Obj("Dashboard", b.transform));
        dash.engineRmpSlot = Slot("Rpm", dash.transform, false);
        dash.firstPersonView = Txt("Cockpit", dash.transform, "(driver's view)").gameObject;
        return b;
    }

    static ParkingLot Lot(string name, Transform parent, float z)
    {
        // Each lot has an entrance 15 m before it and an exit 15 m after it along z.
        var lot = Add<ParkingLot>(At(name, parent, 0, 0, z));
        lot.entrance = At(name + "Entrance", lot.transform, 0, 0, -15);
        lot.exit = At(name + "Exit", lot.transform, 0, 0, 15);
        return lot;
    }

    // Laid out along +z from the start point: stops every 65 m (about 3 s of UpArrow, then the bus rolls to a stop),
    // the last stop, then the final lot with the final point.
    static GameObject Level(int n, GameObject passenger)
    {
        var root = Obj("Level" + n);
        var t = root.transform;
        var lc = Add<LevelCreator>(root);
        lc.currentLevelMap = Add<LevelMap>(root);
        var loader = Add<PeoplePrefabLoader>(Obj("PeopleLoader", t));
        loader.peoples = new[] { passenger.GetComponent<DancePeople>() };
        lc.currentLevelMap.peoplePrefabLoader = loader;
        lc.startPoint = At("StartPoint", t, 0, 0, 0).gameObject;
        lc.startParkingLot = Lot("StartLot", t, 0);
        // The station door is a child of the start lot, 6 m to its left.
        var door = At("StationDoor", lc.startParkingLot.transform, -6, 0, 0);
        Add<Renderer>(door);
        Add<ColorDoor>(door);
        lc.startParkingLot.doorTrigger = door.gameObject;
        var lamp = At("StreetLamp", t, 6, 0, 20);
        Add<Renderer>(lamp);
        Add<LampCull>(lamp).light = Add<Projector>(Obj("LampLight", lamp));
        // Level n has n + 2 stops. Level 1 has stops at z 45, 110 and 175, and its final lot and
        // point are at 45 + 65 × 3 = 240. Level 3 has five stops and ends at 370.
        int stops = n + 2;
        for (int i = 0; i < stops; i++)
        {
            float z = 45 + 65 * i;
            // The last stop is named LastStop and the others Stop1, Stop2 and so on, in driving
            // order.
            lc.motorGetOnAreaList.Add(Add<BusParkMission>(At(i == stops - 1 ? "LastStop" : "Stop" + (i + 1), t, 0, 0, z)));
            // The special view is placed beside the second stop only, 14 m to the side and 6 m up.
            if (i == 1) Add<SpecialArea>(At("SpecialView", t, 14, 6, z));
        }
        // The last stop mission is the same object as the last entry in the stop list.
        lc.lastStopMission = lc.motorGetOnAreaList[stops - 1];
        float end = 45 + 65 * stops;
        lc.finalParkingLot = Lot("FinalLot", t, end);
        lc.finalPoint = At("FinalPoint", t, 0, 0, end).gameObject;
        Add<FinalPoint>(lc.finalPoint);
        lc.parkingLots = new[] { lc.startParkingLot, lc.finalParkingLot };
        return root;
    }

    static GameObject Shop()
    {
        var w = Obj("PopShopWindow");
        Add<Canvas>(w);
        Txt("ShopTitle", w.transform, "Shop");
        // The ad reward uses the keyword Shop. Its wait countdown text is a child of the wait
        // button.
        var r = Add<WatchAdGetReward>(Obj("WatchAdReward", w.transform));
        r.keyWord = "Shop";
        r.watchAdButton = Btn("WatchAd", r.transform, "Watch an ad");
        r.waitAdButton = Btn("WaitAd", r.transform, "Next ad in");
        r.text = Txt("WaitTime", r.waitAdButton.transform, "");
        r.noAdButton = Btn("NoAd", r.transform, "No ad available");
        var nw = Add<WatchADsGetRewardNoWait>(Obj("WatchAdNoWait", w.transform));
        nw.watchAdButton = Btn("WatchAdNow", nw.transform, "Watch an ad now");
        nw.noAdButton = Btn("NoAdNow", nw.transform, "No ad available");
        return w;
    }
}
