/*
 * Init must run before the first Update, which reads the bus and the level through the stored
 * references. The Search methods set mode and target, and Update also switches them itself. It
 * goes back to the first active stop when the bus leaves the start lot in Exit mode, or when the
 * tracked stop drops out of the list. It goes to the final point when the bus enters the final lot
 * in Entrance mode.
 */
using UnityEngine;

/// <summary>Points at where the bus should go next: a stop, the start lot's exit, the final lot's entrance or the final point.</summary>
public class ParkingLotArrow : MonoBehaviour
{
    public Transform target;
    public string mode;
    public BusParkMission mission;
    LevelCreator levelCreator;
    CarParkGameRule gameRule;

    public void Init(ParkingLot[] parkingLots, LevelCreator levelCreator, CarParkGameRule gameRule)
    {
        this.levelCreator = levelCreator;
        this.gameRule = gameRule;
    }

    public bool SearchFirstMission()
    {
        // The first active stop in list order wins, so hidden stops are passed over; when none is
        // found, mode and target stay unchanged.
        foreach (BusParkMission stop in levelCreator.motorGetOnAreaList)
        {
            if (stop != null && stop.gameObject.activeInHierarchy)
            {
                mission = stop;
                Point("Mission", stop.transform);
                return true;
            }
        }
        return false;
    }

    public void SearchExit()
    {
        Point("Exit", levelCreator.startParkingLot.exit);
    }

    public void SearchEntrance()
    {
        Point("Entrance", levelCreator.finalParkingLot.entrance);
    }

    public void SearchFinalParking()
    {
        Point("Final", levelCreator.finalPoint.transform);
    }

    void Point(string mode, Transform target)
    {
        this.mode = mode;
        this.target = target;
    }

    void Update()
    {
        Transform bus = gameRule.userCar.transform;
        if ((mode == "Exit" && !levelCreator.startParkingLot.IsParkAreaInParkingLot(bus))
            || (mode == "Mission" && !levelCreator.motorGetOnAreaList.Contains(mission)))
        {
            SearchFirstMission();
        }
        else if (mode == "Entrance" && levelCreator.finalParkingLot.IsParkAreaInParkingLot(bus))
        {
            SearchFinalParking();
        }
        Vector3 look = target.position;
        look.y = transform.position.y;
        transform.LookAt(look);
    }
}
