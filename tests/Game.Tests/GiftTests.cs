using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class GiftTests : HouseTest
    {
        // The gift bar (its seven hearts and its box button), the gift bubbles (inactive until they
        // open, each bubble filled as they open and chosen by a tap) offering a seed packet, and the
        // seed shelf, the packet's place.
        internal static Giftbar Gifts(House house)
        {
            GameObject bar = House.Ui(house.Menu.gameObject, "Giftbar", new Vector2(600f, 200f), new Vector2(120f, 120f));
            bar.AddComponent<Animator>();
            Giftbar giftbar = bar.AddComponent<Giftbar>();
            giftbar.Distance = 100f;
            giftbar.heartsTransform = House.Ui(bar, "Hearts", new Vector2(0f, -90f), new Vector2(120f, 20f)).transform;
            for (int i = 0; i < 7; i++)
                House.Ui(giftbar.heartsTransform.gameObject, "Heart", new Vector2(i * 15f - 45f, 0f), new Vector2(10f, 10f)).AddComponent<Image>();
            GameObject box = House.Ui(bar, "Box", Vector2.zero, new Vector2(120f, 120f));
            box.AddComponent<Image>();
            box.AddComponent<Button>().onClick.AddListener(giftbar.Pressed);

            GameObject assets = new GameObject("GiftAssets");
            assets.SetActive(false);
            GameObject seeds = House.Child(assets, "Seeds", Vector3.zero);
            seeds.AddComponent<SpriteRenderer>().sprite = House.Blank(0.5f, 0.5f);
            seeds.AddComponent<GiftItem>();
            seeds.AddComponent<GarageSeeds>().isLocked = true;

            GameObject manager = new GameObject("Bubbles");
            manager.SetActive(false);
            BubbleManager bubbles = giftbar.bubbles = manager.AddComponent<BubbleManager>();
            bubbles.objects = new List<BubbleManager.Pair> { new BubbleManager.Pair { obj = seeds, id = 4 } };
            bubbles.otherGifts = new List<BubbleManager.Pair>();
            bubbles.Particles = House.Child(assets, "Particles", Vector3.zero);
            PickController bubble = house.Prop("Bubble", new Vector3(0f, 8f, 0f), new Vector2(2f, 2f));
            bubble.transform.SetParent(manager.transform);
            Clicked clicked = bubble.gameObject.AddComponent<Clicked>();
            clicked.onClick = new UnityEvent();
            clicked.onClick.AddListener(() => bubbles.Chose(1));
            bubbles.obj_one = bubble.gameObject;
            bubbles.obj_two = House.Child(manager, "Bubble2", Vector3.zero);
            bubbles.obj_three = House.Child(manager, "Bubble3", Vector3.zero);
            bubbles.onEnable = new UnityEvent();
            bubbles.onEnable.AddListener(() => bubbles.Click(1));

            GameObject shelf = House.Child(house.Room, "SeedShelf", new Vector3(-8f, 3f, 0f));
            shelf.AddComponent<GiftPlace>().ob = seeds;
            House.Child(shelf, "SeedsOnShelf", Vector3.zero).AddComponent<SpriteRenderer>().sprite = House.Blank(0.5f, 0.5f);
            return giftbar;
        }

        internal static int HeartsShown(Giftbar bar)
        {
            return bar.heartsTransform.GetComponentsInChildren<Image>().Count(i => i.enabled);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SevenHeartsOpenTheBubblesAndTheChosenGiftIsGiven(bool star)
        {
            Giftbar bar = Gifts(house);
            BubbleManager bubbles = bar.bubbles;
            GarageSeeds seeds = bubbles.objects[0].obj.GetComponent<GarageSeeds>();
            if (star)
            {
                GameObject gift = House.Child(seeds.transform.parent.gameObject, "Star", Vector3.zero);
                gift.AddComponent<GiftItem>();
                gift.AddComponent<StarItem>();
                bubbles.objects[0] = new BubbleManager.Pair { obj = gift, id = 5 };
            }
            house.Game.HeartsCollected = 7;
            house.Load();
            EngineHost.Run(1f);
            GiftPlace place = Assert.Single(house.Game.Places);
            Assert.False(place.gameObject.activeSelf);
            Assert.Equal(7, HeartsShown(bar));

            MenuTests.TapUi(bar.GetComponentInChildren<Button>());
            Assert.True(bubbles.gameObject.activeSelf);
            Assert.Equal(Scene.Type.Yard, house.Screens.SelectedScene);
            Assert.NotNull(bubbles.obj_one.GetComponentInChildren<GiftItem>());

            house.Tap(bubbles.obj_one.transform.position);
            EngineHost.Run(1.5f);
            Assert.False(bubbles.gameObject.activeSelf);
            Assert.Equal(!star, place.gameObject.activeSelf && place.GetComponentInChildren<SpriteRenderer>().enabled);
            Assert.Equal(star, seeds.isLocked);
            Assert.Equal(star ? "X1" : "X0", house.Menu.StarsAmmount.text);
            Assert.Equal(0, HeartsShown(bar));
            house.Game.HeartsCollected = 9;
            house.Save.LoadGame();
            Assert.Equal(new[] { 0, star ? 1 : 0 }, new[] { house.Game.HeartsCollected, house.Game.StarsColected });
            Assert.Equal(new[] { star ? 5 : 4 }, house.Game.UnlockedItemsID);
            NoErrors();
        }

        // A heart hidden in the room: the scene's events show it (ShowHeart), a tap on it (Clicked)
        // sends it to the bar (StarGo).
        [Fact]
        public void AHeartShownInTheRoomFliesToTheBarWhenTappedAndIsCounted()
        {
            Giftbar bar = Gifts(house);
            PickController prop = house.Prop("Heart", new Vector3(2f, 6f, 0f), new Vector2(0.6f, 0.6f));
            HeartItem heart = prop.gameObject.AddComponent<HeartItem>();
            Clicked clicked = prop.gameObject.AddComponent<Clicked>();
            clicked.onClick = new UnityEvent();
            clicked.onClick.AddListener(heart.StarGo);
            house.Game.HeartsCollected = 3;
            house.Load();
            Assert.False(heart.Active);
            heart.ShowHeart();
            EngineHost.Run(0.5f);

            house.Tap(prop.transform.position);
            EngineHost.Run(1.5f);
            Assert.False(heart.Active);
            Assert.Equal(4, HeartsShown(bar));
            house.Game.HeartsCollected = 0;
            house.Save.LoadGame();
            Assert.Equal(4, house.Game.HeartsCollected);
            NoErrors();
        }

        [Fact]
        public void FewerThanSevenHeartsOnlySlideTheBarOut()
        {
            Giftbar bar = Gifts(house);
            house.Game.HeartsCollected = 6;
            house.Load();
            Vector2 hidden = ((RectTransform)bar.transform).anchoredPosition;

            MenuTests.TapUi(bar.GetComponentInChildren<Button>());
            Assert.Equal(hidden.x - 100f, ((RectTransform)bar.transform).anchoredPosition.x, 1);
            Assert.False(bar.bubbles.gameObject.activeSelf);
            Assert.Equal(Scene.Type.FirstFloor, house.Screens.SelectedScene);
            Assert.Equal(6, HeartsShown(bar));
            NoErrors();
        }

        [Fact]
        public void AGiftUnlockedInAnEarlierGameIsInItsPlaceAtStartAndNoLongerOffered()
        {
            Giftbar bar = Gifts(house);
            GameObject seeds = bar.bubbles.objects[0].obj;
            house.Game.UnlockedItemsID.Add(4);
            house.Load();
            EngineHost.Run(0.5f);

            Assert.True(house.Game.Places[0].gameObject.activeSelf);
            Assert.False(seeds.GetComponent<GarageSeeds>().isLocked);
            Assert.Empty(bar.bubbles.objects);
            NoErrors();
        }

        [Fact]
        public void AWrappedGiftHeldStillWhileDraggedUnwraps()
        {
            PickController wrapped = house.Prop("WrappedGift", new Vector3(-2f, 3f, 0f), new Vector2(1f, 1f));
            WrappedGift gift = wrapped.gameObject.AddComponent<WrappedGift>();
            gift.original = house.Prop("Teddy", Vector3.zero, new Vector2(1f, 1f)).gameObject;
            gift.original.SetActive(false);
            house.Load();

            EngineHost.MovePointerToWorld(wrapped.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(new Vector3(-1f, 4f, 0f));
            EngineHost.Run(2f);
            EngineHost.Release();
            EngineHost.Step();

            Assert.False(wrapped.gameObject.activeSelf);
            Assert.True(gift.original.activeSelf);
            Assert.Equal((Vector2)wrapped.transform.position, (Vector2)gift.original.transform.position);
            Assert.False(house.Input.Disable);
            NoErrors();
        }
    }
}
