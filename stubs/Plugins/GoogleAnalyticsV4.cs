// Stand-in for the Google Analytics plugin: each event is logged, nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics event: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
    }
}
