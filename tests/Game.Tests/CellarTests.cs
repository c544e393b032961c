using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class CellarTests : HouseTest
    {
        // A prop that is only tapped, as the cellar's switches, wire and portrait are.
        PickController Button(string name, Vector3 position, params string[] clips)
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips(clips)).ToArray();
            PickController pc = house.Prop(name, position, new Vector2(1f, 1f));
            pc.disableMove = true;
            pc.GetComponent<PolygonCollider2D>().enabled = false;
            return pc;
        }

        static T Add<T>(Component parent, string name) where T : Component
        {
            return House.Child(parent.gameObject, name, Vector3.zero).AddComponent<T>();
        }

        static SpriteRenderer Sprite(Component parent, string name, bool on)
        {
            SpriteRenderer sr = Add<SpriteRenderer>(parent, name);
            sr.sprite = House.Blank(1f, 1f);
            sr.enabled = on;
            return sr;
        }

        static ParticleSystem Particles(Component parent, string name)
        {
            ParticleSystem ps = Add<ParticleSystem>(parent, name);
            ps.playOnAwake = false;
            return ps;
        }

        AudioClip Clip(string name)
        {
            return house.Sound.audioEffs.First(c => c.name == name);
        }

        [Fact]
        public void TheWireBreaksAndMendingItFlickersTheLightAndBringsTheGhost()
        {
            PickController wirePc = Button("Wire", new Vector3(-6f, 10f, 0f), "ghost howl", "zap", "wiring", "ghost voice");
            BreakingWire wire = wirePc.gameObject.AddComponent<BreakingWire>();
            wire.ghostHowl = Clip("ghost howl");
            wire.whenItsBroken = Clip("zap");
            wire.wiring = Clip("wiring");
            wire.ghostAnimator = Add<Animator>(house.Floor.transform, "GhostAnimation");
            wire.sparks = Particles(wire, "Sparks");
            wire.bigSparks = Particles(wire, "BigSparks");
            wire.wireOff = Sprite(wire, "Off", false);
            wire.wireOn = Sprite(wire, "On", true);
            wire.wireBroken = Sprite(wire, "Broken", false);
            wire.wireGood = Sprite(wire, "Good", true);
            wire.ghostMidPosition = House.Child(house.Room, "GhostMid", new Vector3(0f, 9f, 0f)).transform;
            GameObject ghost = House.Child(house.Room, "Ghost", new Vector3(6f, 12f, 0f));
            ghost.SetActive(false);
            wire.ghostPosition = ghost.transform;
            SpriteRenderer body = Sprite(ghost.transform, "Body", true);
            body.gameObject.AddComponent<GhostHeadVelocity>();
            PickController costume = Button("Costume", ghost.transform.position);
            costume.transform.SetParent(ghost.transform);
            costume.PickupSound = Clip("ghost voice");
            costume.gameObject.AddComponent<OverriderSortOrder>();
            PickController sheet = Button("Sheet", ghost.transform.position);
            sheet.transform.SetParent(costume.transform);
            sheet.gameObject.AddComponent<ClothSetup>();
            costume.gameObject.AddComponent<ObjectSpawner>().prefabToSpawn = new[] { sheet };
            PickController switchPc = Button("LightSwitch", new Vector3(-8f, 10f, 0f));
            SwitchandlerBrokenWire lightSwitch = switchPc.gameObject.AddComponent<SwitchandlerBrokenWire>();
            lightSwitch.wire = wire;
            wire.lightSwitch = lightSwitch;
            SpriteRenderer light = Sprite(lightSwitch, "Light", false);
            house.Load();

            Assert.True(lightSwitch.isOn && light.enabled);
            house.Tap(wirePc.transform.position);
            Assert.False(wire.sparks.isPlaying);
            for (int i = 0; i < 400 && !wire.isBroken; i++)
                EngineHost.Step();
            Assert.True(Time.time > 8f && wire.wireBroken.enabled && !wire.wireGood.enabled);
            Assert.False(lightSwitch.isOn || light.enabled);
            Assert.True(Playing("zap") && wire.bigSparks.isPlaying);
            house.Tap(switchPc.transform.position);
            Assert.False(light.enabled);

            house.Tap(wirePc.transform.position);
            Assert.True(wire.wireGood.enabled && wire.wireOn.enabled && !wire.wireBroken.enabled);
            Assert.True(wire.sparks.isPlaying && Playing("wiring"));
            int flickers = 0;
            for (bool lit = light.enabled; !ghost.activeSelf && flickers < 20; lit = light.enabled)
            {
                EngineHost.Step();
                if (light.enabled != lit)
                    flickers++;
            }
            Assert.Equal(7, flickers);
            Assert.True(Playing("ghost howl"));
            EngineHost.Step(5);
            Assert.Equal(1f, Mathf.Abs(Mathf.Sin(body.transform.eulerAngles.z * Mathf.Deg2Rad)), 2);
            EngineHost.Run(4.5f);
            Assert.False(ghost.activeSelf);
            Assert.True(wire.ghostAnimator.isActiveAndEnabled);
            Assert.Equal("GhostMoving2", wire.ghostAnimator.currentState);
            Assert.True(Playing("ghost voice"));
            Assert.Same(house.Room.transform, sheet.transform.parent);
            Assert.False(sheet.RigidbodyObj.isKinematic);
            Assert.Single(costume.GetComponentsInChildren<ClothSetup>(true));
            Assert.False(costume.BoxColliderObj.enabled || body.enabled);
            Assert.True(lightSwitch.isOn && light.enabled);
            house.Tap(switchPc.transform.position);
            Assert.False(lightSwitch.isOn || light.enabled);
            NoErrors();
        }
    

        [Fact]
        public void TheGrandpaPortraitLaughsWhenTappedOnceAtATimeAndBlinks()
        {
            PickController pc = Button("Portrait", new Vector3(-2f, 10f, 0f), "laugh");
            GrandpaPortrait portrait = pc.gameObject.AddComponent<GrandpaPortrait>();
            portrait.laugh = Clip("laugh");
            portrait.ghost = Add<Animator>(pc, "Ghost");
            portrait.ghost.gameObject.SetActive(false);
            portrait.ghostFace = Add<Animator>(pc, "Face");
            portrait.ghostFace.gameObject.AddComponent<GrandpaBlinking>();
            house.Load();

            EngineHost.Run(7f);
            Assert.Equal("Blinking", portrait.ghostFace.currentState);
            house.Tap(pc.transform.position);
            Assert.True(Playing("laugh") && portrait.ghost.gameObject.activeSelf);
            Assert.Equal("GhostMoving", portrait.ghost.currentState);
            Assert.False(portrait.ghostFace.gameObject.activeSelf || pc.BoxColliderObj.enabled);
            EngineHost.Run(5.3f);
            Assert.False(Playing("laugh") || portrait.ghost.gameObject.activeSelf);
            house.Tap(pc.transform.position);
            Assert.False(Playing("laugh"));
            EngineHost.Run(15f);
            Assert.True(portrait.ghostFace.gameObject.activeSelf && pc.BoxColliderObj.enabled);
            house.Tap(pc.transform.position);
            Assert.True(Playing("laugh"));
            NoErrors();
        }

        // Each tap turns the boiler one step after its switch has turned; a tap while it turns is lost.
        // Lowercase: tap and wait; uppercase: tap and tap again at once.
        [Theory]
        [InlineData("hhhh", 1f, "good")]
        [InlineData("hhhhh", 1.25f, "hot")]
        [InlineData("hhhhhhhhhhh", 2f, "hot")]
        [InlineData("hhhhhcc", 0.75f, "cold")]
        [InlineData("Hhhhh", 1f, "good")]
        [InlineData("ccc", 0f, "")]
        public void TheBoilerButtonsHeatAndFreeze(string taps, float arrowY, string state)
        {
            Boiler boiler = House.Child(house.Room, "Boiler", new Vector3(0f, 10f, 0f)).AddComponent<Boiler>();
            boiler.hotSwitch = Button("Hot", new Vector3(-2f, 8f, 0f), "basement heating", "ice");
            boiler.coldSwitch = Button("Cold", new Vector3(2f, 8f, 0f));
            boiler.basementHeatingLoop = Clip("basement heating");
            boiler.iceSound = Clip("ice");
            boiler.hot = boiler.hotSwitch.gameObject.AddComponent<Animator>();
            boiler.cold = boiler.coldSwitch.gameObject.AddComponent<Animator>();
            boiler.ice = Add<Animator>(boiler, "Ice");
            boiler.steam = Particles(boiler, "Steam");
            boiler.arrow = House.Child(boiler.gameObject, "Arrow", Vector3.zero).transform;
            boiler.situationArrow = House.Child(boiler.gameObject, "SituationArrow", Vector3.zero).transform;
            boiler.goodSituation = Sprite(boiler, "Good", false);
            boiler.badSituation = Sprite(boiler, "Bad", false);
            boiler.hotBox = Sprite(boiler, "HotBox", false);
            boiler.coldBox = Sprite(boiler, "ColdBox", false);
            boiler.goodBox = Sprite(boiler, "GoodBox", false);
            house.Load();

            foreach (char tap in taps)
            {
                house.Tap((char.ToLower(tap) == 'h' ? boiler.hotSwitch : boiler.coldSwitch).transform.position);
                if (char.IsLower(tap))
                    EngineHost.Run(0.4f);
            }
            Assert.Equal(arrowY, boiler.arrow.localPosition.y, 3);
            Assert.Equal(state == "hot", boiler.hotBox.enabled && boiler.badSituation.enabled && boiler.steam.isPlaying);
            Assert.Equal(state == "hot", Playing("basement heating"));
            Assert.Equal(state == "hot" ? -1f : 1f, boiler.arrow.localScale.x);
            Assert.Equal(state == "good", boiler.goodBox.enabled && boiler.goodSituation.enabled);
            Assert.Equal(state == "cold", boiler.coldBox.enabled && Playing("ice"));
            Assert.Equal(state == "cold" || state == "" ? "Freezing" : "Melting", boiler.ice.currentState);
            NoErrors();
        }
    }
}
