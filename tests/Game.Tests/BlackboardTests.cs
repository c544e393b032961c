using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class BlackboardTests : HouseTest
    {
        [Fact]
        public void DraggingOnTheBoardPaintsALineInTheChosenChalk()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("chalk on board")).ToArray();
            Color board = new Color(0.1f, 0.3f, 0.2f, 1f);
            GameObject wall = House.Child(house.Room, "Blackboard", new Vector3(-6f, 5f, 0f));
            wall.AddComponent<BoxCollider2D>().size = new Vector2(7.5f, 4.35f);
            Painter painter = wall.AddComponent<Painter>();
            painter.baseTex = new Texture2D(1, 1);
            painter.blackBoardColor = board;
            PickController stick = house.Prop("RedChalk", new Vector3(-1f, 2f, 0f), new Vector2(0.4f, 0.2f));
            stick.disableMove = true;
            Chalk chalk = stick.gameObject.AddComponent<Chalk>();
            chalk.painter = painter;
            chalk.color = Color.red;
            chalk.brushSize = 9f;
            house.Load();

            house.Tap(stick.transform.position);
            EngineHost.MovePointerToWorld(new Vector3(-8f, 5f, 0f));
            EngineHost.Step();
            EngineHost.Press();
            for (int i = 0; i <= 10; i++)
            {
                EngineHost.MovePointerToWorld(new Vector3(-8f + 0.4f * i, 5f, 0f));
                EngineHost.Step();
            }
            Assert.True(painter.ac.IsPlaying);
            EngineHost.Release();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(new Vector3(-8f, 6f, 0f));
            EngineHost.Step(3);

            Texture2D tex = painter.baseTex;
            Assert.Equal(750, tex.width);
            Assert.Equal(Color.red, tex.GetPixel(375, 217));
            Assert.Equal(Color.red, tex.GetPixel(180, 217));
            Assert.Equal(Color.red, tex.GetPixel(570, 219));
            Assert.Equal(board, tex.GetPixel(375, 225));
            Assert.Equal(board, tex.GetPixel(165, 217));
            Assert.Equal(board, tex.GetPixel(375, 317));
            Assert.False(painter.ac.IsPlaying);
            NoErrors();
        }
    }
}
