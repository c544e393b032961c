// Stand-in for Unity's UnityEngine.SystemInfo (the engine is not available here): this machine's
// name as the device id, its operating system and its memory.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }

        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
    }
}
