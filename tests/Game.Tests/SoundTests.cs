using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class SoundTests : HouseTest
    {
        [Fact]
        public void MuteStopsEverySoundAndUnmuteResumesThem()
        {
            house.Load();
            AudioController music = house.Screens.Scenes[0].controller;
            EngineHost.MovePointerToWorld(house.Cup.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            AudioController pickup = house.Sound.GetComponentsInChildren<AudioController>().Single(a => a.name == "eff_pick up");
            Assert.True(music.IsPlaying && pickup.IsPlaying);

            house.Sound.Mute = true;
            Assert.False(music.IsPlaying || pickup.IsPlaying);
            EngineHost.Run(2f);
            house.Sound.Mute = false;

            Assert.True(music.IsPlaying);
            Assert.True(pickup.IsPlaying);
        }

        [Fact]
        public void AnIdlePlayerIsReusedAndABusyOneIsNot()
        {
            house.Load();
            AudioController first = house.Sound.Play(SoundManager.SoundType.Effect, "drop");
            AudioController second = house.Sound.Play(SoundManager.SoundType.Effect, "drop");
            Assert.NotSame(first, second);

            EngineHost.Run(1.1f);
            Assert.False(first.IsPlaying);
            Assert.Same(first, house.Sound.Play(SoundManager.SoundType.Effect, "pick up"));
            Assert.Equal("eff_pick up", first.name);
        }

        [Fact]
        public void ALoopingOr3DPlayerKeepsItsClipAndIsNotReusedWhenMadeByInit()
        {
            house.Load();
            AudioController loop = house.Sound.Init(SoundManager.SoundType.Effect, "drop", 0.5f, true, house.Cup.transform, true);
            loop.Play();
            EngineHost.Run(3f);

            Assert.True(loop.IsPlaying);
            Assert.Same(house.Cup.transform, loop.transform.parent);
            Assert.Equal(1f, loop.GetComponent<AudioSource>().spatialBlend);
            loop.Stop();
            Assert.NotSame(loop, house.Sound.Play(SoundManager.SoundType.Effect, "drop"));
        }

        [Theory]
        [InlineData(SoundManager.SoundType.Effect, "drop", "drop")]
        [InlineData(SoundManager.SoundType.Music, "drop", "")]
        [InlineData(SoundManager.SoundType.Music, "bathroom music", "bathroom music")]
        public void AClipIsFoundByItsNameAmongItsType(SoundManager.SoundType type, string name, string found)
        {
            house.Load();

            Assert.Equal(found, house.Sound.Play(type, name).SoundClip.name);
        }
    }
}
