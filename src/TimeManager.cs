using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saves times in PlayerPrefs in a readable form and tells how many seconds have passed since.
/// </summary>
public static class TimeManager
{
    public const int ONE_DAY_SECONDS = 60 * 60 * 24;
    private const string DATE_FORMAT = "yyyy/MM/dd HH:mm:ss";

    /// <summary>
    /// Saves now, less keptSec: seconds that have passed but are not counted yet.
    /// </summary>
    public static void updateLastSaveDate(string key, double keptSec = 0)
    {
        PlayerPrefs.SetString(key, DateTime.Now.AddSeconds(-keptSec).ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
    }

    public static double getPassedSecFromLastSaveDate(string key)
    {
        string lastSaveDate = PlayerPrefs.GetString(key);
        // A key never saved starts its clock now, so time counts from the first start.
        if (lastSaveDate == string.Empty)
        {
            updateLastSaveDate(key);
            return 0;
        }
        return (DateTime.Now - DateTime.ParseExact(lastSaveDate, DATE_FORMAT, CultureInfo.InvariantCulture)).TotalSeconds;
    }
}
