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
    /// Despite the name, this returns seconds, not minutes. The result is positive while the saved
    /// time is in the future and negative once it has passed.
    /// </summary>
    public float GetDurationMinute(string key)
    {
        // A key that is missing or blank gives 0 below, which means the time is already due.
        if (PlayerPrefs.GetString(key).Trim().Length > 1)
        {
            string[] datePut = GetPutDateTime(key).Split('#');
            string textLog = string.Empty;
            for (int i = 0; i < datePut.Length; i++)
            {
                textLog = textLog + datePut[i] + "/";
            }
            DateTime time = new DateTime(int.Parse(datePut[0]), int.Parse(datePut[1]), int.Parse(datePut[2]),
            int.Parse(datePut[3]), int.Parse(datePut[4]), int.Parse(datePut[5]));

            // Now is read twice, once here and once in the fallback, so that result is about 0,
            // not exactly 0.
            TimeSpan difference = time - System.DateTime.Now;

            double minutes = difference.TotalSeconds;

            return (float)minutes;
        }
        DateTime tiime = System.DateTime.Now;
        TimeSpan difference2 = tiime - System.DateTime.Now;

        double minutes2 = difference2.TotalSeconds;
        return (float)minutes2;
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

        int sec2 = spanTime.Seconds;
        int min2 = spanTime.Minutes;
        int hou2 = spanTime.Hours;
        int day2 = spanTime.Days;
        if (day2 > 0) day = day2 + ":";
        else if (hou2 > 0)
            hour = hou2 + ":";

        min = (min2 >= 10 ? "" + min2 : "0" + min2) + ":";
        sec = (sec2 >= 10 ? sec2 + "" : "0" + sec2) + "";
        if (min2 == 0) { min = "00" + ":"; }
        string textTime = day + hour + min + sec;
        return textTime;
    }
  
}
