/*
 * A bus stop that parks the player's bus once it stands still inside the stop's box. Parking makes
 * the stop the rule's current mission, posts ParkComplete and sends the waiting people along the
 * bus's boarding points. After that, each Update counts down the door timer until every person has
 * boarded, or until the timer runs out when there is nobody waiting. The stop then marks itself
 * served, leaves the level's stop list and posts BusPeopleGoInOver. The stop moves only from
 * parked to served, and a served stop does nothing more.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>A bus stop: when the bus stands still in it, its passengers board; then it is served.</summary>
public class BusParkMission : MonoBehaviour
{
    /// <summary>
    /// Half-extents of the stop's box, in its local axes.
    /// </summary>
    public Vector3 halfSize = new Vector3(4, 5, 8);
    public Vector3 peopleOffset = new Vector3(5, 0, 0);
    public Vector3 peopleSpacing = new Vector3(0, 0, 1);
    public List<DancePeople> people = new List<DancePeople>();
    public bool parked;
    public bool served;
    float doorLeft;

    public List<DancePeople> CreatePeople(PeoplePrefabLoader loader, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // People are taken from the loader in turn: with 2 people loaded, a count of 3 uses 0,
            // 1, 0.
            DancePeople person = Instantiate(loader.peoples[i % loader.peoples.Length]);
            // With the default offset and spacing, three people stand at local (5,0,0), (5,0,1)
            // and (5,0,2).
            person.transform.position = transform.TransformPoint(peopleOffset + peopleSpacing * i);
            person.transform.rotation = transform.rotation;
            people.Add(person);
        }
        return people;
    }

    public static bool BusStandsIn(Transform area, Vector3 halfSize)
    {
        RCCCarControllerV2 car = CarParkGameRule.instanse.userCar;
        // The bus counts as standing only while it can be controlled and moves slower than 1.
        return car.canControl && car.speed < 1f && ParkingLot.InBox(area, halfSize, car.transform.position);
    }

    void Update()
    {
        if (served)
        {
            return;
        }
        if (!parked)
        {
            if (BusStandsIn(transform, halfSize))
            {
                Park();
            }
            return;
        }
        // A stop without passengers keeps the door open for the rule's emptyBusDoorDuration.
        doorLeft -= Time.deltaTime;
        if (people.Count == 0 ? doorLeft <= 0 : people.TrueForAll(p => p.HasGetOn()))
        {
            served = true;
            CarParkGameRule.instanse.levelCreator.motorGetOnAreaList.Remove(this);
            NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
        }
    }

    void Park()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        parked = true;
        doorLeft = rule.emptyBusDoorDuration;
        rule.currentParkingMission = this;
        NotificationCenter.DefaultCenter.PostNotification(this, "ParkComplete");
        if (people.Count > 0)
        {
            UITween.ShowTween("OpenBusDoor");
        }
        for (int i = 0; i < people.Count; i++)
        {
            people[i].WalkToTarget(rule.busRoadInfo.getInPoints, true, true);
        }
        rule.busRoadInfo.currentGetInList.AddRange(people);
    }

    public void SkipGetIn()
    {
        // Setting the timer to zero also ends a stop that has no people on its next Update.
        doorLeft = 0;
        for (int i = 0; i < people.Count; i++)
        {
            people[i].SkipWalk();
        }
    }
}
