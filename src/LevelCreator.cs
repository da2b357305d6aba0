using UnityEngine;
using System.Collections.Generic;

/// <summary>Root of a level prefab: its lots, stops, start and final points.</summary>
public class LevelCreator : MonoBehaviour
{
    public ParkingLot[] parkingLots;
    public ParkingLot startParkingLot;
    public ParkingLot finalParkingLot;
    public LevelMap currentLevelMap;
    public List<BusParkMission> motorGetOnAreaList = new List<BusParkMission>();
    public GameObject startPoint;
    public GameObject finalPoint;
    public BusParkMission lastStopMission;

    public void InstantiateLevel()
    {
        // The last stop stays hidden while other stops remain; CarParkGameRule shows it when one is left.
        if (lastStopMission != null && motorGetOnAreaList.Count > 1)
        {
            lastStopMission.gameObject.SetActive(false);
        }
    }

    public void CheckParkingLotLastMissionWithLastParkingLot()
    {
        if (CarParkGameRule.instanse.parkingLotArrow != null)
        {
            CarParkGameRule.instanse.parkingLotArrow.SearchFirstMission();
        }
    }
}
