/*
 * Runs one bus level. On Start it builds the level from the current user data, spawns the
 * passengers and the player's bus, sets up the vehicle details, the parking-lot arrow and the
 * camera, and subscribes to notifications whose names match its handler methods. Each frame it
 * caps reverse speed, runs the level clock and drops HUD stars as the clock passes each threshold.
 * A stop runs ParkComplete, then both passenger notifications, then CheckBusParkMissionComplete,
 * which returns control and sends the player to the next stop, to the final parking, or straight
 * to the win. The win and fail screens set TimeManager.scale to 0, and the scene-loading buttons
 * set it back to 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class CarParkGameRule : MonoBehaviour
{
    public SmoothFollow followCamera;
    public GameObject player;

    public RCCCarControllerV2 userCar;
    public BusRoadInfo busRoadInfo;

    public string[] cameraList;

    public CarParkUICtrl uiCtrl;

    public int nowCameraIndex;

    /// <summary>
    /// Seconds on the level clock. Start replaces this default with the level's Time, or with 1 in
    /// editor levels, and ShowWinUI pays a bonus from whatever remains.
    /// </summary>
    public float time=100;
    /// <summary>
    /// Read from user data on every access, so it follows the increment made in OnNextLevel.
    /// </summary>
    public int level { get { return Main.Sington().GetUserData().nowlevel; } }
  
    public bool loadExcelData;

  
    
    private bool isComplete;

   
    public bool isFail;
 
    public bool iswin;

    public bool EditorLevel;

    public TrafficCtrlCenter trafficCtrlCenter;

    public LevelCreator levelCreator;

    public PeoplePrefabLoader levelPeoplePrefabLoader;

    /// <summary>
    /// Recounted on every read through MissionLeftCount, so it changes as soon as
    /// currentParkingMission changes.
    /// </summary>
    public int missionCount { get { return MissionLeftCount(); } }

    public float hp=3;
    /// <summary>
    /// Stars still reachable on the HUD; Update lowers it from 3. ShowWinUI works out the final
    /// stars from time on its own and does not read this.
    /// </summary>
    [SerializeField]
    private int starCount=3;

    public GameDataEditor.GDELevelDataData currentLevelData;

    public List<DancePeople> peopleList=new List<DancePeople>();



    /// <summary>
    /// Money paid for each passenger on board at the win: 3 riders at 100 pay 300.
    /// </summary>
    public int goodRewardRation = 100;

    /// <summary>
    /// Money paid for each whole second left on the clock at the win.
    /// </summary>
    public int timeRation=1;


    public SpecialArea currentSpecial;
    /// <summary>
    /// Areas the Camera2 view can look at instead of the bus. Once its passengers are done, a stop
    /// removes its own area from this list.
    /// </summary>
    public List<SpecialArea> specialAreaList=new List<SpecialArea>();

    /// <summary>
    /// Only areas closer than this, measured flat on the ground, are picked by
    /// CheckExitSpecialArea.
    /// </summary>
    public float specialAreaMaxDistance=30;
    public float specialAreaViewDuration = 1;

    public ParkingLotArrow parkingLotArrow;

    public ArrowPositionList arrowPositionList;

    public bool enableOutSideParkingLotOpenDoor = true;

    /// <summary>
    /// This value and the next three are copied onto every VehicleDetailControl in Start. Edits
    /// made after Start do not reach those controls.
    /// </summary>
    public float speedScale=1.5f;

    public float emptyBusDoorDuration = 2.5f;

    public float engineRmpSlotMaxDelataSpeed=0.2f;

    public float vehicleSteeringWheelMoveSpeed=30.0f;

    public VehicleDetailControl[]vehicleDetailControls;

    /// <summary>
    /// Fraction of maxspeed above which reversing is slowed down in Update.
    /// </summary>
    public float backwardSpeedMaxPercent=0.5f;
    public float backwardEngineRpmPercent = 0.5f;

    /// <summary>
    /// Set in Awake so other scripts can reach the running rule. If another CarParkGameRule wakes
    /// later, its Awake replaces this one.
    /// </summary>
    public static CarParkGameRule instanse=null;

    void Awake()
    {
        instanse = this;
    }

    // Use this for initialization
    void Start()
    {
        

        // Reset on each scene start, so a reloaded level begins with full stars and the win
        // sequence can run again.
        isComplete = false;
        starCount = 3;

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);



        // Each name matches a method of this class that takes a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoOffOver");
     
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");

     
        NotificationCenter.DefaultCenter.AddObserver(this, "HitSomeThing");
        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshGoodCount");



        Invoke("PlayMusic", 0.1f);


        // A level built in the editor supplies its own levelCreator and reads the current level's
        // data too, and its timer counts up from 1 instead of down.
        currentLevelData = Main.Sington().GetNowLevelData(level);
        if (!EditorLevel)
        {
            levelCreator = ((GameObject)Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<LevelCreator>();
            time = currentLevelData.Time;
        }
        else
        {
            time = 1;
        }

        // Must come after levelCreator is set in either branch above. The loops below read the
        // parking lots and get-on areas that this call creates.
        levelCreator.InstantiateLevel();

        for (int i = 0; i < levelCreator.parkingLots.Length; i++)
        {
            // The door trigger is enabled for every lot while enableOutSideParkingLotOpenDoor is set,
            // otherwise only for the start and final lots; empty slots are skipped.
            if (levelCreator.parkingLots[i] != null && (enableOutSideParkingLotOpenDoor || levelCreator.parkingLots[i] == levelCreator.startParkingLot || levelCreator.parkingLots[i] == levelCreator.finalParkingLot))
            {
               levelCreator.parkingLots[i].ToggleDoorTrigger(true);
            }
			else if (levelCreator.parkingLots[i] != null)
			{
				levelCreator.parkingLots[i].ToggleDoorTrigger(false);
			}
        }

        // A copy of the map's people loader, passed to every get-on area so each one can spawn its
        // people.
        levelPeoplePrefabLoader=Instantiate(levelCreator.currentLevelMap.peoplePrefabLoader.gameObject).GetComponent < PeoplePrefabLoader>();

        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count; i++)
        {

            // The last get-on area spawns no people. Every other area takes its count from
            // peopleCount, with the index clamped: with 2 counts and 4 areas, areas 0 and 1 use
            // entries 0 and 1, area 2 uses entry 1 again, and area 3 gets 0.
            if(i==levelCreator.motorGetOnAreaList.Count-1)
            {
                peopleList.AddRange(levelCreator.motorGetOnAreaList[i].CreatePeople(levelPeoplePrefabLoader,0));
            }
            else
            {
                peopleList.AddRange(levelCreator.motorGetOnAreaList[i].CreatePeople(levelPeoplePrefabLoader, currentLevelData.peopleCount[Mathf.Clamp(i,0, currentLevelData.peopleCount.Count-1)]));
            }
          
        }


       
        // The bus prefab is chosen by the user's selected car and spawned at the start point,
        // which is then hidden.
        GameObject car = ((GameObject)Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), levelCreator.startPoint.transform.position, levelCreator.startPoint.transform.rotation));
        userCar = car.GetComponent<RCCCarControllerV2>();
        busRoadInfo = car.GetComponentInChildren<BusRoadInfo>();

        levelCreator.startPoint.SetActive(false);

        arrowPositionList = userCar.gameObject.GetComponentInChildren<ArrowPositionList>();

        trafficCtrlCenter.playerTarget=car.transform;


        // Every VehicleDetailControl in the scene gets the same settings, not only the player's
        // bus.
        vehicleDetailControls = FindObjectsOfType<VehicleDetailControl>();
        for (int i = 0; i < vehicleDetailControls.Length; i++)
        {
            vehicleDetailControls[i].speedScale=speedScale;
            vehicleDetailControls[i].Init(HeadlightState.None,WarningFlag.None);
            vehicleDetailControls[i].engineRmpSlot.maxDelataSpeed = engineRmpSlotMaxDelataSpeed;
            vehicleDetailControls[i].vehicleSteeringWheelMoveSpeed = vehicleSteeringWheelMoveSpeed;

        }

        // An arrow set in the inspector is kept; otherwise the first one found in the scene is
        // used. If none exists, the level runs without an arrow.
        if (parkingLotArrow==null)
        {
            parkingLotArrow = FindObjectOfType<ParkingLotArrow>();
        }
        
        if(parkingLotArrow!=null)
        {
            parkingLotArrow.Init(levelCreator.parkingLots, levelCreator, this);

        }

        // When no first mission is found, the arrow points to the exit instead.
        if (parkingLotArrow != null && !parkingLotArrow.SearchFirstMission())
        {
           parkingLotArrow.SearchExit();
        }
        
        // Passing true snaps the camera at once. This call needs userCar and arrowPositionList
        // from above to be set first.
        ChangeCameraByName(cameraList[nowCameraIndex],true);

        // While missions remain, the finish point stays hidden. CheckBusParkMissionComplete shows
        // it again once the count reaches 0.
        if(missionCount!=0)
		{
            if (levelCreator.finalPoint != null)
            {
                levelCreator.finalPoint.SetActive(false);
            }
		}

        if(Main.Sington().GetUserData().nowlevel==1)
        {
            DOVirtual.DelayedCall(2f, () => { ShowTip1(); });
        }


        // A null note fills the passenger counter before any FreshGoodCount notification arrives.
        FreshGoodCount(null);
    }

     void ShowTip1()
    {
        Instantiate(Resources.Load("Tip1"));
    }
    void ShowTip1Two()
    {
        Instantiate(Resources.Load("Tip1-2"));
    }
    public void ShowTip2()
    {
        Instantiate(Resources.Load("Tip2"));
    }

    void PlayMusic()
    {
       MasterAudio.StartPlaylist("InGame");
        MasterAudio.TriggerRandomPlaylistClip();
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps every vehicle's first-person detail in step with the follow camera, every frame.
        if(vehicleDetailControls.Length>0)
        {
            for (int i = 0; i < vehicleDetailControls.Length; i++)
            {
                vehicleDetailControls[i].ToggleFirstCameraView(followCamera.isFirstPerson);

              
            }
        }
          
        // When reversing faster than the limit, the velocity keeps its direction but its magnitude
        // is reset to maxspeed / 3 × percent. For example, with maxspeed 90 and percent 0.5,
        // anything above 45 is set to 15.
        if(userCar.motorInput<-0.05&&userCar.speed>userCar.maxspeed*backwardSpeedMaxPercent)
        {
           userCar.Rigidbody.velocity = userCar.Rigidbody.velocity.normalized* (userCar.maxspeed / 3.0f * backwardSpeedMaxPercent);

        }

        // In normal levels the clock pauses while the bus is stopped (canControl false) and after
        // a win or a fail.
        if (!EditorLevel)
        {
            if (time > 0 && userCar.canControl && !isFail && !iswin)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }

        // isFail makes the time-out fire only once, and ShowFail follows 1 second later. Editor
        // levels count up from 1, so this never triggers there.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }

        // The three checks run in the order 3, 2, 1 in the same frame, so one long frame can drop
        // more than one star. Example: with g3st 60 and g2st 30, a time of 59.9 drops to 2 stars
        // and the needed-time label then shows 30.
        if(starCount==3)
        {
            uiCtrl.FreashNeedTime(currentLevelData.g3st);
            if(time<currentLevelData.g3st)
            {
                starCount--;
                UITween.HideTween("ingameStar3");
                uiCtrl.FreashNeedTime(currentLevelData.g2st);
            }
        }

        if (starCount == 2)
        {
            
            if (time < currentLevelData.g2st)
            {
                starCount--;
                UITween.HideTween("ingameStar2");
                uiCtrl.FreashNeedTime(currentLevelData.g1st);
            }
        }

        if (starCount == 1)
        {
            
            if (time < currentLevelData.g1st)
            {
                starCount--;

                UITween.HideTween("ingameStar1");
                uiCtrl.FreashNeedTime(0);
            }
        }

   
       
    }

    private void ShowFail()
    {

        // Freezes the game through TimeManager before the fail panel opens.
        TimeManager.scale = 0f;
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        uiCtrl.OpenFail();
    }

    /// <summary>
    /// Starts a stop: control is taken away and both passenger flags are set, so
    /// CheckBusParkMissionComplete waits for both the get-on and get-off notifications. The skip
    /// button appears 1 second later.
    /// </summary>
    void ParkComplete(NotificationCenter.Notification note)
    {
        MasterAudio.PlaySound("vehicleBrake");
        ChangeCameraByName("Camera2");

        userCar.canControl = false;
        busPeopleGoInFlag = true;
        busPeopleGooffFlag = true;

        DOVirtual.DelayedCall(1.0f, () => {
            uiCtrl.ToggleSkipButton(true);
        }, false);
    }
    /// <summary>
    /// The get-on area of the current stop. MissionLeftCount leaves it out of the count, and
    /// OnSkipButtonClick skips its boarding.
    /// </summary>
    public BusParkMission currentParkingMission = null;

    public bool busPeopleGoInFlag=false;

    public bool busPeopleGooffFlag = false;

    /// <summary>
    /// Makes the level-2 tip show only after the first stop is completed.
    /// </summary>
    public bool showLevelOneFirstStationComplete;

    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        busPeopleGoInFlag = false;
        Debug.Log("BusPeopleGoInOver " + note.sender.transform.parent.name + " -> Time " + Time.time);
        CheckBusParkMissionComplete();
    }

    void BusPeopleGoOffOver(NotificationCenter.Notification note)
    {
        busPeopleGooffFlag = false;
        Debug.Log("BusPeopleGoOffOver " + note.sender.transform.parent.name + " -> Time " + Time.time);
        CheckBusParkMissionComplete();
    }

    /// <summary>
    /// Runs after each passenger notification and returns early until both flags are cleared, so
    /// the two notifications may arrive in either order.
    /// </summary>
    public void CheckBusParkMissionComplete()
    {
        if(busPeopleGoInFlag|| busPeopleGooffFlag)
        {
            return;
        }
        UITween.HideTween("OpenBusDoor");
        UITween.HideTween("OpenBackDoor");

        SoundsStmosphere.Instance.CloseBusDoor();

        if(!showLevelOneFirstStationComplete && level==2)
        {
            DOVirtual.DelayedCall(1f, () => { ShowTip1Two(); });
            showLevelOneFirstStationComplete = true;
        }

        uiCtrl.ToggleSkipButton(false);
        // The riders who boarded at this stop replace the previous get-off list, and the boarding
        // list is emptied for the next stop.
        busRoadInfo.getOffList.Clear();
        busRoadInfo.getOffList.AddRange(busRoadInfo.currentGetInList);
        busRoadInfo.currentGetInList.Clear();
        userCar.canControl = true;
        // This stop's area is taken out of specialAreaList, so a later switch to Camera2 does not
        // look at it again.
        if (currentSpecial!=null)
        {
            RemoveSpecialView(currentSpecial);
            currentSpecial = null;
        }
        
       
        // The selected driving camera returns after 0.5 s. The true argument makes this delay
        // ignore the time scale.
        DOVirtual.DelayedCall(0.5f, () => { ChangeCameraByName(cameraList[nowCameraIndex], false); }, true);

       

        // While the bus still stands in the start lot's park area, the arrow is sent to the exit.
        if(parkingLotArrow!=null&&levelCreator.startParkingLot!=null&& levelCreator.startParkingLot.IsParkAreaInParkingLot(userCar.transform))
        {
            parkingLotArrow.SearchExit();
        }

        // With no missions left: if a finish point exists, it is shown, and the arrow aims at the
        // final parking when this stop was the level's last-stop mission, otherwise at the
        // entrance. With no finish point, the level is won at once.
        if (missionCount == 0)
        {
            if (levelCreator.finalPoint != null)
            {
                levelCreator.finalPoint.SetActive(true);
                if (parkingLotArrow != null && levelCreator.lastStopMission != null && levelCreator.lastStopMission == currentParkingMission)
                {
                    parkingLotArrow.SearchFinalParking();
                }
                else if (parkingLotArrow != null)
                {
                    parkingLotArrow.SearchEntrance();
                }
            }
            else
            {
                MissionComplete(null);
            }
        }
        else if (missionCount == 1)
        {
            // With one mission left, the last-stop mission object is activated and checked against
            // the last parking lot.
            if (levelCreator.lastStopMission != null)
            {
                levelCreator.lastStopMission.gameObject.SetActive(true);
            }
            levelCreator.CheckParkingLotLastMissionWithLastParkingLot();
        }
    }

    /// <summary>
    /// iswin is set on every call, but isComplete makes the win sequence start only once, and
    /// not after a time-out.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        iswin = true;

        if (!isComplete && !isFail)
        {
            isComplete = true;
            MissionCompleteWithDelay();
        }
    }
    /// <summary>
    /// Takes control away at once, stops the music, and opens the win screen 2 seconds after the
    /// completion sound starts.
    /// </summary>
    void MissionCompleteWithDelay()
    {
        userCar.canControl = false;

        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");

        DOVirtual.DelayedCall(2.0f, ShowWinUI);
    }
    void RideCar(NotificationCenter.Notification note)
    {
        player.SetActive(false);

        followCamera.ChangeCameraByName("Camera2");
        // The trigger that sent the note is stored under the key "RideCar", both for riding and
        // for leaving the car.
        followCamera.target = ((GoUpTriger)note.data["RideCar"]).car.transform;

     
    }
    void UnRideCar(NotificationCenter.Notification note)
    {
        player.SetActive(true);
        // The player reappears at the trigger's position and the camera follows the player again.
        player.transform.position = ((GoUpTriger)note.data["RideCar"]).transform.position;

        followCamera.ChangeCameraByName("Camera1");
        followCamera.target = player.transform;
    }
    void ShowWinUI()
    {
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }

        TimeManager.scale = 0f;
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");

        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        // The final stars come from the time left, not from starCount: each threshold the time is
        // above adds a star and 0.3 s of tween wait. For example, time 50 with g1st 10, g2st 30
        // and g3st 60 gives 2 stars and a tweenTime of 1.6.
        int nowStars = 0;
        float tweenTime=1.0f;
        if (time> Main.Sington().GetNowLevelData(level).g1st)
        {
            tweenTime += 0.3f;
            UITween.ShowTween("Star1");
            nowStars++;
        }

        if (time > Main.Sington().GetNowLevelData(level).g2st)
        {
            UITween.ShowTween("Star2");
            tweenTime += 0.3f;
            nowStars++;
        }


        if (time > Main.Sington().GetNowLevelData(level).g3st)
        {
            UITween.ShowTween("Star3");
            tweenTime += 0.3f;
            nowStars++;
        }

        int totalBonusStar = 0;

        int realStarsCount = 0;

        // Only stars beyond the level's saved best pay out. A saved 1 and a new 2 give
        // realStarsCount 1, a bonus of 1 × money, and a new saved best of 2. An equal or lower
        // result pays 0 and keeps the record.
        if (nowStars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            realStarsCount = nowStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            totalBonusStar = (nowStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = nowStars;
        }


        // Unlocks the next level, when there is one, even with zero stars.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1) != null)
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel+1).isunlcok = true;
        }
        uiCtrl.SetWinInfo("x"+ realStarsCount, "x" + Main.Sington().GetNowLevelData(level).money, totalBonusStar, "x" +( int)time+"s", "x" + timeRation.ToString(), (int)(time*timeRation), "x" + GetCurrentInCarDancePeople().ToString(), "x" + goodRewardRation, GetCurrentInCarDancePeople() * goodRewardRation);
        // The time bonus counts whole seconds only: 50.7 s at ratio 1 gives 50. Adding 3 riders at
        // 100 gives 300 more, and this total plus the star bonus is added to the user's money.
        int timeAndGoodBonus = (int)(time * timeRation) + GetCurrentInCarDancePeople() * goodRewardRation;
        uiCtrl.setTotalBonus(totalBonusStar+timeAndGoodBonus);
        Main.Sington().GetUserData().money = Main.Sington().GetUserData().money+totalBonusStar + timeAndGoodBonus;

        // Once the stars have tweened, the level is reported to the rate-me handler, which is
        // given showWinOver to call.
        DOVirtual.DelayedCall(tweenTime +0.8f, () => {
            RatemeLevelHandler.GetInstance().CompleteLevel(Main.Sington().GetUserData().nowlevel.ToString(), showWinOver);
        });
        // The new-car hint is scheduled only for the first locked car the updated money can buy;
        // the break ends the search there.
        List<string> carids = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < carids.Count; i++)
        {
            GameDataEditor.GDECarData cardata;
            if (GameDataEditor.DictionaryExtensions.TryGetCustom(GameDataEditor.GDEDataManager.DataDictionary, carids[i], out cardata))
            {
                if (cardata.isunlcok == false && Main.Sington().GetUserData().money >= cardata.money)
                {
                    DOVirtual.DelayedCall(tweenTime, () => { UITween.ShowTween("ToBuyNewCar"); });
                    break;
                }

            }
        }



    }

    void showWinOver()
    {
         UITween.ShowTween("winOver");
    }

    void HitSomeThing(NotificationCenter.Notification note)
    {
    }

    /// <summary>
    /// Ignored while control is off. Otherwise it steps to the next camera name and wraps back to
    /// index 0 after the last one.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
        {
            return;
        }

        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        ChangeCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Pause is refused while control is off, such as during a stop or after a win.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
        {
            return;
        }
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0f;
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        TimeManager.scale = 1f;
        uiCtrl.ClosePause();
    }
    public void ChangeMusic()
    {
        MasterAudio.ChangePlaylistByName("InGame", true);
    }

    /// <summary>
    /// Each scene change first sets TimeManager.scale back to 1, because pause, win and fail leave
    /// it at 0.
    /// </summary>
    public void OnMenu()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene("Garage", "Loading");
    }
    public void OnReset()
    {
        TimeManager.scale = 1f;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    /// <summary>
    /// If the next level is missing or has a Time of 0 or less, play returns to the Cover scene.
    /// Otherwise nowlevel goes up by one and the Garage scene loads.
    /// </summary>
    public void OnNextLevel()
    {
        TimeManager.scale = 1f;

        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null|| Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).Time <=0)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            Loading.LoadScene("Garage", "Loading");
        }
    }

    /// <summary>
    /// ContextMenu lets this count be run from the component's inspector menu. Null entries and the
    /// current stop's area are not counted.
    /// </summary>
    [ContextMenu("MissionLeftCount")]
    public int MissionLeftCount()
    {
        int leftCount = 0;
        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count; i++)
        {
            if (levelCreator.motorGetOnAreaList[i]!=null&&levelCreator.motorGetOnAreaList[i]!= currentParkingMission)
            {
                leftCount++;
            }
        }
        return leftCount;
    }

    /// <summary>
    /// Switching to Camera2 looks at a special area in range right away, without the fade delay;
    /// any other camera ends the special view. The follow camera only changes while currentSpecial
    /// is null, and ignoreTimedeltaTime makes it snap into place.
    /// </summary>
    public void ChangeCameraByName(string targetCameraName,bool ignoreTimedeltaTime=false)
    {
        if(targetCameraName=="Camera2")
        {
            currentSpecial = CheckExitSpecialArea(userCar.transform);

            if(currentSpecial!=null)
            {
                LookAtSpecialArea(currentSpecial, false);
            }
            else
            {
                EndLookAtSpecialArea();
            }
        }
        else
        {
            EndLookAtSpecialArea();
        }

        if(currentSpecial==null)
        {
            followCamera.ChangeCameraByName(targetCameraName);
        }
        
       
       
        if(ignoreTimedeltaTime==true)
        {
            followCamera.UpdateCamera(true);
        }
        // Arrow placement and the dashboard, which is hidden in first person, follow the camera
        // name now in use.
        arrowPositionList.CheckArrowPosiitonList(parkingLotArrow,followCamera.cameraName);

        if (followCamera.isFirstPerson)
        {
            UITween.HideTween("UIDashboard");
        }
        else
        {
            UITween.ShowTween("UIDashboard");
        }
    }

    /// <summary>
    /// Counts spawned passengers whose HasGetOn is true. The result feeds both the HUD counter and
    /// the win bonus.
    /// </summary>
    public int GetCurrentInCarDancePeople()
    {
        int inCarCount=0;
        for (int i = 0; i < peopleList.Count; i++)
        {
            if(peopleList[i].HasGetOn())
            {
                inCarCount++;
                
            }
        }
        return inCarCount;
    }
    public int GetTotalPeople()
    {
        return peopleList.Count;
    }

    public void FreshGoodCount(NotificationCenter.Notification note)
    {
        // Shown as current/total, for example 3/8.
        uiCtrl.SetGoodInfo(GetCurrentInCarDancePeople(), GetTotalPeople());
    }

    public void OnSkipButtonClick()
    {
        // A fade runs when a boarding is being skipped or when busRoadInfo reports a get-off to
        // skip. Both skip calls wait 0.5 s regardless of the time scale, and the button hides
        // right away.
        bool skipUI = busRoadInfo.NeedSkip();
        if (currentParkingMission!=null)
        {
            skipUI = true;
            DOVirtual.DelayedCall(0.5f,()=> {
            
                currentParkingMission.SkipGetIn();
            },true);
           
        }
        DOVirtual.DelayedCall(0.5f, () => {
            busRoadInfo.SkipGetOff();
          

        }, true);
        

        if (skipUI)
        {
            FadeEffect.DoFade();
        }
        uiCtrl.ToggleSkipButton(false);
    }

    public static void LoadCurrentLevel()
    {
        // Chooses the day or the night game scene from user data.
        if (Main.Sington().GetUserData().isDayTime)
        {
            Loading.LoadScene("ingameDay","Loading");
        }
        else
        {
            Loading.LoadScene("ingameNight", "Loading");
        }
    }

    /// <summary>
    /// Check is car in any special area
    /// </summary>
    public SpecialArea CheckExitSpecialArea(Transform targetTransform)
    {
       
       // Returns the first area, in list order, whose flat distance is under
       // specialAreaMaxDistance, or null if there is none. Height is ignored: an area at (10, 5,
       // 0) seen from a car at the origin is 10 away, inside the default 30.
       SpecialArea hasSpecial=null;
        Vector3 targetToSpecial = Vector3.zero;
        for (int i = 0; i < specialAreaList.Count; i++)
        {
            targetToSpecial = specialAreaList[i].transform.position - targetTransform.position;
            targetToSpecial.y = 0;
            if (targetToSpecial.magnitude<specialAreaMaxDistance)
            {
                hasSpecial = specialAreaList[i];
                break;
            }
            
        }

        
        return hasSpecial;
    }

    public void AddSpecialView(SpecialArea targetSpecial)
    {
        // Adds an area only once, so repeated calls leave a single entry.
        if (!specialAreaList.Contains(targetSpecial))
        {
            specialAreaList.Add(targetSpecial);
        }
    }

    public void RemoveSpecialView(SpecialArea targetSpecial)
    {
        if(specialAreaList.Contains(targetSpecial))
        {
            specialAreaList.Remove(targetSpecial);
        }
    }

    public void LookAtSpecialArea(SpecialArea targetSpecialArea, bool fadeFlag=true)
    {
        // With fadeFlag set, the camera jumps to the area without a tween after 0.55 s, regardless
        // of the time scale. Without it, the move tweens right away over specialAreaViewDuration.
        if (fadeFlag)
        {
            DOVirtual.DelayedCall(0.55f, () => { SetLookAtSpecialArea(targetSpecialArea, true); }, true);
        }
        else
        {
            SetLookAtSpecialArea(targetSpecialArea, false);
        }
    }

    public void SetLookAtSpecialArea(SpecialArea targetSpecialArea, bool withoutTween)
    {
        followCamera.CheckAnchorPoint();
        followCamera.SetCameraTransformParent(targetSpecialArea.transform, withoutTween, specialAreaViewDuration);
}

    public void EndLookAtSpecialArea()
    {
        // Points the camera back at the bus's CameraTarget child and unparents it over 0.5 s.
        followCamera.target=userCar.transform.FindChild("CameraTarget");

        followCamera.CheckAnchorPoint();
        followCamera.SetCameraTransformParent(null, false, 0.5f);
    }

}
