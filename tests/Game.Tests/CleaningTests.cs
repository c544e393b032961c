using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class CleaningTests : HouseTest
    {
        readonly Tap tap;
        readonly Bucket bucket;
        readonly PickController broom, detergent, mop, spray;

        // The cleaning corner as the scene has it: a floor to clean, a tap over a water socket, a
        // bucket (water, two colours, a pour socket and a mop socket), detergent, a mop, a broom, a
        // window spray.
        public CleaningTests()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("sweeping", "tap", "pouring", "mopping", "bucket", "spray")).ToArray();
            GameObject floor = House.Child(house.Room, "FloorArea", new Vector3(0f, 3f, 0f));
            floor.layer = LayerMask.NameToLayer("L_FREEZE");
            floor.AddComponent<BoxCollider2D>().size = new Vector2(30f, 3f);

            PickController tapProp = house.Prop("Tap", new Vector3(4f, 10f, 0f), new Vector2(0.6f, 0.6f));
            tapProp.disableMove = true;
            House.Child(tapProp.gameObject, "Running", Vector3.zero).AddComponent<SpriteRenderer>().enabled = false;
            tap = tapProp.gameObject.AddComponent<Tap>();
            tap.ps = Particles(tapProp.gameObject);
            tap.loop = Clip("tap");
            tap.waterSocket = house.Socket(house.Room, "WaterSocket", new Vector3(4f, 7f, 0f), TagName.WaterSocket, new Vector2(2f, 2f));

            PickController bucketProp = house.Prop("Bucket", new Vector3(-2f, 7f, 0f), new Vector2(1.5f, 1.5f), TagName.WaterSocket);
            bucket = bucketProp.gameObject.AddComponent<Bucket>();
            bucket.tap = tap;
            bucket.growThis = House.Child(bucketProp.gameObject, "Water", new Vector3(0f, -0.5f, 0f)).transform;
            bucket.growThis.localScale = new Vector3(0.7f, 1f, 1f);
            bucket.colorGreen = House.Child(bucketProp.gameObject, "Green", Vector3.zero).AddComponent<Animator>();
            bucket.colorBlue = House.Child(bucketProp.gameObject, "Blue", Vector3.zero).AddComponent<Animator>();
            bucket.colorGreen.transform.localScale = bucket.colorBlue.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            bucket.canPour = house.Socket(bucketProp.gameObject, "Pour", new Vector3(0f, 0.8f, 0f), TagName.PourSocket, new Vector2(1f, 1f));
            bucket.canPour.doNotAcceptAnything = true;
            Container mopSocket = house.Socket(bucketProp.gameObject, "MopSocket", new Vector3(0.5f, 0.5f, 0f), TagName.MopSocket, new Vector2(0.5f, 0.5f));
            mopSocket.gameObject.AddComponent<OverriderSortOrder>();

            detergent = house.Prop("Detergent", new Vector3(-6f, 8f, 0f), new Vector2(0.5f, 1f), TagName.PourSocket);
            detergent.targetContainers[0].onlyDetectHover = true;
            CleaningForFloor pouring = detergent.gameObject.AddComponent<CleaningForFloor>();
            pouring.pouring = Clip("pouring");
            pouring.disableThis = House.Child(detergent.gameObject, "Cap", Vector3.zero);
            pouring.ps = Particles(detergent.gameObject);

            mop = house.Prop("Mop", new Vector3(8f, 8f, 0f), new Vector2(0.5f, 3f), TagName.MopSocket);
            Mop mopping = mop.gameObject.AddComponent<Mop>();
            mopping.mopSocket = mopSocket;
            mopping.bucket = bucket;
            mopping.ps = Particles(mop.gameObject);
            mopping.spark = Particles(mop.gameObject);
            mopping.loop = Clip("mopping");
            mopping.bucketWithWater = Clip("bucket");
            mopping.targetPoint = House.Child(mop.gameObject, "Cloth", new Vector3(0f, -1.5f, 0f)).transform;

            broom = house.Prop("Broom", new Vector3(-8f, 8f, 0f), new Vector2(0.5f, 3f));
            Broom sweeping = broom.gameObject.AddComponent<Broom>();
            sweeping.sweeping = Clip("sweeping");
            sweeping.targetPoint = House.Child(broom.gameObject, "Brush", new Vector3(0f, -1.5f, 0f)).transform;

            spray = house.Prop("Spray", new Vector3(-4f, 8f, 0f), new Vector2(0.5f, 1f), TagName.Windows);
            CleanSpray cleanSpray = spray.gameObject.AddComponent<CleanSpray>();
            cleanSpray.ps = Particles(spray.gameObject);
            cleanSpray.rotateThis = House.Child(spray.gameObject, "Nozzle", Vector3.zero).transform;
            cleanSpray.cleanSpray = Clip("spray");
            house.Socket(house.Room, "Window", new Vector3(-6f, 12f, 0f), TagName.Windows, new Vector2(3f, 2f));
            house.Load();
        }

        AudioClip Clip(string name)
        {
            return house.Sound.audioEffs.First(c => c.name == name);
        }

        static ParticleSystem Particles(GameObject parent)
        {
            ParticleSystem ps = House.Child(parent, "Particles", Vector3.zero).AddComponent<ParticleSystem>();
            ps.playOnAwake = false;
            return ps;
        }

        static bool Sounding(Component owner, string clip = "")
        {
            return owner.GetComponentsInChildren<AudioController>().Any(a => a.IsPlaying && a.name.EndsWith(clip));
        }

        [Fact]
        public void TheBucketFillsUnderTheTapTakesDetergentAndWetsTheMopThatCleansTheFloor()
        {
            house.Drag(bucket.GetComponent<PickController>(), tap.waterSocket.transform.position);
            house.Tap(tap.transform.position);
            Assert.True(tap.isOn && tap.ps.isPlaying && Sounding(tap));

            EngineHost.Run(2f);
            Assert.Same(tap.waterSocket.transform, bucket.transform.parent);
            Assert.True(bucket.isFull);
            Assert.False(bucket.canPour.doNotAcceptAnything);
            Assert.False(tap.isOn || tap.ps.isPlaying || Sounding(tap));

            house.Hold(detergent, bucket.canPour.transform.position);
            Assert.True(bucket.isGreen);
            Assert.Equal("Coloring", bucket.colorGreen.currentState);
            Assert.True(detergent.GetComponent<CleaningForFloor>().ps.isPlaying);
            EngineHost.Release();
            EngineHost.Step();

            Mop mopping = mop.GetComponent<Mop>();
            house.Hold(mop, mopping.mopSocket.transform.position);
            Assert.Equal(1, bucket.times);
            house.Hold(mop, new Vector3(-5f, 4.5f, 0f));
            Assert.True(mopping.spark.isPlaying && mopping.ps.isPlaying && Sounding(mop));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(mopping.ps.isPlaying || Sounding(mop));
            NoErrors();
        }

        [Fact]
        public void TheBroomSoundsOnlyWhileItMovesOnTheFloor()
        {
            house.Hold(broom, new Vector3(-8f, 10f, 0f));
            Assert.False(Sounding(broom));
            house.Hold(broom, new Vector3(-2f, 4.5f, 0f));
            Assert.True(Sounding(broom));
            EngineHost.Step(5);
            Assert.False(Sounding(broom));
            house.Hold(broom, new Vector3(2f, 4.5f, 0f));
            Assert.True(Sounding(broom));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(Sounding(broom));
            NoErrors();
        }

        [Fact]
        public void TheSprayPuffsAtAWindowAndStopsAwayFromIt()
        {
            CleanSpray cleanSpray = spray.GetComponent<CleanSpray>();
            house.Hold(spray, new Vector3(-6f, 12f, 0f));
            Assert.Equal(330f, cleanSpray.rotateThis.localEulerAngles.z, 2);
            Assert.True(Sounding(house.Sound, "spray"));
            int puffing = 0;
            for (int i = 0; i < 30; i++, EngineHost.Step())
                puffing += cleanSpray.ps.isPlaying ? 1 : 0;
            Assert.InRange(puffing, 5, 25);

            house.Hold(spray, new Vector3(2f, 8f, 0f));
            EngineHost.Run(1.5f);
            Assert.False(cleanSpray.ps.isPlaying || Sounding(house.Sound, "spray"));
            Assert.Equal(0f, cleanSpray.rotateThis.localEulerAngles.z, 2);
            NoErrors();
        }
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheBucketFillsOnlyWhileUnderTheRunningTap(bool tapFirst)
        {
            PickController bucketProp = bucket.GetComponent<PickController>();
            if (tapFirst)
                house.Tap(tap.transform.position);
            house.Drag(bucketProp, tap.waterSocket.transform.position);
            if (!tapFirst)
                house.Tap(tap.transform.position);
            EngineHost.Step(10);
            float level = bucket.growThis.localPosition.y;
            Assert.True(level > -0.45f);

            house.Drag(bucketProp, new Vector3(-2f, 7f, 0f));
            EngineHost.Run(2f);
            Assert.Equal(level, bucket.growThis.localPosition.y, 3);
            Assert.False(bucket.isFull);
            Assert.True(tap.isOn);

            house.Hold(detergent, bucket.canPour.transform.position);
            Assert.False(bucket.isGreen || detergent.GetComponent<CleaningForFloor>().ps.isPlaying);
            NoErrors();
        }

        [Fact]
        public void AFullBucketWetsTheMopThreeTimesThenIsEmpty()
        {
            Mop mopping = mop.GetComponent<Mop>();
            house.Drag(bucket.GetComponent<PickController>(), tap.waterSocket.transform.position);
            house.Tap(tap.transform.position);
            for (int dip = 0; dip < 3; dip++)
            {
                EngineHost.Run(dip == 0 ? 2f : 17f);
                Assert.True(bucket.isFull);
                house.Hold(mop, mopping.mopSocket.transform.position);
                house.Hold(mop, new Vector3(-5f, 4.5f, 0f));
                Assert.True(mopping.spark.isPlaying);
                EngineHost.Release();
            }
            Assert.False(bucket.isFull);
            Assert.Equal(-0.5f, bucket.growThis.localPosition.y, 3);
            Assert.Equal("Decoloring", bucket.colorGreen.currentState);
            NoErrors();
        }
    }
}
