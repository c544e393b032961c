// Stand-in for the native app store plug-in's handler (it opens a game's page in the phone's
// store; no package serves it): records and prints each page asked for, opens nothing.
using System.Collections.Generic;
using UnityEngine;

public class AppstoreHandler : SingletonNativeAppStore<AppstoreHandler>
{
    public static readonly List<string> OpenedApps = new List<string>();

    public void openAppInStore(string appID)
    {
        OpenedApps.Add(appID);
        Debug.Log("App store page: " + appID);
    }
}
