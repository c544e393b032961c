using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class GroomingTests : HouseTest
    {
        [Theory]
        [InlineData("HairDryer")]
        [InlineData("Razor")]
        [InlineData("Parfume")]
        [InlineData("ToothBrush")]
        public void AGroomingToolWorksAtTheHeadOrMouthAndStopsWhenTakenAway(string tool)
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("buzz")).ToArray();
            AudioClip buzz = house.Sound.audioEffs.Last();
            PickController pc = house.Prop(tool, new Vector3(-3f, 2f, 0f), new Vector2(0.5f, 0.3f), TagName.CharMouth);
            pc.targetContainers[0].onlyDetectHover = true;
            ParticleSystem ps = House.Child(pc.gameObject, "Spray", Vector3.zero).AddComponent<ParticleSystem>();
            ps.playOnAwake = false;
            Vector3 at = house.Mom.Mouth.container.transform.position;
            switch (tool)
            {
                case "HairDryer":
                    HairDryer dryer = pc.gameObject.AddComponent<HairDryer>();
                    dryer.soundToPlay = buzz;
                    dryer.LoopTheSound = true;
                    dryer.sprayEffect = ps;
                    House.Child(house.Mom.Hair.container.gameObject, "Curls", Vector3.zero);
                    at = house.Mom.Hat.container.transform.position;
                    break;
                case "Razor":
                    pc.gameObject.AddComponent<Razor>().loop = buzz;
                    break;
                case "Parfume":
                    Parfume parfume = pc.gameObject.AddComponent<Parfume>();
                    parfume.soundPerfume = buzz;
                    parfume.ps = ps;
                    parfume.inHand = pc.MainSprite;
                    parfume.onShelf = House.Child(pc.gameObject, "OnShelf", Vector3.zero).AddComponent<SpriteRenderer>();
                    break;
                case "ToothBrush":
                    ToothBrush brush = pc.gameObject.AddComponent<ToothBrush>();
                    brush.loop = buzz;
                    brush.offset = new Vector2(-0.5f, 0.5f);
                    at += new Vector3(0f, -0.1f, 0f);
                    break;
            }
            house.Load();

            house.Hold(pc, at, 1f);
            Assert.Contains(Object.FindObjectsOfType<AudioController>(), a => a.SoundClip == buzz && a.IsPlaying);
            Assert.Equal(tool == "HairDryer", ps.isPlaying);
            house.Hold(pc, at + new Vector3(-4f, -1f, 0f), 1.2f);
            Assert.DoesNotContain(Object.FindObjectsOfType<AudioController>(), a => a.SoundClip == buzz && a.IsPlaying);
            Assert.False(ps.isPlaying);
            NoErrors();
        }
    }
}
