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

        static Sprite[] Sprites(int n)
        {
            return Enumerable.Range(0, n).Select(i => House.Blank(0.5f, 0.5f)).ToArray();
        }

        // A prop that the mouth (or other sockets) only detects: held there, it is eaten or pours.
        PickController Food(string name, Vector3 pos, TagName target = TagName.CharMouth, TagName more = TagName.CharMouth)
        {
            PickController pc = house.Prop(name, pos, V(0.5f, 0.5f), target, more);
            pc.targetContainers[0].onlyDetectHover = true;
            return pc;
        }

        // A prefab: kept out of the scene under an inactive holder, copied by Instantiate.
        static T Prefab<T>(T template) where T : Component
        {
            GameObject holder = new GameObject("Prefabs");
            holder.SetActive(false);
            template.transform.SetParent(holder.transform, false);
            return template;
        }

        // Milk: a FoodElement of three sips (the last sound clip is its gulp).
        FoodElement Milk(PickController pc, int sips = 3)
        {
            FoodElement food = pc.gameObject.AddComponent<FoodElement>();
            food.sound = house.Sound.audioEffs.Last();
            food.consumeInterval = 0.5f;
            food.layerMask = LayerMask.GetMask("L_INTERACT");
            food.currentState = sips;
            food.foodSprite = pc.MainSprite;
            food.foodStates = Sprites(4).ToList();
            return food;
        }

        [Fact]
        public void MilkHeldToTheMouthIsDrunkSipBySipAndTheFridgeGivesANewGlass()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("gulp")).ToArray();
            PickController fridge = house.Prop("Fridge", V(-4f, 3f), V(2f, 2f));
            fridge.disableMove = true;
            fridge.gameObject.AddComponent<OverriderSortOrder>();
            Container shelf = house.Socket(fridge.gameObject, "Shelf", V(0f, 2f), TagName.CabinetKitchen, V(1f, 1f));
            FoodElement milk = Milk(Food("Milk", Vector3.zero, TagName.CharMouth, TagName.CabinetKitchen));
            milk.transform.SetParent(shelf.transform, false);
            milk.gameObject.AddComponent<RemoveLastContainer>();
            milk.GetComponent<PickController>().targetContainers.Insert(1, new PickController.TargetContainer { tagName = TagName.TrashCan });
            Container bin = house.Socket(house.Room, "Bin", V(0f, 1.5f), TagName.TrashCan, V(1f, 1f));
            bin.destroyObj = true;
            ObjectSpawner spawner = fridge.gameObject.AddComponent<ObjectSpawner>();
            spawner.prefabToSpawn = new[] { Prefab(Milk(Food("Milk", Vector3.zero))).GetComponent<PickController>() };
            spawner.spawnWhenDistoryed = true;
            spawner.generateInThis = shelf.transform;
            fridge.gameObject.AddComponent<ObjectSpawnerElement>();
            house.Load();

            house.Hold(milk.GetComponent<PickController>(), Mouth, 2f);
            Assert.Equal(FoodState.Raw, milk.currentState);
            Assert.Same(milk.foodStates[0], milk.foodSprite.sprite);
            Assert.True(Playing("gulp"));
            Assert.DoesNotContain(milk.GetComponent<PickController>().targetContainers, t => t.tagName == TagName.CabinetKitchen);
            EngineHost.Release();
            EngineHost.Run(3.5f);

            FoodElement fresh = shelf.GetComponentInChildren<FoodElement>();
            Assert.True(fresh != null && fresh != milk && fresh.currentState == 3);

            // The empty glass thrown away, the fresh one drunk: the fridge gives a third.
            house.Drag(milk.GetComponent<PickController>(), bin.transform.position);
            EngineHost.Run(1f);
            Assert.True(milk == null);
            house.Hold(fresh.GetComponent<PickController>(), Mouth, 2f);
            EngineHost.Release();
            EngineHost.Run(3.5f);
            FoodElement third = shelf.GetComponentInChildren<FoodElement>();
            Assert.True(third != null && third != fresh && third.currentState == 3);
            NoErrors();
        }

        [Fact]
        public void CoffeeWithoutADrinkingSoundIsDrunkAtTheMouthAndNoMoreOnceTakenAway()
        {
            PickController pc = Food("Cup", V(-2f, 2f));
            FillingWithCoffe cup = pc.gameObject.AddComponent<FillingWithCoffe>();
            cup.coffee = House.Child(pc.gameObject, "Coffee", Vector3.zero).transform;
            cup.canDrink = true;
            house.Load();

            house.Hold(pc, Mouth, 0.2f);
            Assert.True(cup.coffee.localScale.x < 1f);
            house.Hold(pc, V(-2f, 2f));
            float left = cup.coffee.localScale.x;
            EngineHost.Run(0.5f);
            Assert.Equal(left, cup.coffee.localScale.x);
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACookieIsBittenStageByStageThenGoneOrLeftAsItsLastStage(bool leaveLast)
        {
            PickController pc = Food("Cookie", V(-2f, 2f));
            FoodItem cookie = pc.gameObject.AddComponent<FoodItem>();
            cookie.targetSprite = pc.MainSprite.transform;
            cookie.spriteStages = Sprites(3);
            cookie.LeaveLast = leaveLast;
            int leftOver = 0;
            cookie.onNotDestroyed = new UnityEngine.Events.UnityEvent();
            cookie.onNotDestroyed.AddListener(() => leftOver++);
            house.Load();

            house.Hold(pc, Mouth, 4.5f);
            Assert.Same(cookie.spriteStages[2], pc.MainSprite.sprite);
            Assert.Equal(leaveLast, pc.MainSprite.gameObject.activeSelf);
            EngineHost.Release();
            EngineHost.Step(2);

            Assert.Equal(leaveLast, pc != null);
            Assert.Equal(leaveLast ? 1 : 0, leftOver);
            NoErrors();
        }

        [Theory]
        [InlineData(CharController.CharacterType.MOM, 10f)]
        [InlineData(CharController.CharacterType.BOY, 20f)]
        public void ACandyInTheRightHandTakesThePoseOfItsHoldersSize(CharController.CharacterType type, float angle)
        {
            CharController holder = type == CharController.CharacterType.MOM ? house.Mom : house.Character("Kid", type, V(-3f, 3.5f));
            PickController pc = Food("Candy", V(0f, 2f), TagName.CharMouth, TagName.CharHandR);
            Candies candy = pc.gameObject.AddComponent<Candies>();
            candy.rotateThis = candy.growThis = pc.transform;
            candy.angleRightFemaleStanding = Vector3.forward * 10f;
            candy.angleRightKidStanding = Vector3.forward * 20f;
            candy.angleRightTeenStanding = Vector3.forward * 30f;
            house.Load();

            house.Drag(pc, holder.RightHand.container.transform.position);

            Assert.Same(holder.RightHand.container.transform, pc.transform.parent);
            Assert.Equal(angle, pc.transform.localEulerAngles.z, 3);
            NoErrors();
        }

        [Fact]
        public void CerealPoursIntoTheBowlOnlyWhileItIsEmpty()
        {
            PickController box = Food("CerealBox", V(-2f, 3f), TagName.CerealBox);
            Cereal cereal = box.gameObject.AddComponent<Cereal>();
            House.Child(box.gameObject, "Flakes", Vector3.zero).AddComponent<ParticleSystem>().playOnAwake = false;
            cereal.cerealForBowl = Prefab(house.Prop("Flakes", Vector3.zero, V(0.4f, 0.2f)));
            PickController bowl = house.Prop("Bowl", V(2f, 1.5f), V(0.8f, 0.4f));
            Container inBowl = house.Socket(bowl.gameObject, "In", Vector3.zero, TagName.BowlForCereal, V(0.6f, 0.3f));
            Vector3 over = house.Socket(bowl.gameObject, "Over", V(0f, 1.5f), TagName.CerealBox, V(1f, 1f)).transform.position;
            house.Load();

            house.Hold(box, over, 4f);
            Assert.Equal("Flakes(Clone)", inBowl.transform.GetChild(0).name);
            Assert.True(!cereal.ps.isPlaying && box.transform.eulerAngles.z != 0f);
            EngineHost.Release();
            EngineHost.Step();
            house.Hold(box, over, 4f);
            Assert.Equal(1, inBowl.transform.childCount);
            NoErrors();
        }

        // An empty glass (its spout socket takes what is poured); the last clip is the crash.
        Glass EmptyGlass(Vector3 pos)
        {
            PickController pc = house.Prop("Glass", pos, V(0.4f, 0.6f));
            Milk(pc, 0);
            Glass glass = pc.gameObject.AddComponent<Glass>();
            glass.breaking = house.Sound.audioEffs.Last();
            glass.broken_liquid = House.Child(pc.gameObject, "Broken", Vector3.zero).AddComponent<SpriteRenderer>();
            glass.broken_liquid.sprite = House.Blank(0.6f, 0.2f);
            glass.broken_liquid.enabled = false;
            house.Socket(pc.gameObject, "Spout", V(0f, 0.4f), TagName.GlassWithCoffeMilkEtc, V(1f, 0.3f));
            return glass;
        }

        // The engine's part of a fall: the prop lands on the surface below it and touches it.
        static void Fall(Component prop, Collider2D surface)
        {
            PickController pc = prop.GetComponent<PickController>();
            pc.transform.position = V(pc.transform.position.x, surface.bounds.max.y + 0.3f);
            EngineHost.SendMessage(pc.gameObject, "OnCollisionEnter2D", new Collision2D(surface, pc.PolyColliderObj));
            EngineHost.Step();
        }

        [Fact]
        public void TheBottleFillsTheGlassStageByStageAndTheFullGlassBreaksIntoAMilkSpill()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("pour", "crash")).ToArray();
            PickController pc = Food("Bottle", V(-2f, 2f), TagName.GlassWithCoffeMilkEtc);
            Bottle bottle = pc.gameObject.AddComponent<Bottle>();
            bottle.pouring = house.Sound.audioEffs[house.Sound.audioEffs.Length - 2];
            bottle.liquid = Sprites(4);
            bottle.broken_liquid = House.Blank(0.6f, 0.2f);
            bottle.ps = House.Child(pc.gameObject, "Stream", Vector3.zero).AddComponent<ParticleSystem>();
            Glass glass = EmptyGlass(V(1f, 1.5f));
            FoodElement milk = glass.GetComponent<FoodElement>();
            house.Load();

            house.Hold(pc, V(0.7f, 1.9f), 0.1f);
            Assert.True(milk.currentState == 1 && bottle.ps.isPlaying && Playing("pour"));
            EngineHost.Run(1.5f);
            Assert.Equal(3, milk.currentState);
            Assert.Same(bottle.liquid[3], milk.foodSprite.sprite);
            Assert.False(bottle.ps.isPlaying);
            EngineHost.Release();
            EngineHost.Step();

            house.Drag(glass.GetComponent<PickController>(), V(1f, 9f));
            Fall(glass, house.Floor.GetComponent<Collider2D>());
            Assert.True(glass.broken_liquid.enabled && !milk.foodSprite.enabled && Playing("crash"));
            Assert.Same(bottle.broken_liquid, glass.broken_liquid.sprite);
            NoErrors();
        }

        [Theory]
        [InlineData(10f, false, true)]
        [InlineData(6.5f, false, false)]
        [InlineData(10f, true, false)]
        public void ACupBreaksWhenItFallsFromHighButNotOntoASoftEdge(float from, bool soft, bool breaks)
        {
            Glass glass = EmptyGlass(V(-2f, 1.5f));
            Sprite empty = glass.broken_liquid.sprite;
            GameObject table = House.Child(house.Room, "Table", V(-2f, 6f));
            table.tag = "Collider";
            table.layer = LayerMask.NameToLayer("GroundColliders");
            table.AddComponent<BoxCollider2D>().size = V(3f, 0.2f);
            table.AddComponent<SoftEdgeCollider>();
            table.SetActive(soft);
            house.Load();

            house.Drag(glass.GetComponent<PickController>(), V(-2f, from));
            Fall(glass, (soft ? table : house.Floor).GetComponent<Collider2D>());

            Assert.Equal(breaks, glass.broken_liquid.enabled);
            Assert.Equal(!breaks, glass.GetComponent<PickController>().enabled);
            Assert.Same(empty, glass.broken_liquid.sprite);
            NoErrors();
        }
    }
}
