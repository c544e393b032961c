using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class WorkshopTests : HouseTest
    {
        readonly Container bench, burnerPlace, flaskPlace;
        readonly PickController log, saw, screwDriver, burner, knob, flask;
        readonly Stand stand;

        // The workshop and the lab as the scene has them: a bench with its sawdust, a log that
        // becomes a dwarf (its prefab out of view), a saw and a screwdriver whose animations end in
        // their work events; a stand with a burner place and a flask place, a burner with its knob.
        public WorkshopTests()
        {
            bench = house.Socket(house.Room, "Bench", new Vector3(-5f, 5f, 0f), TagName.LogSocketTableCell, new Vector2(3f, 2f));
            bench.gameObject.AddComponent<OverriderSortOrder>();
            bench.gameObject.AddComponent<ParticleSystem>().playOnAwake = false;
            log = house.Prop("Log", new Vector3(-8f, 3f, 0f), new Vector2(1f, 0.5f), TagName.LogSocketTableCell);
            House.Hidden(log, "OnBench");
            House.Hidden(log, "Worked");
            log.gameObject.AddComponent<Log>().log_dwarf = house.Prop("Dwarf", new Vector3(0f, -50f, 0f), new Vector2(1f, 1f)).gameObject;
            saw = Tool("Saw", 3f);
            saw.gameObject.AddComponent<Sawing>().sawingSound = house.Effect("saw");
            screwDriver = Tool("ScrewDriver", 6f);
            screwDriver.gameObject.AddComponent<ScrewDriver>().drillingSound = house.Effect("drill");

            stand = House.Child(house.Room, "Stand", new Vector3(5f, 9f, 0f)).AddComponent<Stand>();
            stand.burner = burnerPlace = house.Socket(stand.gameObject, "BurnerPlace", new Vector3(0f, -1f, 0f), TagName.StandBurner, new Vector2(1f, 1f));
            stand.flask = flaskPlace = house.Socket(stand.gameObject, "FlaskPlace", new Vector3(0f, 1f, 0f), TagName.StandFlask, new Vector2(1f, 1f));
            stand.ps = House.Particles(stand);
            stand.explode = House.Particles(stand);
            stand.reaction = house.Effect("bubbles");
            stand.explosion = house.Effect("bang");
            burner = house.Prop("Burner", new Vector3(0f, 4f, 0f), new Vector2(1f, 1f), TagName.StandBurner);
            knob = house.Prop("Knob", new Vector3(0.3f, 4f, -0.1f), new Vector2(0.3f, 0.3f));
            knob.transform.SetParent(burner.transform, true);
            knob.disableMove = true;
            House.Hidden(knob, "On");
            knob.gameObject.AddComponent<SwitchHandler>();
            flask = house.Prop("Flask", new Vector3(2f, 4f, 0f), new Vector2(0.6f, 1f), TagName.StandFlask);
            flask.gameObject.AddComponent<Flask>().flask_Color = Color.magenta;
            House.Particles(flask);
            house.Load();
        }

        PickController Tool(string name, float x)
        {
            PickController tool = house.Prop(name, new Vector3(x, 6f, 0f), new Vector2(1f, 0.4f), TagName.LogSocketTableCell);
            tool.gameObject.AddComponent<Animator>();
            return tool;
        }

        static bool Sounding(string clip)
        {
            return Object.FindObjectsOfType<AudioController>().Any(a => a.IsPlaying && a.name == "eff_" + clip);
        }

        static bool[] Looks(PickController prop)
        {
            return Enumerable.Range(0, 3).Select(i => prop.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled).ToArray();
        }

        // Holds the tool over the log on the bench: its animation plays with sawdust and sends the
        // tool's events. Returns the animation.
        string Work(PickController tool, params string[] events)
        {
            house.Hold(tool, bench.transform.position + new Vector3(0.8f, 0.5f, 0f));
            EngineHost.Run(0.6f);
            string state = tool.GetComponent<Animator>().currentState;
            Assert.True(bench.GetComponent<ParticleSystem>().isPlaying);
            foreach (string e in events)
                EngineHost.SendMessage(tool.gameObject, e);
            Assert.False(bench.GetComponent<ParticleSystem>().isPlaying);
            EngineHost.Release();
            EngineHost.Step();
            return state;
        }

        [Fact]
        public void TheSawAndTheScrewdriverWorkALogOnTheBenchIntoAToy()
        {
            house.Drag(log, bench.transform.position);
            Assert.Equal(new[] { false, true, false }, Looks(log));
            Assert.Equal("SawingWithHandle", Work(saw, "WorkingWit"));
            Assert.Equal(new[] { false, false, true }, Looks(log));

            Assert.Equal("Drilling", Work(screwDriver, "MakeSound", "WorkingWith"));
            Assert.True(log == null);
            PickController toy = Object.FindObjectsOfType<PickController>().Single(p => p.name == "Dwarf(Clone)");
            Assert.Equal(bench.transform.position + Vector3.up, toy.transform.position);
            NoErrors();
        }

        [Fact]
        public void AFlaskOnTheStandOverTheLitBurnerBubblesThenBursts()
        {
            house.Drag(burner, burnerPlace.transform.position);
            house.Drag(flask, flaskPlace.transform.position);
            house.Tap(knob.transform.position);
            Assert.True(knob.GetComponent<SwitchHandler>().isOn);
            EngineHost.Run(1.2f);
            Assert.True(stand.ps.isPlaying && Sounding("bubbles"));
            Assert.Equal(Color.magenta, stand.ps.startColor);
            EngineHost.Run(4f);
            Assert.False(stand.ps.isPlaying || Sounding("bubbles"));
            Assert.True(stand.explode.isPlaying && Sounding("bang") && flask.GetComponentInChildren<ParticleSystem>().isPlaying);
            Assert.DoesNotContain(flask.GetComponentsInChildren<SpriteRenderer>(), s => s.enabled);
            EngineHost.Run(2f);
            Assert.True(flaskPlace.IsEmpty && flask == null);
            NoErrors();
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void TheFlaskCoolsWhenTheBurnerIsTurnedOffOrEitherIsTakenAway(int change)
        {
            house.Drag(burner, burnerPlace.transform.position);
            house.Drag(flask, flaskPlace.transform.position);
            house.Tap(knob.transform.position);
            EngineHost.Run(2f);
            if (change == 0)
                house.Tap(knob.transform.position);
            else
                house.Drag(change == 1 ? flask : burner, new Vector3(-2f, 4f, 0f));
            EngineHost.Run(5f);
            Assert.False(stand.ps.isPlaying || stand.explode.isPlaying || Sounding("bubbles"));
            Assert.True(flask != null && flask.GetComponentInChildren<SpriteRenderer>().enabled);
            NoErrors();
        }

        [Fact]
        public void PlansUnfoldInTheirSocketAndTheSoftenerPoursIntoTheTray()
        {
            Container wall = house.Socket(house.Room, "PlansPlace", new Vector3(-6f, 11f, 0f), TagName.Schemes1, new Vector2(2f, 2f));
            PickController plans = house.Prop("Plans", new Vector3(-6f, 11f, 0f), new Vector2(1.5f, 1.5f), TagName.Schemes1);
            plans.transform.SetParent(wall.transform, true);
            Sprite unfolded = plans.MainSprite.sprite;
            plans.gameObject.AddComponent<Schemes>().folded = House.Blank(0.5f, 1.5f);
            Container tray = house.Socket(house.Room, "Tray", new Vector3(8f, 11f, 0f), TagName.TraySocket, new Vector2(1f, 0.5f));
            PickController bottle = house.Prop("Softener", new Vector3(5f, 4f, 0f), new Vector2(0.5f, 1f));
            Softerner softener = bottle.gameObject.AddComponent<Softerner>();
            softener.tray = tray;
            softener.disableThis = House.Child(bottle.gameObject, "Cap", Vector3.zero);
            softener.ps = House.Particles(bottle);
            softener.loop = house.Effect("pour");
            EngineHost.Step();

            house.Drag(plans, new Vector3(-2f, 4f, 0f));
            Assert.NotSame(unfolded, plans.MainSprite.sprite);
            house.Drag(plans, wall.transform.position);
            Assert.Same(unfolded, plans.MainSprite.sprite);

            house.Hold(bottle, tray.transform.position + new Vector3(0.7f, 0.5f, 0f));
            Assert.Equal(90f, bottle.transform.localEulerAngles.z, 2);
            Assert.True(softener.ps.isPlaying && Sounding("pour") && !softener.disableThis.activeSelf);
            house.Hold(bottle, new Vector3(4f, 8f, 0f));
            Assert.False(softener.ps.isPlaying || Sounding("pour") || !softener.disableThis.activeSelf);
            Assert.Equal(0f, bottle.transform.localEulerAngles.z, 2);
            NoErrors();
        }
    }
}
