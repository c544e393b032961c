using System;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class DayRewardTests : HouseTest
    {
        readonly Giftbar bar;
        readonly DayReward reward;
        readonly CharController grandpa;

        // The seven-day reward window (days, their covers, prizes and ticks, the Collect button), the
        // gift bar and bubbles, and the seventh day's character, locked, out of view.
        public DayRewardTests()
        {
            grandpa = house.Character("Grandpa", CharController.CharacterType.DAD, new Vector3(45f, 3.5f, 0f));
            grandpa.GetComponent<MenuLockItem>().IsLocked = true;
            bar = GiftTests.Gifts(house);
            bar.bubbles.otherGifts.Add(bar.bubbles.objects[0]);

            GameObject window = House.Ui(house.Menu.gameObject, "DayReward", Vector2.zero, new Vector2(900f, 500f));
            reward = window.AddComponent<DayReward>();
            reward.menuLayouts = house.Layouts;
            reward.bubbles = bar.bubbles;
            reward.chUnlock = grandpa;
            reward.Day = House.Blank(1f, 1f);
            reward.Today = House.Blank(1f, 1f);
            reward.DayImages = new Image[7];
            reward.ThisDayImages = new Image[7];
            reward.coverToHide = new GameObject[6];
            reward.prizeToShow = new GameObject[6];
            reward.Checked = new GameObject[6];
            for (int i = 0; i < 7; i++)
            {
                GameObject day = House.Ui(window, "Day" + i, new Vector2(i * 120f - 360f, 50f), new Vector2(100f, 100f));
                reward.DayImages[i] = day.AddComponent<Image>();
                reward.ThisDayImages[i] = House.Ui(day, "ThisDay", Vector2.zero, new Vector2(100f, 30f)).AddComponent<Image>();
                if (i < 6)
                {
                    reward.coverToHide[i] = House.Child(day, "Cover", Vector3.zero);
                    reward.prizeToShow[i] = House.Child(day, "Prize", Vector3.zero);
                    reward.prizeToShow[i].SetActive(false);
                    reward.Checked[i] = House.Child(day, "Checked", Vector3.zero);
                    reward.Checked[i].SetActive(false);
                }
            }
            GameObject collect = House.Ui(window, "Collect", new Vector2(0f, -180f), new Vector2(200f, 80f));
            collect.AddComponent<Image>();
            collect.AddComponent<Button>().onClick.AddListener(reward.GetDayReward);

            GameObject assets = new GameObject("RewardAssets");
            assets.SetActive(false);
            reward.particle = House.Child(assets, "Particle", Vector3.zero);
            reward.particle.AddComponent<ParticleSystem>();
            reward.Heart = house.Prop("Heart", Vector3.zero, new Vector2(0.5f, 0.5f)).gameObject;
            reward.Heart.transform.SetParent(assets.transform);
        }

        // A new day: the player goes to another room, the reward shows; then taps Collect.
        void ChangeRoomAndCollect()
        {
            house.Load();
            EngineHost.Run(1f);
            Assert.Equal(Vector3.zero, reward.transform.localScale);
            house.Screens.GoToScene(Scene.Type.Bathroom);
            EngineHost.Run(6f);
            Assert.Equal(Vector3.one, reward.transform.localScale);
            Assert.Same(reward.Today, reward.ThisDayImages[house.Game.CurrentDay].sprite);
            MenuTests.TapUi(reward.GetComponentInChildren<Button>());
            EngineHost.Run(3f);
        }

        [Fact]
        public void TheFirstRoomChangeOfTheDayShowsTheRewardWhoseHeartsGoToTheBarOnce()
        {
            ChangeRoomAndCollect();

            Assert.Equal(Vector3.zero, reward.transform.localScale);
            Assert.Equal(5, GiftTests.HeartsShown(bar));
            house.Game.HeartsCollected = 0;
            house.Save.LoadGame();
            Assert.Equal(new[] { 5, 1, 1, (DateTime.Today - DateTime.MinValue).Days }, new[] { house.Game.HeartsCollected, house.Game.CurrentDay, house.Game.LastRecivied, house.Game.LastDay });

            house.Screens.GoToScene(Scene.Type.FirstFloor);
            EngineHost.Run(3f);
            Assert.Equal(Vector3.zero, reward.transform.localScale);
            NoErrors();
        }

        [Theory]
        [InlineData(1)]
        [InlineData(6)]
        public void LaterDaysGiveAGiftInTheCellarAndTheSeventhTheCharacter(int day)
        {
            house.Game.CurrentDay = house.Game.LastRecivied = day;
            ChangeRoomAndCollect();

            Assert.Equal(day == 1 ? Scene.Type.Celler : Scene.Type.Bathroom, house.Screens.SelectedScene);
            Assert.Equal(day == 1, !bar.bubbles.objects[0].obj.GetComponent<GarageSeeds>().isLocked);
            Assert.Equal(day == 6, !grandpa.GetComponent<MenuLockItem>().IsLocked);
            Assert.Equal(day == 6 ? 85f : 45f, grandpa.transform.position.x);
            house.Game.CurrentDay = 0;
            house.Save.LoadGame();
            Assert.Equal(day + 1, house.Game.CurrentDay);
            NoErrors();
        }
    }
}
