/*
 * Counts the days the game is played and keeps them in PlayerPrefs. The last counted time is
 * stored as an invariant-culture string under "PlayDate", and the running count under
 * "PlayDayTime". DaysChecks runs on Start and adds one when no date is stored yet, or when at
 * least a full day has passed since the stored one.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PlayDaysCtrl : Singleton<PlayDaysCtrl> {

    private string StringDate;
    private string newStringDate;
    private DateTime OldDate;
    private DateTime newDate;
    private DateTime AddStartTime;
    private DateTime AddElapseTime;

    void Start () {
        DaysChecks();
    }


    public void DaysChecks()
    {
        StringDate = PlayerPrefs.GetString("PlayDate");
        if(string.IsNullOrEmpty(StringDate))
        {
            // On first launch the current time is stored and counted once. The check below then
            // sees 0 days and adds nothing more.
            StringDate = Convert.ToString(DateTime.Now, CultureInfo.InvariantCulture);
            PlayerPrefs.SetString("PlayDate", StringDate);
            PlayerPrefs.Save();
            AddPlayDays(1);
        }

        // The stored date is written and read in the invariant culture, so a change of the
        // device's region or language between launches does not change how it parses.
        OldDate = Convert.ToDateTime(StringDate, CultureInfo.InvariantCulture);
        newDate = System.DateTime.Now;

        TimeSpan Days = newDate - OldDate;
        // Days counts whole 24-hour spans, not calendar days: 1 day 23 hours gives 1, and 23 hours
        // gives 0 even across midnight.
        int getDays = Days.Days;

        if (getDays >= 1)
        {
            newStringDate = Convert.ToString(newDate, CultureInfo.InvariantCulture);
            PlayerPrefs.SetString("PlayDate", newStringDate);
            PlayerPrefs.Save();
            AddPlayDays(1);
        }
    }


    public void AddPlayDays(int _AddDays)
    {
        // A missing key reads as 0.
        int _PlayDaysCount = PlayerPrefs.GetInt("PlayDayTime");
        _PlayDaysCount += _AddDays;
        PlayerPrefs.SetInt("PlayDayTime", _PlayDaysCount);
        PlayerPrefs.Save();
    }

}
