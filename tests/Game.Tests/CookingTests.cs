using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class CookingTests : HouseTest
    {
        PickController pan, egg, stoveKnob;
        Container burner;

        PickController Button(string name, Vector3 pos)
        {
            PickController pc = house.Prop(name, pos, V(0.6f, 0.6f));
            pc.disableMove = true;
            pc.gameObject.AddComponent<Animator>();
            return pc;
        }

        // The stove (knob, flame, burner), a pan on its hook, an egg on the counter.
        Egg Kitchen()
        {
            GameObject stove = House.Child(house.Room, "Stove", V(0f, 2f));
            StowContainer stow = stove.AddComponent<StowContainer>();
            stow.knob = stoveKnob = Button("StoveKnob", V(2f, 4f));
            stow.flames = new[] { House.Child(stove, "Flame", Vector3.zero).AddComponent<SpriteRenderer>() };
            burner = house.Socket(stove, "Burner", Vector3.zero, TagName.Stove, V(1.5f, 0.5f));
            Container hook = house.Socket(house.Room, "Hook", V(-4f, 5f), TagName.CookingInstruments, V(1f, 1f));
            pan = house.Prop("Pan", Vector3.zero, V(1.2f, 0.4f), TagName.Stove, TagName.CookingInstruments, TagName.EggContainerPan);
            pan.targetContainers[2].onlyDetectHover = true;
            pan.transform.SetParent(hook.transform, false);
            Pan p = pan.gameObject.AddComponent<Pan>();
            p.onWall = House.Child(pan.gameObject, "OnWall", Vector3.zero).AddComponent<SpriteRenderer>();
            p.inHand = House.Child(pan.gameObject, "InHand", Vector3.zero);
            house.Socket(p.inHand, "EggSpot", V(0f, 0.2f), TagName.EggPan, V(0.6f, 0.3f));
            p.targetPoint = pan.transform;
            egg = house.Prop("Egg", V(-2f, 1.5f), V(0.4f, 0.3f), TagName.EggPan);
            egg.gameObject.AddComponent<Animator>();
            Egg e = egg.gameObject.AddComponent<Egg>();
            e.cookedSprite = House.Blank(0.4f, 0.3f);
            e.overCookedSprite = House.Blank(0.4f, 0.3f);
            e.ps = House.Child(egg.gameObject, "Steam", Vector3.zero).AddComponent<ParticleSystem>();
            house.Load();
            house.Drag(pan, burner.transform.position);
            house.Drag(egg, pan.transform.position + V(0f, 0.2f));
            house.Tap(stoveKnob.transform.position);
            return e;
        }

        [Fact]
        public void AnEggInThePanOnTheLitStoveCooksFlipsAndIsServedOnAPlate()
        {
            PickController plate = house.Prop("Plate", V(3f, 1.5f), V(1f, 0.3f));
            Container onPlate = house.Socket(plate.gameObject, "OnPlate", Vector3.zero, TagName.ToastPlate, V(0.8f, 0.3f));
            Vector3 over = house.Socket(plate.gameObject, "Over", V(0f, 1.2f), TagName.EggContainerPan, V(1f, 1f)).transform.position;
            Egg e = Kitchen();

            Assert.True(e.ps.isPlaying && burner.GetComponentInParent<StowContainer>().flames[0].enabled);
            EngineHost.Run(5.5f);
            Assert.True(e.cooked);
            Assert.Same(e.cookedSprite, egg.MainSprite.sprite);
            house.Hold(pan, V(1f, 4f), 0.2f);
            Assert.Equal("Flip", egg.GetComponent<Animator>().currentState);
            Assert.False(e.ps.isPlaying);
            house.Hold(pan, over, 0.2f);
            EngineHost.Release();
            EngineHost.Run(6f);

            Assert.Same(onPlate.transform, egg.transform.parent);
            Assert.Equal("Idle", egg.GetComponent<Animator>().currentState);
            Assert.Same(e.cookedSprite, egg.MainSprite.sprite);
            NoErrors();
        }

        [Fact]
        public void TheEggCooksOnlyOnTheLitStoveAndBurnsIfLeftThereCooked()
        {
            Egg e = Kitchen();

            EngineHost.Run(3f);
            house.Drag(pan, V(-2f, 3f));
            EngineHost.Run(6f);
            Assert.False(e.cooked);
            house.Drag(pan, burner.transform.position);
            EngineHost.Run(5.5f);
            Assert.True(e.cooked);
            EngineHost.Run(5.5f);
            Assert.True(e.cooked);
            Assert.Same(e.overCookedSprite, egg.MainSprite.sprite);
            house.Tap(stoveKnob.transform.position);
            Assert.False(e.ps.isPlaying || burner.GetComponentInParent<StowContainer>().isOn);
            NoErrors();
        }

        [Fact]
        public void AnEggTakenOutStopsCookingAndCooksWhenPutIntoThePanOnTheLitStove()
        {
            Egg e = Kitchen();

            EngineHost.Run(3f);
            house.Drag(egg, V(-2f, 1.5f));
            EngineHost.Run(6f);
            Assert.False(e.cooked || e.ps.isPlaying);
            house.Drag(egg, pan.transform.position + V(0f, 0.2f));
            EngineHost.Run(5.5f);
            Assert.True(e.cooked);
            NoErrors();
        }

        [Fact]
        public void WithBothOvenKnobsOnAndTheDoorShutTheChickenRoasts()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("beep")).ToArray();
            GameObject oven = House.Child(house.Room, "Oven", V(-3f, 2f));
            Container ribs = house.Socket(oven, "Ribs", Vector3.zero, TagName.OvenSocket, V(2f, 1f));
            PickController door = Button("Door", V(-3f, 4f));
            door.transform.SetParent(oven.transform);
            door.gameObject.AddComponent<DoorHandeler>();
            SpriteRenderer lit = House.Child(House.Child(oven, "Lights", Vector3.zero), "Lit", Vector3.zero).AddComponent<SpriteRenderer>();
            lit.enabled = false;
            OvenOnOff[] knobs = new[] { -4.5f, -1.5f }.Select(x => Button("Knob", V(x, 5.5f)).gameObject.AddComponent<OvenOnOff>()).ToArray();
            foreach (OvenOnOff knob in knobs)
            {
                knob.switch1 = knobs[0];
                knob.switch2 = knobs[1];
                knob.sprites = lit.transform.parent;
                knob.chickenRibs = ribs;
                knob.beep = house.Sound.audioEffs.Last();
            }
            PickController pc = house.Prop("Chicken", V(2f, 1.5f), V(1f, 0.6f), TagName.OvenSocket);
            pc.gameObject.AddComponent<FoodElement>().enabled = false;
            Chicken chicken = pc.gameObject.AddComponent<Chicken>();
            chicken.ps = House.Child(pc.gameObject, "Smoke", Vector3.zero).AddComponent<ParticleSystem>();
            chicken.halfCooked = House.Blank(1f, 0.6f);
            chicken.fullCooked = House.Blank(1f, 0.6f);
            house.Load();

            house.Tap(door.transform.position);
            house.Drag(pc, ribs.transform.position);
            house.Tap(door.transform.position);
            house.Tap(knobs[0].transform.position);
            EngineHost.Run(2f);
            Assert.False(chicken.cooked || lit.enabled);
            house.Tap(knobs[1].transform.position);
            Assert.True(lit.enabled);
            Assert.Contains(Object.FindObjectsOfType<AudioController>(), a => a.name == "eff_beep" && a.IsPlaying);
            EngineHost.Run(1.2f);
            Assert.True(chicken.cooked && pc.GetComponent<FoodElement>().enabled && pc.MainSprite.sprite == chicken.fullCooked);
            NoErrors();
        }
    }
}
