/*
 * Start skips everything when IsGot finds today's local date saved in PlayerPrefs; otherwise it
 * marks items before the current index as taken and later ones as not taken, animates the current
 * one, and saves the date and the next index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>Daily bonus panel: once a day plays the next day's item, which credits its coins.</summary>
public class DailyBonusCtrl : MonoBehaviour
{
    public List<DayItem> DayItems = new List<DayItem>();

    static string Today()
    {
        return DateTime.Now.ToString("yyyy-MM-dd");
    }

    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonusDate") == Today();
    }

    void Start()
    {
        if (IsGot())
        {
            return;
        }
        // The saved index keeps growing and the modulo wraps it, so 7 items and a saved 9 give day
        // 2.
        int day = PlayerPrefs.GetInt("DailyBonusDay", 0) % DayItems.Count;
        for (int i = 0; i < DayItems.Count; i++)
        {
            if (i < day)
            {
                DayItems[i].SetToHasGet();
            }
            else if (i > day)
            {
                DayItems[i].SetToNoGet();
            }
        }
        DayItems[day].ShowAnimate();
        PlayerPrefs.SetString("DailyBonusDate", Today());
        PlayerPrefs.SetInt("DailyBonusDay", day + 1);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
