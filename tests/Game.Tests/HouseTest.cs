using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from a freshly built house with its own empty save folder.
    public abstract class HouseTest
    {
        protected readonly House house;

        protected HouseTest()
        {
            Environment.SetEnvironmentVariable("DOLLHOUSE_DATA", Path.Combine(Path.GetTempPath(), "dollhouse-tests", Guid.NewGuid().ToString("N")));
            house = new House();
        }

        protected static void NoErrors()
        {
            Assert.Empty(EngineHost.Errors);
        }

        protected static Vector3 V(float x, float y)
        {
            return new Vector3(x, y, 0f);
        }

        // Whether a sound of that clip plays now.
        protected static bool Playing(string clip)
        {
            return UnityEngine.Object.FindObjectsOfType<AudioController>().Any(a => a.IsPlaying && a.SoundClip.name == clip);
        }
    }
}
