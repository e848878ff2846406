using System;
using UnityEngine;
/// <summary>
/// Saves date-times to PlayerPrefs as "Y#M#D#h#m#s" in local time and turns them back into a signed
/// number of seconds from now.
/// </summary>
public class DateTimeUtils : MonoBehaviour
{
    private static DateTimeUtils instance;

    public static DateTimeUtils GetInstance()
    {
        if (instance == null)
        {
            // This creates the MonoBehaviour with new, not AddComponent, so it has no GameObject.
            // Only its plain methods are used.
            instance = new DateTimeUtils();
        }
        return instance;
    }
    void Start()
    {
    }
    private string GetPutDateTime(string key)
    {
        // A single space is the default for a key that was never set.
        return PlayerPrefs.GetString(key, " ");
    }
    public void PutDateTime(System.DateTime dateInput, string key)
    {
        // Example: 5 Mar 2024 09:07:03 is saved as "2024#3#5#9#7#3", with no zero padding.
        string valuePut = dateInput.Year + "#" + dateInput.Month
          + "#" + dateInput.Day + "#" + dateInput.Hour + "#"
          + dateInput.Minute + "#" + dateInput.Second;

        PlayerPrefs.SetString(key, valuePut);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Seconds from now to the saved time: positive while it is in the future and negative once it
    /// has passed.
    /// </summary>
    public float GetDurationSeconds(string key)
    {
        // A key that is missing or blank gives 0 below, which means the time is already due.
        if (PlayerPrefs.GetString(key).Trim().Length > 1)
        {
            string[] datePut = GetPutDateTime(key).Split('#');
            DateTime time = new DateTime(int.Parse(datePut[0]), int.Parse(datePut[1]), int.Parse(datePut[2]),
            int.Parse(datePut[3]), int.Parse(datePut[4]), int.Parse(datePut[5]));

            // Now is read twice, once here and once in the fallback, so that result is about 0,
            // not exactly 0.
            TimeSpan difference = time - System.DateTime.Now;

            return (float)difference.TotalSeconds;
        }
        DateTime now = System.DateTime.Now;
        TimeSpan difference2 = now - System.DateTime.Now;

        return (float)difference2.TotalSeconds;
    }
    /// <summary>
    /// Formats a number of seconds. Example: 3725 gives "1:02:05" and 90061 gives "1:01:01". When
    /// there are days the hours field is dropped, and the days value is not padded. A time that
    /// has passed (a negative duration) shows as "00:00".
    /// </summary>
    public String GetStringDateTime(float duration)
    {
        // Seconds outside the TimeSpan range make FromSeconds throw.
        TimeSpan spanTime = TimeSpan.FromSeconds(duration < 0 ? 0 : duration);
        string day = string.Empty, hour = string.Empty, min = string.Empty, sec = string.Empty;

        int seconds = spanTime.Seconds;
        int minutes = spanTime.Minutes;
        int hours = spanTime.Hours;
        int days = spanTime.Days;
        if (days > 0) day = days + ":";
        else if (hours > 0)
            hour = hours + ":";

        min = (minutes >= 10 ? "" + minutes : "0" + minutes) + ":";
        sec = (seconds >= 10 ? seconds + "" : "0" + seconds) + "";
        if (minutes == 0) { min = "00" + ":"; }
        return day + hour + min + sec;
    }
  
}
