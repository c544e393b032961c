using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class RoomTests : HouseTest
    {
        ButtonGoToScene Arrow(Vector3 position, Scene.Type to)
        {
            PickController pc = house.Prop("Arrow", position, new Vector2(1f, 1f));
            pc.disableMove = true;
            ButtonGoToScene arrow = pc.gameObject.AddComponent<ButtonGoToScene>();
            arrow.GoToScene = to;
            return arrow;
        }

        [Fact]
        public void AnArrowTakesTheCameraToTheNextRoom()
        {
            Arrow(new Vector3(8f, 8f, 0f), Scene.Type.Bathroom);
            house.Load();
            var loaded = new List<Scene.Type>();
            EventsManager.Instance.OnLoadScene += loaded.Add;

            house.Tap(new Vector3(8f, 8f, 0f));

            Assert.Equal(Scene.Type.Bathroom, house.Screens.SelectedScene);
            Assert.Equal(new List<Scene.Type> { Scene.Type.Bathroom }, loaded);
            Assert.Equal(45f, house.Camera.transform.position.x, 3);
            Assert.False(house.Screens.Scenes[0].controller.IsPlaying);
            Assert.True(house.Screens.Scenes[1].controller.IsPlaying);
            Assert.Equal(new List<string> { "FirstFloor", "Bathroom" }, GoogleAnalyticsV4.instance.Screens);
            NoErrors();
        }

        [Fact]
        public void APropHeldOverAnArrowGoesThroughIt()
        {
            Arrow(new Vector3(-8f, 8f, 0f), Scene.Type.Bathroom);
            house.Load();

            EngineHost.MovePointerToWorld(house.Cup.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(new Vector3(-8f, 8f, 0f));
            EngineHost.Run(0.5f);
            Assert.Equal(Scene.Type.FirstFloor, house.Screens.SelectedScene);
            EngineHost.Run(0.5f);

            Assert.Equal(Scene.Type.Bathroom, house.Screens.SelectedScene);
        }

        [Fact]
        public void DraggingEmptySpaceScrollsTheRoomAndGoesOnByInertia()
        {
            house.Load();
            EngineHost.MovePointerToWorld(new Vector3(2f, 10f, 0f));
            EngineHost.Press();
            EngineHost.Step();
            for (int i = 0; i < 5; i++)
            {
                EngineHost.MovePointer(UnityEngine.Input.mousePosition + new Vector3(20f, 0f, 0f));
                EngineHost.Step();
            }
            float released = house.Camera.transform.position.x;
            Assert.Equal(-1.6f, released, 3);
            EngineHost.Release();
            EngineHost.Run(1f);

            Assert.True(house.Camera.transform.position.x < released - 0.1f);
        }

        [Fact]
        public void ScrollingStopsAtTheRoomsEdge()
        {
            house.Load();
            EngineHost.MovePointerToWorld(new Vector3(-8f, 10f, 0f));
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointer(new Vector2(1200f, 700f));
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.Run(1f);

            Assert.Equal(-15f + 10.24f + 0.01f, house.Camera.transform.position.x, 3);
        }
    }
}
