using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class BathroomTests : HouseTest
    {
        PickController Button(string name, Vector3 pos)
        {
            PickController pc = house.Prop(name, pos, V(0.6f, 0.6f));
            pc.disableMove = true;
            pc.gameObject.AddComponent<Animator>();
            return pc;
        }

        [Fact]
        public void TheTapsFillTheTubWhichOnceFullTakesAToyThenDrainsLaterAndThrowsItOut()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("water", "bubbles")).ToArray();
            GameObject bath = House.Child(house.Room, "Bath", V(-2f, 2f));
            Container tub = house.Socket(bath, "InWater", Vector3.zero, TagName.TubWater, V(3f, 1f));
            tub.doNotAcceptAnything = true;
            WaterInBath water = House.Child(bath, "Water", Vector3.zero).AddComponent<WaterInBath>();
            water.transform.localScale = Vector3.zero;
            water.gameObject.AddComponent<Animator>();
            water.con = tub;
            SinkLeftRight taps = water.sink = bath.AddComponent<SinkLeftRight>();
            PickController left = taps.sinkLeft = Button("LeftTap", V(-4f, 4f));
            PickController right = taps.sinkRight = Button("RightTap", V(-3f, 4f));
            taps.ps = House.Child(bath, "Flow", Vector3.zero).AddComponent<ParticleSystem>();
            taps.ps.playOnAwake = false;
            taps.waterInBath = water.transform;
            taps.loop = house.Sound.audioEffs[house.Sound.audioEffs.Length - 2];
            PickController duck = house.Prop("Duck", V(2f, 2f), V(0.5f, 0.5f), TagName.TubWater);
            // a swinging toy like Newton's cradle, which the draining tub throws out
            duck.gameObject.AddComponent<Animator>();
            duck.gameObject.AddComponent<MovingBalls>();
            duck.gameObject.AddComponent<MovingBallsPickController>();
            PickController shampoo = house.Prop("Shampoo", V(1f, 2f), V(0.3f, 0.6f), TagName.TubWater);
            shampoo.targetContainers[0].onlyDetectHover = true;
            Shampoo foam = shampoo.gameObject.AddComponent<Shampoo>();
            foam.wib = water;
            foam.bubbles = house.Sound.audioEffs.Last();
            house.Load();

            foreach (PickController tap in new[] { left, right, left })
                house.Tap(tap.transform.position);
            EngineHost.Run(2f);
            float level = water.transform.localScale.x;
            Assert.True(taps.ps.isPlaying && level > 0.15f);
            house.Tap(right.transform.position);
            EngineHost.Run(1f);
            Assert.Equal(level, water.transform.localScale.x, 3);
            Assert.False(taps.ps.isPlaying || taps.isFlowing);
            house.Drag(duck, tub.transform.position);
            Assert.Same(house.Floor.transform, duck.transform.parent);

            house.Tap(left.transform.position);
            EngineHost.Run(11f);
            Assert.True(water.bathIsFull && !taps.isOnLeft && !taps.ps.isPlaying);
            Assert.Equal(1f, water.transform.localScale.x, 2);
            house.Drag(duck, tub.transform.position);
            Assert.Same(tub.transform, duck.transform.parent);
            house.Hold(shampoo, tub.transform.position + Vector3.right, 0.2f);
            EngineHost.Release();
            Assert.Equal("FoamOn", water.GetComponent<Animator>().currentState);
            EngineHost.Run(180f);
            Assert.Equal("FoamOff", water.GetComponent<Animator>().currentState);
            Assert.Same(tub.transform, duck.transform.parent);
            EngineHost.Run(40f);
            Assert.Same(house.Floor.transform, duck.transform.parent);
            Assert.True(water.transform.localScale.x < 0.01f && !water.bathIsFull && tub.doNotAcceptAnything);
            NoErrors();
        }

        [Fact]
        public void TheCabinetKeyUnlocksTheBathDoorsWhichThenOpenOnATap()
        {
            DoorBath[] doors = new[] { -3f, -1f }.Select(x => Button("Door", V(x, 3f)).gameObject.AddComponent<DoorBath>()).ToArray();
            Container keyhole = house.Socket(doors[0].gameObject, "Keyhole", V(0.6f, -0.6f), TagName.KeySocketBath, V(0.3f, 0.3f));
            keyhole.gameObject.AddComponent<OverriderSortOrder>();
            PickController key = house.Prop("Key", V(2f, 2f), V(0.3f, 0.2f), TagName.KeySocketBath);
            key.gameObject.AddComponent<Animator>();
            KeyOnDoor k = key.gameObject.AddComponent<KeyOnDoor>();
            k.left = doors[0];
            k.right = doors[1];
            k.keyInHand = key.MainSprite;
            k.keyOverSocket = House.Child(key.gameObject, "InLock", Vector3.zero).AddComponent<SpriteRenderer>();
            house.Load();

            house.Tap(doors[1].transform.position);
            Assert.False(doors[1].isOn);
            house.Drag(key, keyhole.transform.position);
            Assert.Same(keyhole.transform, key.transform.parent);
            Assert.Equal("Opening", key.GetComponent<Animator>().currentState);
            house.Tap(doors[1].transform.position);
            Assert.True(doors[1].isOn && doors.All(d => d.isOpened));
            Assert.Equal("Open", doors[1].GetComponent<Animator>().currentState);
            NoErrors();
        }

        [Theory]
        [InlineData(CharController.CharacterType.TEENGIRL, -90f, -40f)]
        [InlineData(CharController.CharacterType.BOY, -60f, -50f)]
        [InlineData(CharController.CharacterType.DAD, -80f, -70f)]
        public void TheScaleNeedleTurnsByTheSizeOfWhoStandsOnIt(CharController.CharacterType type, float min, float max)
        {
            PickController who = house.Character("Who", type, V(-3f, 3.5f)).GetComponent<PickController>();
            who.targetContainers.Add(new PickController.TargetContainer { tagName = TagName.StandingArea });
            Container scale = house.Socket(house.Room, "Scale", V(1f, 2.5f), TagName.StandingArea, V(1f, 4f));
            WeightMachine machine = scale.gameObject.AddComponent<WeightMachine>();
            machine.minAngle = -60;
            machine.maxAngle = -70;
            machine.rotate = House.Child(house.Room, "Needle", Vector3.zero).transform;
            house.Load();

            house.Drag(who, scale.transform.position);
            Assert.InRange(machine.rotate.localEulerAngles.z - 360f, min, max);
            house.Drag(who, V(-3f, 3.5f));
            Assert.Equal(0f, machine.rotate.localEulerAngles.z);
            NoErrors();
        }
    }
}
