using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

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
    }
}
