// Stand-in for Unity's UnityEngine.Application (the engine is not available here): the data
// folder (DOLLHOUSE_DATA, else a folder in the temp directory), the platform, and OpenURL, which
// records and prints the address instead of opening it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DOLLHOUSE_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetTempPath(), "dollhouse");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isMobilePlatform { get { return false; } }

        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }
}
