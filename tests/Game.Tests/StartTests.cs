using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class StartTests : HouseTest
    {
        [Fact]
        public void TheHouseLoadsAndRunsFrameByFrame()
        {
            house.Load();
            EngineHost.Run(3f);

            NoErrors();
            Assert.Same(house.Game, GameManager.Instance);
            Assert.Equal(Scene.Type.FirstFloor, house.Screens.SelectedScene);
            Assert.Equal(new Vector3(0f, House.CameraY, -10f), house.Camera.transform.position);
            Assert.True(house.Screens.Scenes[0].controller.IsPlaying);
            Assert.True(house.Menu.MenuIsActive);
            Assert.Equal("X0", house.Menu.StarsAmmount.text);
        }
    }
}
