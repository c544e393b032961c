using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class EatingTests : HouseTest
    {
        Vector3 Mouth { get { return house.Mom.Mouth.container.transform.position; } }

        // A prop that goes to the mouth only to be eaten (the mouth detects it, never keeps it).
        PickController Food(string name, Vector3 pos, params TagName[] more)
        {
            PickController pc = house.Prop(name, pos, new Vector2(0.5f, 0.5f), more.Prepend(TagName.CharMouth).ToArray());
            pc.targetContainers[0].onlyDetectHover = true;
            return pc;
        }

        static void Sounds(House house, params string[] names)
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips(names)).ToArray();
        }

        static bool Playing(string clip)
        {
            return Object.FindObjectsOfType<AudioController>().Any(a => a.name == "eff_" + clip && a.IsPlaying);
        }

        static List<Sprite> Sprites(int n)
        {
            return Enumerable.Range(0, n).Select(i => House.Blank(0.5f, 0.5f)).ToList();
        }

        // A glass of milk (FoodElement with three sips) in the fridge, which gives a new one once it is drunk.
        FoodElement Milk(PickController pc)
        {
            FoodElement food = pc.gameObject.AddComponent<FoodElement>();
            food.sound = house.Sound.audioEffs.Last();
            food.consumeInterval = 0.5f;
            food.layerMask = LayerMask.GetMask("L_INTERACT");
            food.currentState = 3;
            food.foodSprite = pc.MainSprite;
            food.foodStates = Sprites(4);
            return food;
        }

        [Fact]
        public void MilkHeldToTheMouthIsDrunkSipBySipAndTheFridgeGivesANewGlass()
        {
            Sounds(house, "gulp");
            PickController fridge = house.Prop("Fridge", new Vector3(-4f, 3f, 0f), new Vector2(2f, 2f));
            fridge.disableMove = true;
            fridge.gameObject.AddComponent<OverriderSortOrder>();
            Container shelf = house.Socket(fridge.gameObject, "Shelf", new Vector3(0f, 2f, 0f), TagName.CabinetKitchen, new Vector2(1f, 1f));
            FoodElement milk = Milk(Food("Milk", Vector3.zero, TagName.CabinetKitchen));
            milk.transform.SetParent(shelf.transform, false);
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            FoodElement prefab = Milk(Food("MilkPrefab", Vector3.zero));
            prefab.transform.SetParent(prefabs.transform, false);
            ObjectSpawner spawner = fridge.gameObject.AddComponent<ObjectSpawner>();
            spawner.prefabToSpawn = new[] { prefab.GetComponent<PickController>() };
            spawner.spawnWhenDistoryed = true;
            spawner.generateInThis = shelf.transform;
            fridge.gameObject.AddComponent<ObjectSpawnerElement>();
            milk.gameObject.AddComponent<RemoveLastContainer>();
            house.Load();

            house.Hold(milk.GetComponent<PickController>(), Mouth, 2f);

            Assert.Equal(FoodState.Raw, milk.currentState);
            Assert.Same(milk.foodStates[0], milk.foodSprite.sprite);
            Assert.True(Playing("gulp"));
            Assert.DoesNotContain(milk.GetComponent<PickController>().targetContainers, t => t.tagName == TagName.CabinetKitchen);
            EngineHost.Release();
            EngineHost.Run(3.5f);
            FoodElement fresh = shelf.GetComponentInChildren<FoodElement>();
            Assert.NotNull(fresh);
            Assert.NotSame(milk, fresh);
            Assert.Equal(3, fresh.currentState);
            NoErrors();
        }

        // A prefab: a template kept out of the scene (under an inactive holder), copied by Instantiate.
        static T Prefab<T>(T template) where T : Component
        {
            GameObject holder = new GameObject("Prefabs");
            holder.SetActive(false);
            template.transform.SetParent(holder.transform, false);
            return template;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACookieIsBittenStageByStageThenGoneOrLeftAsItsLastStage(bool leaveLast)
        {
            PickController pc = Food("Cookie", new Vector3(-2f, 2f, 0f));
            FoodItem cookie = pc.gameObject.AddComponent<FoodItem>();
            cookie.targetSprite = pc.MainSprite.transform;
            cookie.spriteStages = Sprites(3).ToArray();
            cookie.LeaveLast = leaveLast;
            int notDestroyed = 0;
            cookie.onNotDestroyed = new UnityEngine.Events.UnityEvent();
            cookie.onNotDestroyed.AddListener(() => notDestroyed++);
            house.Load();

            house.Hold(pc, Mouth, 4.5f);
            EngineHost.Release();
            EngineHost.Step(2);

            Assert.Equal(leaveLast, pc != null);
            Assert.Equal(leaveLast ? 1 : 0, notDestroyed);
            if (leaveLast)
                Assert.Same(cookie.spriteStages[2], pc.MainSprite.sprite);
            NoErrors();
        }

        [Fact]
        public void ACandyShrinksAtTheMouthOnlyAndIsGoneWhenEaten()
        {
            Sounds(house, "crunch");
            PickController pc = Food("Candy", new Vector3(-2f, 2f, 0f));
            Candies candy = pc.gameObject.AddComponent<Candies>();
            candy.eatingSound = house.Sound.audioEffs.Last();
            candy.rotateThis = candy.growThis = pc.transform;
            candy.destroyThis = true;
            house.Load();

            house.Hold(pc, Mouth, 0.6f);
            Vector3 bitten = pc.transform.localScale;
            Assert.True(bitten.x < 1f && Playing("crunch"));
            EngineHost.Release();
            EngineHost.Run(1f);
            Assert.Equal(bitten, pc.transform.localScale);
            house.Hold(pc, Mouth, 2f);
            Assert.True(pc == null);
            NoErrors();
        }

        [Theory]
        [InlineData(CharController.CharacterType.MOM, 10f)]
        [InlineData(CharController.CharacterType.BOY, 20f)]
        public void ACandyInTheRightHandTakesThePoseOfItsHoldersSize(CharController.CharacterType type, float angle)
        {
            CharController holder = type == CharController.CharacterType.MOM ? house.Mom : house.Character("Kid", type, new Vector3(-3f, 3.5f, 0f));
            PickController pc = Food("Candy", new Vector3(0f, 2f, 0f), TagName.CharHandR);
            Candies candy = pc.gameObject.AddComponent<Candies>();
            candy.rotateThis = candy.growThis = pc.transform;
            candy.angleRightFemaleStanding = new Vector3(0f, 0f, 10f);
            candy.angleRightKidStanding = new Vector3(0f, 0f, 20f);
            candy.angleRightTeenStanding = new Vector3(0f, 0f, 30f);
            house.Load();

            house.Drag(pc, holder.RightHand.container.transform.position);

            Assert.Same(holder.RightHand.container.transform, pc.transform.parent);
            Assert.Equal(angle, pc.transform.localEulerAngles.z, 3);
            NoErrors();
        }

        [Fact]
        public void CerealPoursIntoTheBowlOnlyWhileItIsEmpty()
        {
            PickController box = house.Prop("CerealBox", new Vector3(-2f, 3f, 0f), new Vector2(0.6f, 1f), TagName.CerealBox);
            box.targetContainers[0].onlyDetectHover = true;
            Cereal cereal = box.gameObject.AddComponent<Cereal>();
            House.Child(box.gameObject, "Flakes", Vector3.zero).AddComponent<ParticleSystem>().playOnAwake = false;
            cereal.cerealForBowl = Prefab(house.Prop("Flakes", Vector3.zero, new Vector2(0.4f, 0.2f)));
            PickController bowl = house.Prop("Bowl", new Vector3(2f, 1.5f, 0f), new Vector2(0.8f, 0.4f));
            Container inBowl = house.Socket(bowl.gameObject, "In", Vector3.zero, TagName.BowlForCereal, new Vector2(0.6f, 0.3f));
            Container over = house.Socket(bowl.gameObject, "Over", new Vector3(0f, 1.5f, 0f), TagName.CerealBox, new Vector2(1f, 1f));
            house.Load();

            house.Hold(box, over.transform.position, 4f);

            Assert.Equal(1, inBowl.transform.childCount);
            Assert.Equal("Flakes(Clone)", inBowl.transform.GetChild(0).name);
            Assert.True(cereal.ps.isPlaying == false && box.transform.eulerAngles.z != 0f);
            EngineHost.Release();
            house.Hold(box, over.transform.position, 4f);
            Assert.Equal(1, inBowl.transform.childCount);
            NoErrors();
        }

        // A glass (FoodElement, empty) with its spout socket; it breaks when it falls from high.
        Glass EmptyGlass(Vector3 pos)
        {
            PickController pc = house.Prop("Glass", pos, new Vector2(0.4f, 0.6f));
            FoodElement milk = Milk(pc);
            milk.currentState = 0;
            Glass glass = pc.gameObject.AddComponent<Glass>();
            glass.breaking = house.Sound.audioEffs.Last();
            glass.broken_liquid = House.Child(pc.gameObject, "Broken", Vector3.zero).AddComponent<SpriteRenderer>();
            glass.broken_liquid.sprite = House.Blank(0.6f, 0.2f);
            glass.broken_liquid.enabled = false;
            house.Socket(pc.gameObject, "Spout", new Vector3(0f, 0.4f, 0f), TagName.GlassWithCoffeMilkEtc, new Vector2(1f, 0.3f));
            return glass;
        }

        // The engine's part of a fall: the prop lands on the surface below it and touches it.
        static void Fall(PickController pc, Collider2D surface)
        {
            pc.transform.position = new Vector3(pc.transform.position.x, surface.bounds.max.y + 0.3f, 0f);
            EngineHost.SendMessage(pc.gameObject, "OnCollisionEnter2D", new Collision2D(surface, pc.PolyColliderObj));
            EngineHost.Step();
        }

        [Fact]
        public void TheBottleFillsTheGlassStageByStageAndTheFullGlassBreaksIntoAMilkSpill()
        {
            Sounds(house, "pour", "crash");
            PickController pc = house.Prop("Bottle", new Vector3(-2f, 2f, 0f), new Vector2(0.4f, 1f), TagName.GlassWithCoffeMilkEtc);
            pc.targetContainers[0].onlyDetectHover = true;
            Bottle bottle = pc.gameObject.AddComponent<Bottle>();
            bottle.pouring = house.Sound.audioEffs[house.Sound.audioEffs.Length - 2];
            bottle.liquid = Sprites(4).ToArray();
            bottle.broken_liquid = House.Blank(0.6f, 0.2f);
            bottle.ps = House.Child(pc.gameObject, "Stream", Vector3.zero).AddComponent<ParticleSystem>();
            Glass glass = EmptyGlass(new Vector3(1f, 1.5f, 0f));
            FoodElement milk = glass.GetComponent<FoodElement>();
            house.Load();

            house.Hold(pc, glass.transform.position + new Vector3(-0.3f, 0.4f, 0f), 0.1f);
            Assert.True(milk.currentState == 1 && bottle.ps.isPlaying && Playing("pour"));
            EngineHost.Run(1.5f);
            Assert.Equal(3, milk.currentState);
            Assert.Same(bottle.liquid[3], milk.foodSprite.sprite);
            Assert.False(bottle.ps.isPlaying);
            EngineHost.Release();
            EngineHost.Step();

            house.Drag(glass.GetComponent<PickController>(), new Vector3(1f, 6f, 0f));
            Fall(glass.GetComponent<PickController>(), house.Floor.GetComponent<Collider2D>());
            Assert.True(glass.broken_liquid.enabled && !milk.foodSprite.enabled && Playing("crash"));
            Assert.Same(bottle.broken_liquid, glass.broken_liquid.sprite);
            NoErrors();
        }

        [Theory]
        [InlineData(6f, false, true)]
        [InlineData(3f, false, false)]
        [InlineData(6f, true, false)]
        public void ACupBreaksWhenItFallsFromHighButNotOntoASoftEdge(float from, bool soft, bool breaks)
        {
            Sounds(house, "crash");
            Glass glass = EmptyGlass(new Vector3(-2f, 1.5f, 0f));
            Sprite empty = glass.broken_liquid.sprite;
            GameObject table = House.Child(house.Room, "Table", new Vector3(-2f, 1.5f, 0f));
            table.tag = "Collider";
            table.layer = LayerMask.NameToLayer("GroundColliders");
            table.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.2f);
            table.AddComponent<SoftEdgeCollider>().isOnTable = true;
            table.SetActive(soft);
            house.Load();

            house.Drag(glass.GetComponent<PickController>(), new Vector3(-2f, from, 0f));
            Fall(glass.GetComponent<PickController>(), (soft ? table : house.Floor).GetComponent<Collider2D>());

            Assert.Equal(breaks, glass.broken_liquid.enabled);
            Assert.Equal(!breaks, glass.GetComponent<PickController>().enabled);
            if (breaks)
                Assert.Same(empty, glass.broken_liquid.sprite);
            NoErrors();
        }

        [Fact]
        public void TheJarTakesNothingWhileItsCapIsOn()
        {
            PickController jar = house.Prop("Jar", new Vector3(2f, 1.5f, 0f), new Vector2(0.8f, 0.8f));
            Container bank = house.Socket(jar.gameObject, "Inside", Vector3.zero, TagName.SugarSpoon, new Vector2(0.6f, 0.6f));
            Container lid = house.Socket(jar.gameObject, "Lid", new Vector3(0f, 0.6f, 0f), TagName.SugarLid, new Vector2(0.6f, 0.3f));
            PickController cap = house.Prop("Cap", new Vector3(-2f, 2f, 0f), new Vector2(0.5f, 0.2f), TagName.SugarLid);
            CapRemoved removed = cap.gameObject.AddComponent<CapRemoved>();
            removed.cap = lid;
            removed.bank = bank;
            house.Load();

            house.Drag(cap, lid.transform.position);
            Assert.Same(lid.transform, cap.transform.parent);
            Assert.True(bank.doNotAcceptAnything);
            house.Drag(cap, new Vector3(-2f, 3f, 0f));
            Assert.False(bank.doNotAcceptAnything);
            NoErrors();
        }
    }
}
