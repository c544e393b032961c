using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class SwitchesTests : HouseTest
    {
        // A prop that is only tapped (switches, doors, lamps), with an animator for its look.
        PickController Button(string name, Vector3 position, params string[] clips)
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips(clips)).ToArray();
            PickController pc = house.Prop(name, position, new Vector2(1f, 1f));
            pc.disableMove = true;
            pc.GetComponent<PolygonCollider2D>().enabled = false;
            pc.gameObject.AddComponent<Animator>();
            return pc;
        }

        AudioClip Clip(string name)
        {
            return house.Sound.audioEffs.FirstOrDefault(c => c.name == name);
        }

        static SpriteRenderer Sprite(Component parent, string name, bool on)
        {
            SpriteRenderer sr = House.Child(parent.gameObject, name, Vector3.zero).AddComponent<SpriteRenderer>();
            sr.sprite = House.Blank(1f, 1f);
            sr.enabled = on;
            return sr;
        }

        static string State(Component c)
        {
            return c.GetComponent<Animator>().currentState;
        }

        // A prop that can be carried, kept inside another object as the scene places it.
        PickController Inside(Component parent, string name, Vector3 localPosition, params TagName[] targets)
        {
            PickController pc = house.Prop(name, Vector3.zero, new Vector2(0.4f, 0.4f), targets);
            pc.transform.SetParent(parent.transform, false);
            pc.transform.localPosition = localPosition;
            pc.MainSprite.sortingOrder = 5;
            return pc;
        }

        SwitchHandler Light(string name, Vector3 position, bool turnedOn, string loop)
        {
            SwitchHandler light = Button(name, position, "switch on", "switch off", "hum").gameObject.AddComponent<SwitchHandler>();
            light.isTurnedOn = turnedOn;
            light.openSound = Clip("switch on");
            light.closeSound = Clip("switch off");
            light.loop = Clip(loop);
            Sprite(light, "Glow", false);
            return light;
        }

        [Theory]
        [InlineData(false, "hum")]
        [InlineData(true, "hum")]
        [InlineData(false, null)]
        public void ALightSwitchTurnsTheLightOnAndOff(bool turnedOn, string loop)
        {
            SwitchHandler light = Light("Switch", new Vector3(-4f, 10f, 0f), turnedOn, loop);
            light.Darkness = Sprite(house.Floor.transform, "Darkness", true);
            SpriteRenderer glow = light.transform.Find("Glow").GetComponent<SpriteRenderer>();
            house.Load();

            Assert.Equal(turnedOn, light.isOn);
            Assert.Equal(turnedOn, glow.enabled);
            Assert.Equal(!turnedOn, light.Darkness.enabled);
            house.Tap(light.transform.position);
            Assert.Equal(!turnedOn, light.isOn && glow.enabled && !light.Darkness.enabled);
            Assert.True(Playing(turnedOn ? "switch off" : "switch on"));
            Assert.Equal(!turnedOn && loop != null, Playing("hum"));
            house.Tap(light.transform.position);
            Assert.Equal(turnedOn && loop != null, Playing("hum"));
            NoErrors();
        }

        [Fact]
        public void TheMasterSwitchTurnsEveryLightOnThenOff()
        {
            SwitchHandler[] lights = { Light("Lamp", new Vector3(-4f, 10f, 0f), true, null), Light("Ceiling", new Vector3(-2f, 10f, 0f), false, null) };
            GlobalSwitchController master = Button("Master", new Vector3(2f, 10f, 0f)).gameObject.AddComponent<GlobalSwitchController>();
            master.lights = lights;
            SpriteRenderer up = master.GetComponentInChildren<SpriteRenderer>(true);
            Sprite(master, "Down", false);
            house.Load();

            house.Tap(master.transform.position);
            Assert.All(lights, l => Assert.True(l.isOn));
            Assert.False(up.enabled);
            house.Tap(master.transform.position);
            Assert.All(lights, l => Assert.False(l.isOn));
            Assert.True(up.enabled);
            NoErrors();
        }
    

        [Fact]
        public void ADoorOpensAndClosesAndTheRightDoorClosesIt()
        {
            DoorHandeler door = Button("Door", new Vector3(-4f, 10f, 0f), "door open", "door close").gameObject.AddComponent<DoorHandeler>();
            door.openSound = Clip("door open");
            door.closeSound = Clip("door close");
            RightDoor right = Button("RightDoor", new Vector3(4f, 10f, 0f)).gameObject.AddComponent<RightDoor>();
            right.door = door;
            string raised = "";
            house.Load();
            door.OnOpen += () => raised += "open ";
            door.OnClosed += () => raised += "closed ";

            house.Tap(right.transform.position);
            Assert.False(door.isOpen);
            house.Tap(door.transform.position);
            Assert.True(door.isOpen && Playing("door open"));
            Assert.Equal("Open", State(door));
            house.Tap(right.transform.position);
            Assert.False(door.isOpen);
            Assert.True(Playing("door close"));
            Assert.Equal("Close", State(door));
            house.Tap(door.transform.position);
            house.Tap(door.transform.position);
            Assert.Equal("open closed open closed ", raised);
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AToggleAnimatesOpenAndClosedWithItsSounds(bool loop)
        {
            ToggleAnimation toggle = Button("Drawer", new Vector3(0f, 10f, 0f), "slide out", "slide in").gameObject.AddComponent<ToggleAnimation>();
            toggle.AnimatinName1 = "Open";
            toggle.AnimatinName2 = "Close";
            toggle.sound1 = Clip("slide out");
            toggle.sound2 = Clip("slide in");
            toggle.loopTheSound = loop;
            house.Load();

            house.Tap(toggle.transform.position);
            Assert.False(toggle.closed);
            Assert.Equal("Open", State(toggle));
            EngineHost.Run(2f);
            Assert.Equal(loop, Playing("slide out"));
            house.Tap(toggle.transform.position);
            Assert.True(toggle.closed);
            Assert.Equal("Close", State(toggle));
            Assert.False(Playing("slide out"));
            Assert.True(Playing("slide in"));
            NoErrors();
        }

        [Fact]
        public void TheWallLampTheFanAndNewtonsCradleTurnOnAndOff()
        {
            LampOnTheWall lamp = Button("Lamp", new Vector3(-4f, 10f, 0f), "lamp on", "lamp off", "clack").gameObject.AddComponent<LampOnTheWall>();
            lamp.onSound = Clip("lamp on");
            lamp.offSound = Clip("lamp off");
            lamp.lights = Sprite(lamp, "Lights", false);
            PropOnOff fan = Button("FanSwitch", new Vector3(0f, 10f, 0f)).gameObject.AddComponent<PropOnOff>();
            fan.fan = House.Child(house.Room, "Fan", new Vector3(0f, 13f, 0f)).AddComponent<Animator>();
            MovingBalls balls = Button("Cradle", new Vector3(4f, 10f, 0f)).gameObject.AddComponent<MovingBalls>();
            balls.loop = Clip("clack");
            house.Load();

            foreach (Component c in new Component[] { lamp, fan, balls })
                house.Tap(c.transform.position);
            Assert.Equal("On", State(lamp));
            Assert.True(Playing("lamp on"));
            EngineHost.SendMessage(lamp.gameObject, "lightsout");
            Assert.True(lamp.lights.enabled);
            Assert.Equal("Play", fan.fan.currentState);
            Assert.Equal("MovingBalls", State(balls));
            EngineHost.SendMessage(balls.gameObject, "SoundPlayer");
            Assert.True(Playing("clack"));

            foreach (Component c in new Component[] { lamp, fan, balls })
                house.Tap(c.transform.position);
            Assert.Equal("Off", State(lamp));
            Assert.True(Playing("lamp off"));
            Assert.Equal("Default", fan.fan.currentState);
            Assert.Equal("Default", State(balls));
            NoErrors();
        }

        [Fact]
        public void TheGrandfatherClockStopsAndRestartsWhenItsPendulumIsTapped()
        {
            Pendulum pendulum = Button("Pendulum", new Vector3(0f, 9f, 0f), "tick tack", "clock open", "clock close").gameObject.AddComponent<Pendulum>();
            pendulum.loop = Clip("tick tack");
            WatchDoor door = Button("ClockDoor", new Vector3(0f, 11f, 0f)).gameObject.AddComponent<WatchDoor>();
            door.pendulum = pendulum.GetComponent<PickController>();
            door.openSound = Clip("clock open");
            door.closeSound = Clip("clock close");
            house.Load();

            Assert.Equal("TickTack", State(pendulum));
            Assert.True(Playing("tick tack"));
            EngineHost.Run(10f);
            Assert.True(pendulum.malfunctioning);
            Assert.Equal("Default", State(pendulum));
            Assert.False(Playing("tick tack"));
            house.Tap(door.transform.position);
            Assert.True(door.isOn && Playing("clock open"));
            Assert.Equal("Open", State(door));
            house.Tap(pendulum.transform.position);
            Assert.False(pendulum.malfunctioning);
            Assert.Equal("TickTack", State(pendulum));
            Assert.True(Playing("tick tack"));
            house.Tap(door.transform.position);
            Assert.Equal("Close", State(door));
            Assert.True(Playing("clock close"));
            NoErrors();
        }
    

        [Fact]
        public void ACabinetLetsItsThingsBeTakenOnlyWhileOpen()
        {
            DisablingEnablingPicks cabinet = Button("Cabinet", new Vector3(-4f, 8f, 0f)).gameObject.AddComponent<DisablingEnablingPicks>();
            PickController cup = Inside(cabinet, "CabinetCup", Vector3.zero);
            PickController plate = Inside(cabinet, "CabinetPlate", new Vector3(0.3f, 0.3f, 0f));
            house.Load();

            Assert.False(cup.BoxColliderObj.enabled || plate.BoxColliderObj.enabled);
            house.Drag(cup, new Vector3(-1f, 3f, 0f));
            Assert.Same(cabinet.transform, cup.transform.parent);
            Assert.True(cup.BoxColliderObj.enabled && plate.BoxColliderObj.enabled);
            house.Drag(cup, new Vector3(-1f, 3f, 0f));
            Assert.Same(house.Floor.transform, cup.transform.parent);
            house.Tap(cabinet.transform.position);
            Assert.False(plate.BoxColliderObj.enabled);
            Assert.True(cup.BoxColliderObj.enabled);
            NoErrors();
        }

        [Fact]
        public void TheJewelleryBoxOpensWithTheDancerAndHidesOnlyTheJewelsInside()
        {
            JewelyBox box = Button("JewelBox", new Vector3(-4f, 8f, 0f), "box open", "box close", "music box").gameObject.AddComponent<JewelyBox>();
            box.openSound = Clip("box open");
            box.closeSound = Clip("box close");
            box.loop = Clip("music box");
            box.ballerina = Sprite(box, "Ballerina", false).gameObject.AddComponent<Animator>();
            box.jewelSocket = house.Socket(box.gameObject, "JewelSocket", new Vector3(0.3f, 0.3f, 0f), TagName.Jewel, new Vector2(0.4f, 0.4f));
            box.jewelspc = Inside(box.jewelSocket, "Necklace", Vector3.zero, TagName.Jewel, TagName.CharNeck);
            SpriteRenderer necklace = box.jewelspc.MainSprite;
            house.Load();

            Assert.False(box.jewelspc.BoxColliderObj.enabled);
            house.Tap(box.transform.position);
            EngineHost.Run(0.2f);
            Assert.Equal("Open", State(box));
            Assert.Equal("Dancing", box.ballerina.currentState);
            Assert.True(box.ballerina.GetComponent<SpriteRenderer>().enabled && necklace.enabled);
            Assert.True(Playing("music box") && Playing("box open"));
            house.Tap(box.transform.position);
            Assert.Equal("Close", State(box));
            Assert.False(box.ballerina.GetComponent<SpriteRenderer>().enabled || necklace.enabled || Playing("music box"));
            Assert.False(box.jewelspc.BoxColliderObj.enabled);
            Assert.True(box.jewelSocket.doNotAcceptAnything);

            house.Tap(box.transform.position);
            house.Drag(box.jewelspc, house.Mom.Neck.container.transform.position);
            Assert.Same(house.Mom.Neck.container.transform, box.jewelspc.transform.parent);
            PickController bangle = house.Prop("Bangle", new Vector3(-6f, 1.5f, 0f), new Vector2(0.4f, 0.3f), TagName.Jewel);
            house.Drag(bangle, box.jewelSocket.transform.position);
            house.Tap(box.transform.position);
            Assert.True(necklace.enabled && necklace.GetComponentInParent<PickController>().BoxColliderObj.enabled);
            Assert.False(bangle.MainSprite.enabled || bangle.BoxColliderObj.enabled);
            house.Tap(box.transform.position);
            Assert.True(bangle.MainSprite.enabled && bangle.BoxColliderObj.enabled);
            NoErrors();
        }

        [Fact]
        public void NewtonsCradleInAHandStopsWhileItsHolderIsOutOfView()
        {
            PickController cradle = house.Prop("Cradle", new Vector3(-4f, 3f, 0f), new Vector2(1.2f, 1.2f), TagName.CharHandR);
            cradle.gameObject.AddComponent<MovingBallsPickController>();
            PickController ballsPc = Inside(cradle, "Balls", new Vector3(0f, 0.4f, 0f));
            ballsPc.disableMove = true;
            ballsPc.gameObject.AddComponent<Animator>();
            MovingBalls balls = ballsPc.gameObject.AddComponent<MovingBalls>();
            balls.loop = House.Clips("clack")[0];
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(new[] { balls.loop }).ToArray();
            house.Load();

            house.Tap(balls.transform.position);
            house.Drag(cradle, house.Mom.RightHand.container.transform.position);
            Assert.Same(house.Mom.RightHand.container.transform, cradle.transform.parent);
            EngineHost.SendMessage(balls.gameObject, "SoundPlayer");
            Assert.True(Playing("clack"));
            house.Screens.GoToScene(Scene.Type.Bathroom);
            EngineHost.Run(3f);
            Assert.Equal("Default", State(balls));
            house.Screens.GoToScene(Scene.Type.FirstFloor);
            for (int i = 0; i < 150 && !house.Mom.gameObject.activeInHierarchy; i++)
                EngineHost.Step();
            Assert.Equal("MovingBalls", State(balls));
            Assert.True(balls.ac.IsPlaying);
            house.Drag(cradle, new Vector3(-4f, 3f, 0f));
            Assert.Same(house.Floor.transform, cradle.transform.parent);
            house.Screens.GoToScene(Scene.Type.Bathroom);
            EngineHost.Run(3f);
            Assert.Equal("MovingBalls", State(balls));
            NoErrors();
        }
    }
}
