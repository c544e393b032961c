// Stand-in for Google's GoogleAnalyticsV4 plug-in (a component in the scene that sends hits to
// Google Analytics; no package serves it): records and prints each screen logged, sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static GoogleAnalyticsV4 instance;
    public readonly List<string> Screens = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public void LogScreen(string title)
    {
        Screens.Add(title);
        Debug.Log("Analytics screen: " + title);
    }
}
