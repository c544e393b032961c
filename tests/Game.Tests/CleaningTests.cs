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
        readonly Mop mopping;
        readonly PickController bucketProp, broom, detergent, mop, spray;
        static readonly Vector3 OnTheFloor = new Vector3(-5f, 4.5f, 0f);

        // The cleaning corner as the scene has it: the floor (L_FREEZE), a tap over a water socket,
        // a bucket (water, colours, pour and mop sockets), detergent, a mop, a broom, a window spray.
        public CleaningTests()
        {
            GameObject floor = House.Child(house.Room, "FloorArea", new Vector3(0f, 3f, 0f));
            floor.layer = LayerMask.NameToLayer("L_FREEZE");
            floor.AddComponent<BoxCollider2D>().size = new Vector2(30f, 3f);

            PickController tapProp = house.Prop("Tap", new Vector3(4f, 10f, 0f), new Vector2(0.6f, 0.6f));
            tapProp.disableMove = true;
            House.Hidden(tapProp, "Running");
            tap = tapProp.gameObject.AddComponent<Tap>();
            tap.ps = House.Particles(tapProp);
            tap.loop = house.Effect("tap");
            tap.waterSocket = house.Socket(house.Room, "WaterSocket", new Vector3(4f, 7f, 0f), TagName.WaterSocket, new Vector2(2f, 2f));

            bucketProp = house.Prop("Bucket", new Vector3(-2f, 7f, 0f), new Vector2(1.5f, 1.5f), TagName.WaterSocket);
            bucket = bucketProp.gameObject.AddComponent<Bucket>();
            bucket.tap = tap;
            bucket.growThis = House.Child(bucketProp.gameObject, "Water", new Vector3(0f, -0.5f, 0f)).transform;
            bucket.growThis.localScale = new Vector3(0.7f, 1f, 1f);
            bucket.colorGreen = House.Child(bucketProp.gameObject, "Green", Vector3.zero).AddComponent<Animator>();
            bucket.colorBlue = House.Child(bucketProp.gameObject, "Blue", Vector3.zero).AddComponent<Animator>();
            bucket.colorGreen.transform.localScale = bucket.colorBlue.transform.localScale = Vector3.one * 0.01f;
            bucket.canPour = house.Socket(bucketProp.gameObject, "Pour", new Vector3(0f, 0.8f, 0f), TagName.PourSocket, Vector2.one);
            bucket.canPour.doNotAcceptAnything = true;

            detergent = house.Prop("Detergent", new Vector3(-6f, 8f, 0f), new Vector2(0.5f, 1f), TagName.PourSocket);
            detergent.targetContainers[0].onlyDetectHover = true;
            CleaningForFloor pouring = detergent.gameObject.AddComponent<CleaningForFloor>();
            pouring.pouring = house.Effect("pouring");
            pouring.disableThis = House.Child(detergent.gameObject, "Cap", Vector3.zero);
            pouring.ps = House.Particles(detergent);

            mop = house.Prop("Mop", new Vector3(8f, 8f, 0f), new Vector2(0.5f, 3f), TagName.MopSocket);
            mopping = mop.gameObject.AddComponent<Mop>();
            mopping.mopSocket = house.Socket(bucketProp.gameObject, "MopSocket", new Vector3(0.5f, 0.5f, 0f), TagName.MopSocket, Vector2.one * 0.5f);
            mopping.mopSocket.gameObject.AddComponent<OverriderSortOrder>();
            mopping.bucket = bucket;
            mopping.ps = House.Particles(mop);
            mopping.spark = House.Particles(mop);
            mopping.loop = house.Effect("mopping");
            mopping.targetPoint = House.Child(mop.gameObject, "Cloth", new Vector3(0f, -1.5f, 0f)).transform;

            broom = house.Prop("Broom", new Vector3(-8f, 8f, 0f), new Vector2(0.5f, 3f));
            Broom sweeping = broom.gameObject.AddComponent<Broom>();
            sweeping.sweeping = house.Effect("sweeping");
            sweeping.targetPoint = House.Child(broom.gameObject, "Brush", new Vector3(0f, -1.5f, 0f)).transform;

            spray = house.Prop("Spray", new Vector3(-4f, 8f, 0f), new Vector2(0.5f, 1f), TagName.Windows);
            CleanSpray cleanSpray = spray.gameObject.AddComponent<CleanSpray>();
            cleanSpray.ps = House.Particles(spray);
            cleanSpray.rotateThis = House.Child(spray.gameObject, "Nozzle", Vector3.zero).transform;
            cleanSpray.cleanSpray = house.Effect("spray");
            house.Socket(house.Room, "Window", new Vector3(-6f, 12f, 0f), TagName.Windows, new Vector2(3f, 2f));
            house.Load();
        }

        // Whether a sound of the owner's (or of that clip, among all) is playing.
        internal static bool Sounding(Component owner, string clip = "")
        {
            return owner.GetComponentsInChildren<AudioController>().Any(a => a.IsPlaying && a.name.EndsWith(clip));
        }

        void FillTheBucket()
        {
            house.Drag(bucketProp, tap.waterSocket.transform.position);
            house.Tap(tap.transform.position);
        }

        [Fact]
        public void TheBucketFillsUnderTheTapTakesDetergentAndWetsTheMopThatCleansTheFloor()
        {
            FillTheBucket();
            Assert.True(tap.isOn && tap.ps.isPlaying && Sounding(tap));
            EngineHost.Run(2f);
            Assert.True(bucket.isFull && !bucket.canPour.doNotAcceptAnything);
            Assert.False(tap.isOn || tap.ps.isPlaying || Sounding(tap));

            house.Hold(detergent, bucket.canPour.transform.position);
            Assert.True(bucket.isGreen && detergent.GetComponent<CleaningForFloor>().ps.isPlaying);
            Assert.Equal("Coloring", bucket.colorGreen.currentState);
            EngineHost.Release();
            EngineHost.Step();

            house.Hold(mop, mopping.mopSocket.transform.position);
            Assert.Equal(1, bucket.times);
            house.Hold(mop, OnTheFloor);
            Assert.True(mopping.spark.isPlaying && mopping.ps.isPlaying && Sounding(mop));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(mopping.ps.isPlaying || Sounding(mop));
            NoErrors();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheBucketFillsOnlyWhileUnderTheRunningTap(bool tapFirst)
        {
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
            Assert.True(tap.isOn && !bucket.isFull);
            house.Hold(detergent, bucket.canPour.transform.position);
            Assert.False(bucket.isGreen || detergent.GetComponent<CleaningForFloor>().ps.isPlaying);
            NoErrors();
        }

        [Fact]
        public void AFullBucketWetsTheMopThreeTimesThenIsEmpty()
        {
            FillTheBucket();
            for (int dip = 0; dip < 3; dip++)
            {
                EngineHost.Run(dip == 0 ? 2f : 17f);
                Assert.True(bucket.isFull);
                house.Hold(mop, mopping.mopSocket.transform.position);
                house.Hold(mop, OnTheFloor);
                Assert.True(mopping.spark.isPlaying);
                EngineHost.Release();
            }
            EngineHost.Step();
            Assert.False(bucket.isFull);
            Assert.Equal(-0.5f, bucket.growThis.localPosition.y, 3);
            Assert.Equal("Decoloring", bucket.colorGreen.currentState);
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
    }
}
