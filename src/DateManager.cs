/*
 * Reports whether the day stored under "TodayDate" is the current local day, and stores today
 * whenever it is not, so only the first call on each day returns false.
 */
using UnityEngine;
using System;

public class DateManager
{
    public static bool IsToday()
    {
        string today;
        if (!PlayerPrefs.HasKey("TodayDate"))
        {
            today =  string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            Debug.Log(today);
            PlayerPrefs.SetString("TodayDate", today);
            return false;
        }
        // Dates are built as year-month-day without zero padding and compared as strings.
        string currentDay = string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        string lastDay = PlayerPrefs.GetString("TodayDate");
        if (currentDay.Equals(lastDay))
        {
            return true;
        }
        else
        {
            PlayerPrefs.SetString("TodayDate", currentDay);
            return false;
        }
    }

}
