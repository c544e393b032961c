using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class DispenserTests : HouseTest
    {
        // A dispenser that hands a copy of its prefab to the finger, a few times.
        ObjectSpawner Dispenser(string name, Vector3 pos, int count, TagName target, System.Type before = null)
        {
            PickController pc = house.Prop(name, pos, V(1f, 1f));
            pc.disableMove = true;
            pc.gameObject.AddComponent<OverriderSortOrder>();
            if (before != null)
                pc.gameObject.AddComponent(before);
            ObjectSpawner spawner = pc.gameObject.AddComponent<ObjectSpawner>();
            spawner.nrOfSpawns = count;
            spawner.generateInHand = true;
            spawner.prefabToSpawn = new[] { Prefab(name + "Item", target) };
            return spawner;
        }

        // A prefab: a prop kept out of the scene under an inactive holder, copied by Instantiate.
        PickController Prefab(string name, TagName target)
        {
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            PickController pc = house.Prop(name, Vector3.zero, V(0.4f, 0.2f), target);
            pc.transform.SetParent(prefabs.transform);
            return pc;
        }

        // A tap on the dispenser, then the finger carries what it got away and lets go.
        PickController Take(ObjectSpawner dispenser, Vector3 to)
        {
            EngineHost.MovePointerToWorld(dispenser.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            PickController got = house.Input.TopMost;
            house.Hold(got, to, 0.1f);
            EngineHost.Release();
            EngineHost.Step();
            return got;
        }

        static SpriteRenderer[] Stack(GameObject parent, int n)
        {
            return Enumerable.Range(0, n).Select(i => House.Child(parent, "Bar" + i, V(0f, i * 0.1f)).AddComponent<SpriteRenderer>()).ToArray();
        }

        [Fact]
        public void ATapOnTheGoldStackHandsABarToTheFingerAndTheStackRefills()
        {
            ObjectSpawner stack = Dispenser("GoldStack", V(-3f, 2f), 3, TagName.BigPlates);
            GoldBarAndMoneySpawner gold = stack.gameObject.AddComponent<GoldBarAndMoneySpawner>();
            gold.goldBars = Stack(stack.gameObject, 3);
            Container back = house.Socket(stack.gameObject, "Back", V(0f, 1f), TagName.BigPlates, V(1f, 0.5f));
            back.destroyObj = true;
            GoldBarAndMoneySocket socket = back.gameObject.AddComponent<GoldBarAndMoneySocket>();
            socket.goldbars = gold.goldBars;
            socket.goldbarSpawner = stack;
            house.Load();

            PickController bar = Take(stack, V(1f, 3f));
            Assert.Equal("GoldStackItem(Clone)", bar.name);
            Assert.Equal(new[] { true, true, false }, gold.goldBars.Select(b => b.enabled));
            Assert.Equal(2, stack.nrOfSpawns);

            house.Drag(bar, back.transform.position);
            EngineHost.Run(3f);
            Assert.True(bar == null && stack.nrOfSpawns == 3 && gold.goldBars.All(b => b.enabled));
            NoErrors();
        }

        [Fact]
        public void TheToiletRollGivesFiveSheetsThenItsEmptyRollAndTakesANewRoll()
        {
            ObjectSpawner holder = Dispenser("Roll", V(-3f, 3f), 5, TagName.TrashCan, typeof(ToiletPapperObJectSpawner));
            holder.GetComponent<PolygonCollider2D>().enabled = false;
            ToiletPapperObJectSpawner roll = holder.GetComponent<ToiletPapperObJectSpawner>();
            roll.roll = Stack(holder.gameObject, 3);
            roll.roll[1].enabled = roll.roll[2].enabled = false;
            roll.emptyRoll = Prefab("EmptyItem", TagName.TrashCan);
            roll.con = house.Socket(house.Room, "RollSocket", V(-3f, 4.5f), TagName.ToiletPapperSocket, V(1f, 0.5f));
            roll.con.doNotAcceptAnything = true;
            ToiletPaperVertical vertical = roll.con.gameObject.AddComponent<ToiletPaperVertical>();
            vertical.os = vertical.toiletSpawner = holder;
            vertical.toiletPaper = roll.roll[0];
            PickController fresh = house.Prop("NewRoll", V(-5.5f, 1.5f), V(0.5f, 0.5f), TagName.ToiletPapperSocket);
            house.Load();

            for (int i = 0; i < 4; i++)
                Assert.Equal("RollItem(Clone)", Take(holder, new Vector3(i, 2f, 0f)).name);
            Assert.Equal(new[] { false, true, false }, roll.roll.Select(r => r.enabled));
            Assert.Equal("RollItem(Clone)", Take(holder, V(-1f, 2f)).name);
            Assert.Equal("EmptyItem(Clone)", Take(holder, V(-2f, 2f)).name);
            Assert.DoesNotContain(roll.roll, r => r.enabled);
            Assert.False(holder.GetComponent<BoxCollider2D>().enabled || roll.con.doNotAcceptAnything);
            house.Drag(fresh, roll.con.transform.position);
            EngineHost.Step();

            Assert.True(fresh == null && holder.nrOfSpawns == 5);
            Assert.True(roll.roll[0].enabled && roll.con.doNotAcceptAnything && holder.GetComponent<BoxCollider2D>().enabled);
            NoErrors();
        }
    }
}
