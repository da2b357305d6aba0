using UnityEngine;
using System.Collections.Generic;

/// <summary>On the bus: the boarding and leaving paths and who is aboard; lets riders off at each stop.</summary>
public class BusRoadInfo : MonoBehaviour
{
    public Transform[] getInPoints;
    public Transform[] getOffPoints;
    public int inverseGetInPointCount;
    public List<DancePeople> getOffList = new List<DancePeople>();
    public List<DancePeople> currentGetInList = new List<DancePeople>();
    public bool gettingOff;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        gettingOff = true;
        if (getOffList.Count > 0)
        {
            UITween.ShowTween("OpenBackDoor");
        }
        for (int i = 0; i < getOffList.Count; i++)
        {
            getOffList[i].WalkToTarget(getOffPoints, false, true);
        }
    }

    void Update()
    {
        // Posted from Update, so the rule has raised its flags before it hears this.
        if (gettingOff && getOffList.TrueForAll(p => p.HasGetOff()))
        {
            gettingOff = false;
            NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoOffOver");
        }
    }

    public bool NeedSkip()
    {
        return gettingOff;
    }

    public void SkipGetOff()
    {
        for (int i = 0; i < getOffList.Count; i++)
        {
            getOffList[i].SkipWalk();
        }
    }
}
