using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class GardenTests : HouseTest
    {
        readonly PickController[] seeds = new PickController[4];
        readonly ObjectSpawner[] rack = new ObjectSpawner[2];
        readonly SeedDispencer dispencer;
        readonly HolesWithPlants[] holes = new HolesWithPlants[2];
        readonly WaterTapping tap;
        readonly WateringCan can;
        readonly PickController hose;

        // The garden as the scene has it: seed prefabs (seed 1 locked) and a rack of two places
        // with arrows, two flower holes, a tap with a place for the watering can and a hose plug.
        public GardenTests()
        {
            for (int i = 0; i < seeds.Length; i++)
            {
                seeds[i] = house.Prop("Seed" + i, new Vector3(0f, -50f, 0f), new Vector2(0.5f, 0.5f), TagName.Flowers);
                GarageSeeds seed = seeds[i].gameObject.AddComponent<GarageSeeds>();
                seed.seed = i;
                seed.isLocked = i == 1;
                seeds[i].gameObject.AddComponent<SeedsJumping>();
                seeds[i].gameObject.AddComponent<GrowingPlant>().stages = new[] { House.Blank(1f, 1f), House.Blank(1f, 2f), House.Blank(1f, 3f) };
            }
            dispencer = house.Room.AddComponent<SeedDispencer>();
            dispencer.seedPrefabs = seeds;
            dispencer.leftArrow = Button("Left", new Vector3(-9f, 12f, 0f));
            dispencer.rightArrow = Button("Right", new Vector3(-6f, 12f, 0f));
            for (int i = 0; i < rack.Length; i++)
            {
                rack[i] = Button("Rack" + i, new Vector3(-8.5f + 1.5f * i, 10f, 0f)).gameObject.AddComponent<ObjectSpawner>();
                rack[i].gameObject.AddComponent<OverriderSortOrder>();
                rack[i].prefabToSpawn = new PickController[1];
                rack[i].generateInHand = rack[i].infiniteStack = true;
            }
            dispencer.seedPositions = rack;
            for (int i = 0; i < holes.Length; i++)
            {
                holes[i] = house.Socket(house.Room, "Hole" + i, new Vector3(-6f + 3f * i, 4f, 0f), TagName.Flowers, new Vector2(1.5f, 1.5f)).gameObject.AddComponent<HolesWithPlants>();
                holes[i].plant = House.Child(house.Room, "Plant" + i, holes[i].transform.position);
                holes[i].plant.AddComponent<SpriteRenderer>();
                holes[i].plant.SetActive(false);
                holes[i].flowers = new[] { House.Blank(1f, 1f), House.Blank(1f, 1f), House.Blank(1f, 1f), House.Blank(1f, 1f) };
            }

            tap = Button("GardenTap", new Vector3(4f, 11f, 0f)).gameObject.AddComponent<WaterTapping>();
            tap.waterSound = house.Effect("water");
            tap.waterSoundPipe = house.Effect("hose");
            tap.onTap = House.Hidden(tap, "On");
            tap.offTap = House.Hidden(tap, "Off");
            tap.tap_mask = House.Hidden(tap, "Mask");
            tap.ps_water = House.Particles(tap);
            tap.ps_hose = House.Particles(tap);
            tap.wateringCanContainer = house.Socket(house.Room, "CanPlace", new Vector3(4f, 8f, 0f), TagName.TapContainer, new Vector2(1.5f, 1.5f));
            tap.plugged = tap.wateringHoseContainer = house.Socket(house.Room, "HosePlug", new Vector3(7f, 11f, 0f), TagName.HoseSocket, new Vector2(1f, 1f));
            TapContainer plug = tap.plugged.gameObject.AddComponent<TapContainer>();
            plug.tap = tap;
            plug.wateringCanContainer = tap.wateringCanContainer;
            hose = house.Prop("Hose", new Vector3(8f, 6f, 0f), new Vector2(0.5f, 0.5f), TagName.HoseSocket);

            PickController canProp = house.Prop("Can", new Vector3(0f, 6f, 0f), new Vector2(1f, 1f), TagName.TapContainer, TagName.Flowers);
            can = canProp.gameObject.AddComponent<WateringCan>();
            can.tap = tap;
            can.wateringSound = house.Effect("watering");
            House.Child(canProp.gameObject, "Body", Vector3.zero);
            can.rayPoint = House.Child(canProp.gameObject, "Spout", new Vector3(-3.3f, -2.4f, 0f)).transform;
            can.rotatePoint = House.Child(canProp.gameObject, "Tilt", Vector3.zero).transform;
            can.ps = House.Particles(can);
            can.level = Enumerable.Range(0, 4).Select(i => House.Hidden(can, "Level" + i)).ToArray();
        }

        PickController Button(string name, Vector3 position)
        {
            PickController button = house.Prop(name, position, new Vector2(1f, 1f));
            button.disableMove = true;
            return button;
        }

        static Sprite Shown(Component spawner)
        {
            return spawner.GetComponentInChildren<SpriteRenderer>().sprite;
        }

        [Fact]
        public void ASeedFromTheRackGrowsToFullInAHoleWateredFromTheTap()
        {
            house.Load();
            EngineHost.MovePointerToWorld(rack[1].transform.position);
            EngineHost.Press();
            EngineHost.Step();
            PickController seed = rack[1].spawnedObj.GetComponent<PickController>();
            house.Hold(seed, holes[0].transform.position + new Vector3(0f, 0.5f, 0f));
            Assert.True(!holes[0].plant.activeSelf && holes[1].plant.activeSelf);
            Assert.Same(holes[1].flowers[2], holes[1].plant.GetComponent<SpriteRenderer>().sprite);
            EngineHost.Release();
            EngineHost.Step();
            Assert.Same(holes[0].transform, seed.transform.parent);
            Assert.False(holes[1].plant.activeSelf);

            PickController canProp = can.GetComponent<PickController>();
            house.Drag(canProp, tap.wateringCanContainer.transform.position);
            house.Tap(tap.transform.position);
            Assert.True(tap.isOn && tap.ps_water.isPlaying);
            EngineHost.Run(1.5f);
            Assert.False(tap.isOn);
            Assert.True(can.level.Skip(1).All(l => l.enabled));
            house.Hold(canProp, holes[0].transform.position + new Vector3(3.32f, 4.39f, 0f));
            house.Hold(canProp, holes[0].transform.position + new Vector3(3.32f, 2.39f, 0f));
            EngineHost.Run(3.5f);
            GrowingPlant plant = seed.GetComponent<GrowingPlant>();
            Assert.True(plant.allGrown);
            Assert.Same(plant.stages[2], seed.GetComponentInChildren<SpriteRenderer>().sprite);
            NoErrors();
        }

        [Fact]
        public void TheRackPagesThroughTheUnlockedSeedsOnly()
        {
            house.Load();
            Assert.Equal(new[] { Shown(seeds[0]), Shown(seeds[2]) }, rack.Select(Shown));
            Assert.Same(seeds[2], rack[1].prefabToSpawn[0]);
            house.Tap(dispencer.rightArrow.transform.position);
            Assert.Equal(new[] { Shown(seeds[3]), Shown(seeds[0]) }, rack.Select(Shown));
            house.Tap(dispencer.leftArrow.transform.position);
            Assert.Equal(new[] { Shown(seeds[0]), Shown(seeds[2]) }, rack.Select(Shown));
            house.Tap(dispencer.rightArrow.transform.position);
            seeds[1].GetComponent<GarageSeeds>().isLocked = false;
            house.Tap(dispencer.rightArrow.transform.position);
            Assert.Equal(new[] { Shown(seeds[1]), Shown(seeds[2]) }, rack.Select(Shown));
            NoErrors();
        }

        [Fact]
        public void ThePluggedHoseTakesTheWaterFromTheCanUntilItIsUnplugged()
        {
            house.Load();
            house.Drag(can.GetComponent<PickController>(), tap.wateringCanContainer.transform.position);
            house.Tap(tap.transform.position);
            house.Drag(hose, tap.plugged.transform.position);
            Assert.True(tap.ps_hose.isPlaying && !tap.ps_water.isPlaying);
            Assert.True(tap.ac2.IsPlaying && !tap.ac1.IsPlaying);
            EngineHost.Run(1.5f);
            Assert.False(can.level[3].enabled);

            EngineHost.MovePointerToWorld(hose.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            Assert.True(tap.ac1.IsPlaying && !tap.ac2.IsPlaying && !tap.ps_hose.isPlaying);
            house.Drag(hose, new Vector3(8f, 6f, 0f));
            EngineHost.Run(1.5f);
            Assert.True(can.level[3].enabled && !tap.isOn);

            house.Drag(can.GetComponent<PickController>(), new Vector3(2f, 6f, 0f));
            house.Drag(hose, tap.plugged.transform.position);
            house.Tap(tap.transform.position);
            Assert.True(tap.ac2.IsPlaying);
            house.Drag(hose, new Vector3(8f, 6f, 0f));
            Assert.False(tap.isOn || tap.ac2.IsPlaying || tap.ps_hose.isPlaying);
            NoErrors();
        }

        [Fact]
        public void TheWeatherChangesOnEachVisitToTheYard()
        {
            GameObject bounds = house.Root("Yard bounds");
            house.Screens.Scenes = house.Screens.Scenes.Append(new Scene
            {
                currentScene = Scene.Type.Yard,
                Left = House.Child(bounds, "Left", new Vector3(-65f, 0f, 0f)).transform,
                Right = House.Child(bounds, "Right", new Vector3(-45f, 0f, 0f)).transform,
                Navigator = House.Child(bounds, "Navigator", Vector3.zero).transform
            }).ToArray();
            Button("ToYard", new Vector3(-3f, 13f, 0f)).gameObject.AddComponent<ButtonGoToScene>().GoToScene = Scene.Type.Yard;
            Button("Back", new Vector3(-46f, 13f, 0f)).gameObject.AddComponent<ButtonGoToScene>().GoToScene = Scene.Type.FirstFloor;
            Weather weather = House.Child(house.Room, "Sky", new Vector3(-55f, 10f, 0f)).AddComponent<Weather>();
            weather.rgb = new[] { Color.white, Color.black };
            weather.sprite = new[] { weather.gameObject.AddComponent<SpriteRenderer>() };
            weather.ps = House.Particles(weather);
            weather.rain = house.Effect("rain");
            weather.birds = house.Effect("birds");
            house.Load();

            Random.InitState(3);
            bool[] seen = new bool[2];
            for (int visit = 0; visit < 8; visit++)
            {
                house.Tap(new Vector3(-3f, 13f, 0f));
                Assert.Equal(Scene.Type.Yard, house.Screens.SelectedScene);
                Color sky = weather.sprite[0].color;
                Assert.Contains(sky, weather.rgb);
                Assert.Equal(sky.Equals(Color.black), weather.raining);
                Assert.Equal(weather.raining, weather.ps.isPlaying);
                Assert.Equal(weather.raining, CleaningTests.Sounding(weather, "rain") && !CleaningTests.Sounding(weather, "birds"));
                seen[weather.raining ? 1 : 0] = true;
                house.Tap(new Vector3(-46f, 13f, 0f));
                Assert.Equal(sky, weather.sprite[0].color);
            }
            Assert.True(seen[0] && seen[1]);
            NoErrors();
        }
    }
}
