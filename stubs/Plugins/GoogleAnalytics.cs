// A plain stand-in for the Google Analytics plug-in, which can't be had here: it sends nothing and
// logs the hit each call would send.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics instance = new GoogleAnalytics();

    public void LogEvent(string eventCategory, string eventAction)
    {
        Debug.Log("Google Analytics: event " + eventCategory + " / " + eventAction);
    }

    public void LogScreen(string title)
    {
        Debug.Log("Google Analytics: screen " + title);
    }
}
