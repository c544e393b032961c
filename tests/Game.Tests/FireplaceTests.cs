using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class FireplaceTests : HouseTest
    {
        readonly FireIsOn fire;
        readonly Container fireplace, stove;
        readonly DoorHandeler door;
        readonly PickController extinguisher;

        // The fireplace as the scene has it: the fire (on the Fire layer) over its log socket, a
        // door whose open and close animations end in the Music event, an extinguisher; and a
        // stove whose socket takes a stack of logs.
        public FireplaceTests()
        {
            fire = House.Child(house.Room, "Fire", new Vector3(-5f, 5f, 0f)).AddComponent<FireIsOn>();
            fire.gameObject.layer = LayerMask.NameToLayer("Fire");
            fire.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
            fire.flames = new[] { House.Hidden(fire, "Flame"), House.Hidden(fire, "Flame") };
            fire.loop = house.Effect("fire");
            fireplace = house.Socket(house.Room, "Fireplace", new Vector3(-5f, 4f, 0f), TagName.FirePlaceFire, new Vector2(2f, 1f));
            FireSocket socket = fireplace.gameObject.AddComponent<FireSocket>();
            socket.fire = fire.transform;

            PickController doorProp = house.Prop("Door", new Vector3(-5f, 8f, 0f), new Vector2(3f, 1f));
            doorProp.disableMove = true;
            doorProp.gameObject.AddComponent<Animator>();
            door = doorProp.gameObject.AddComponent<DoorHandeler>();
            door.isOpen = true;
            LoweringTheFiresound muffle = doorProp.gameObject.AddComponent<LoweringTheFiresound>();
            muffle.fire = fire;
            muffle.door = door;

            extinguisher = house.Prop("Extinguisher", new Vector3(5f, 6f, 0f), new Vector2(0.6f, 1.2f));
            Extinguisher spraying = extinguisher.gameObject.AddComponent<Extinguisher>();
            spraying.targetPoint = House.Child(extinguisher.gameObject, "Nozzle", new Vector3(-1f, 0f, 0f)).transform;
            spraying.ps = House.Particles(extinguisher);
            spraying.loop = house.Effect("foam");

            stove = house.Socket(house.Room, "Stove", new Vector3(5f, 10f, 0f), TagName.LogContainer, new Vector2(2f, 1f));
            stove.AcceptMultipleObj = true;
            MakingFire making = stove.gameObject.AddComponent<MakingFire>();
            making.fire = new[] { House.Hidden(stove, "Flame"), House.Hidden(stove, "Flame") };
            making.loop = house.Effect("crackle");
            house.Load();
        }

        PickController Log(float x)
        {
            PickController log = house.Prop("Log", new Vector3(x, 3f, 0f), new Vector2(1f, 0.4f), TagName.FirePlaceFire, TagName.LogContainer);
            FireLog burning = log.gameObject.AddComponent<FireLog>();
            burning.inFire = House.Hidden(log, "Burning");
            burning.notInFire = log.MainSprite;
            EngineHost.Step();
            return log;
        }

        bool Burning()
        {
            return fire.isOn && fire.flames.All(f => f.enabled) && fire.GetComponentInChildren<AudioController>().IsPlaying;
        }

        void CloseOrOpenTheDoor()
        {
            house.Tap(door.transform.position);
            EngineHost.SendMessage(door.gameObject, "Music");
        }

        [Fact]
        public void ALogLightsTheFireTheClosedDoorMufflesItAndTheExtinguisherPutsItOut()
        {
            PickController log = Log(-8f);
            house.Drag(log, fireplace.transform.position);
            Assert.True(log.GetComponent<FireLog>().inFire.enabled);
            EngineHost.Run(0.5f);
            Assert.True(Burning());
            EngineHost.Run(3f);
            Assert.True(log == null);

            CloseOrOpenTheDoor();
            Assert.Equal(0.3f, fire.GetComponentInChildren<AudioController>().Volume);
            house.Hold(extinguisher, new Vector3(-4f, 5f, 0f));
            EngineHost.Run(3f);
            Assert.True(Burning());
            Assert.False(extinguisher.GetComponent<Extinguisher>().ps.isPlaying);
            EngineHost.Release();
            EngineHost.Step();

            CloseOrOpenTheDoor();
            Assert.Equal(1f, fire.GetComponentInChildren<AudioController>().Volume);
            house.Hold(extinguisher, new Vector3(-4f, 5f, 0f));
            Assert.True(extinguisher.GetComponent<Extinguisher>().ps.isPlaying);
            EngineHost.Run(2f);
            Assert.False(fire.isOn || fire.flames.Any(f => f.enabled) || fire.GetComponentInChildren<AudioController>().IsPlaying);
            NoErrors();
        }

        [Fact]
        public void TheFireBurnsOutFiveMinutesAfterTheLastLog()
        {
            house.Drag(Log(-8f), fireplace.transform.position);
            Time.timeScale = 30f;
            EngineHost.Step(200);
            Assert.True(Burning());
            house.Drag(Log(-8f), fireplace.transform.position);
            EngineHost.Step(250);
            Assert.True(Burning());
            EngineHost.Step(60);
            Assert.False(fire.isOn);
            NoErrors();
        }

        [Fact]
        public void TheExtinguisherTakenAwayTooSoonLeavesTheFireBurning()
        {
            house.Drag(Log(-8f), fireplace.transform.position);
            EngineHost.Run(0.5f);
            house.Hold(extinguisher, new Vector3(-4f, 5f, 0f));
            EngineHost.Run(1f);
            house.Hold(extinguisher, new Vector3(5f, 6f, 0f));
            EngineHost.Run(2f);
            Assert.True(Burning());
            NoErrors();
        }

        [Fact]
        public void AnExtinguisherWithoutASoundPutsTheFireOutToo()
        {
            PickController silent = house.Prop("Silent", new Vector3(8f, 6f, 0f), new Vector2(0.6f, 1.2f));
            Extinguisher spraying = silent.gameObject.AddComponent<Extinguisher>();
            spraying.targetPoint = House.Child(silent.gameObject, "Nozzle", new Vector3(-1f, 0f, 0f)).transform;
            spraying.ps = House.Particles(silent);
            house.Drag(Log(-8f), fireplace.transform.position);
            EngineHost.Run(0.5f);
            house.Hold(silent, new Vector3(-4f, 5f, 0f), 2f);
            Assert.False(fire.isOn);
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(spraying.ps.isPlaying);
            NoErrors();
        }

        [Fact]
        public void LogsInTheStoveRaiseTheFlameWhichBurnsDown()
        {
            MakingFire making = stove.GetComponent<MakingFire>();
            house.Drag(Log(2f), stove.transform.position);
            EngineHost.Run(1f);
            house.Drag(Log(8f), stove.transform.position);
            EngineHost.Run(1.5f);
            Assert.Equal(new[] { false, true }, making.fire.Select(f => f.enabled));
            Assert.True(making.ac.IsPlaying);
            EngineHost.Run(10f);
            Assert.Equal(new[] { true, false }, making.fire.Select(f => f.enabled));
            EngineHost.Run(3f);
            Assert.DoesNotContain(true, making.fire.Select(f => f.enabled));
            Assert.False(making.ac.IsPlaying);
            NoErrors();
        }
    }
}
