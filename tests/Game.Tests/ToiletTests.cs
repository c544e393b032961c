using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class ToiletTests : HouseTest
    {
        static bool Farting()
        {
            return Playing("fart1") || Playing("fart2");
        }

        [Fact]
        public void TheLidOpensOntoTheSeatWhereASittingCharacterFartsAndTheHandleFlushes()
        {
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(House.Clips("fart1", "fart2", "flush")).ToArray();
            PickController[] buttons = new[] { -2f, -3.5f }.Select(x => house.Prop("Button", new Vector3(x, 5f, 0f), new Vector2(0.6f, 0.4f))).ToArray();
            foreach (PickController button in buttons)
            {
                button.disableMove = true;
                button.gameObject.AddComponent<Animator>();
            }
            PickController lid = buttons[0], handle = buttons[1];
            ToiletOccupied occupied = lid.gameObject.AddComponent<ToiletOccupied>();
            occupied.toilet = house.Socket(house.Room, "Seat", new Vector3(-2f, 3f, 0f), TagName.SittingArea, new Vector2(1.5f, 2f));
            occupied.toilet.gameObject.SetActive(false);
            ToiletFarting farting = occupied.toilet.gameObject.AddComponent<ToiletFarting>();
            farting.fart1 = house.Sound.audioEffs[house.Sound.audioEffs.Length - 3];
            farting.fart2 = house.Sound.audioEffs[house.Sound.audioEffs.Length - 2];
            handle.gameObject.AddComponent<ToiletHandle>().toiletFlush = house.Sound.audioEffs.Last();
            PickController mom = house.Mom.GetComponent<PickController>();
            house.Mom.RightHand.sitOffset = new Vector3(0.7f, -0.3f, 0f);
            house.Load();

            house.Tap(lid.transform.position);
            Assert.True(occupied.isOpen && occupied.toilet.gameObject.activeSelf);
            house.Drag(mom, occupied.toilet.transform.position);
            Assert.Same(occupied.toilet.transform, mom.transform.parent);
            EngineHost.Run(6.9f);
            Assert.False(Farting());
            bool farted = false;
            for (int i = 0; i < 100; i++, EngineHost.Step())
                farted |= Farting();
            Assert.True(farted);
            house.Tap(lid.transform.position);
            Assert.Equal("Open", lid.GetComponent<Animator>().currentState);

            house.Drag(mom, new Vector3(3f, 3.5f, 0f));
            house.Tap(lid.transform.position);
            Assert.False(occupied.isOpen || occupied.toilet.gameObject.activeSelf);
            house.Tap(handle.transform.position);
            Assert.Equal("Handle", handle.GetComponent<Animator>().currentState);
            Assert.True(Playing("flush"));
            EngineHost.Run(15f);
            Assert.False(Farting());
            NoErrors();
        }
    }
}
