using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class SaveTests : HouseTest
    {
        [Fact]
        public void ProgressIsSavedAndLoadedAtTheNextStart()
        {
            house.Load();
            house.Game.HeartsCollected = 3;
            house.Game.IAPCollected = 1;
            house.Game.CurrentDay = 2;
            house.Game.LastDay = 9;
            house.Game.LastRecivied = 2;
            house.Game.UnlockedItemsID.AddRange(new[] { 4, 11 });
            StarItem star = House.Child(house.Room, "Star", new Vector3(0f, 8f, 0f)).AddComponent<StarItem>();
            star.StarGo();
            EngineHost.Run(1.2f);
            Assert.Equal("X1", house.Menu.StarsAmmount.text);

            House next = new House().Load();

            Assert.Equal(3, next.Game.HeartsCollected);
            Assert.Equal(1, next.Game.StarsColected);
            Assert.Equal(1, next.Game.IAPCollected);
            Assert.Equal(new[] { 2, 9, 2 }, new[] { next.Game.CurrentDay, next.Game.LastDay, next.Game.LastRecivied });
            Assert.Equal(new List<int> { 4, 11 }, next.Game.UnlockedItemsID);
        }

        [Fact]
        public void TheFirstStartSavesANewGame()
        {
            Assert.False(PlayerPrefs.HasKey("SAVE"));
            house.Load();
            Assert.True(PlayerPrefs.HasKey("SAVE"));

            House next = new House().Load();

            Assert.Equal(0, next.Game.StarsColected);
            Assert.Empty(next.Game.UnlockedItemsID);
            NoErrors();
        }
    }
}
