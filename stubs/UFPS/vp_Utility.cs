// Stand-in for Ultimate FPS's vp_TimeUtility and vp_Utility helpers.
using System.Collections.Generic;
using UnityEngine;

public static class vp_TimeUtility
{
    // One step of Time.timeScale toward targetTimeScale, by at most fadeSpeed.
    public static void FadeTimeScale(float targetTimeScale, float fadeSpeed)
    {
        Time.timeScale = Mathf.MoveTowards(Time.timeScale, targetTimeScale, fadeSpeed);
    }

    public class Units
    {
        public int hours;
        public int minutes;
        public int seconds;
        public int hundredths;
    }

    // Minutes and seconds are what is left over within the hour and the minute, so 3725.5 s is 1
    // hour, 2 minutes, 5 seconds and 50 hundredths.
    public static Units TimeToUnits(float seconds)
    {
        int whole = (int)seconds;
        Units units = new Units();
        units.hours = whole / 3600;
        units.minutes = whole / 60 % 60;
        units.seconds = whole % 60;
        units.hundredths = (int)((seconds - whole) * 100f);
        return units;
    }

    // Joins the chosen fields, largest first, with the delimiter. Each is two digits except
    // tenths (one) and milliseconds (three); for example 65.25 s as minutes, seconds and
    // hundredths is "01:05:25". Hours are not added to the minutes when hidden.
    public static string TimeToString(float seconds, bool showHours, bool showMinutes, bool showSeconds, bool showTenths, bool showHundredths, bool showMilliseconds, char delimiter)
    {
        Units units = TimeToUnits(seconds);
        int milliseconds = (int)((seconds - (int)seconds) * 1000f);
        List<string> fields = new List<string>();

        if (showHours)
            fields.Add(units.hours.ToString("00"));
        if (showMinutes)
            fields.Add(units.minutes.ToString("00"));
        if (showSeconds)
            fields.Add(units.seconds.ToString("00"));
        if (showTenths)
            fields.Add((milliseconds / 100).ToString());
        if (showHundredths)
            fields.Add(units.hundredths.ToString("00"));
        if (showMilliseconds)
            fields.Add(milliseconds.ToString("000"));

        return string.Join(delimiter.ToString(), fields.ToArray());
    }
}

public static class vp_Utility
{
    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
