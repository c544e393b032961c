using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EmotionsTests : HouseTest
    {
        [Fact]
        public void ALongPressOnACharacterOpensItsEmotionMenu()
        {
            house.Load();
            EngineHost.MovePointerToWorld(house.Mom.transform.position);
            EngineHost.Press();
            EngineHost.Run(0.5f);
            Assert.False(house.Emotions.menu.activeSelf);
            EngineHost.Run(1f);
            Assert.True(house.Emotions.menu.activeSelf);
            Assert.Same(house.Mom, house.Emotions.selectedCharacter);
            Assert.Equal(house.Mom.transform.position, house.Emotions.transform.position);

            EngineHost.Release();
            EngineHost.Run(2.5f);
            Assert.True(house.Emotions.menu.activeSelf);
            EngineHost.Run(1f);
            Assert.False(house.Emotions.menu.activeSelf);
            NoErrors();
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void ADoubleTapOpensTheMenuAndATapElsewhereHidesIt(int taps, bool opens)
        {
            house.Load();
            for (int i = 0; i < taps; i++)
            {
                EngineHost.MovePointerToWorld(house.Mom.transform.position);
                EngineHost.Press();
                EngineHost.Step(2);
                EngineHost.Release();
                EngineHost.Step();
            }
            Assert.Equal(opens, house.Emotions.menu.activeSelf);

            house.Tap(new Vector3(-6f, 8f, 0f));
            Assert.False(house.Emotions.menu.activeSelf);
            NoErrors();
        }
    }
}
