using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class UnlockTests : HouseTest, IDisposable
    {
        readonly CharController grandpa;
        readonly MenuLockItem lockItem;
        CharacterUnlocker unlocker;
        MaturityTest gate;

        // A locked character out of the camera's view (so in the Characters tray from the start),
        // the unlocker window with its Buy button and the parental gate with its three answers.
        public UnlockTests()
        {
            lockItem = Grandpa(house);
            grandpa = lockItem.GetComponent<CharController>();

            GameObject window = House.Ui(house.Menu.gameObject, "CharacterUnlocker", Vector2.zero, new Vector2(600f, 400f));
            unlocker = window.AddComponent<CharacterUnlocker>();
            unlocker.raw = House.Ui(window, "Picture", new Vector2(0f, 80f), new Vector2(190f, 190f)).AddComponent<RawImage>();
            unlocker.Price = House.Ui(window, "Price", new Vector2(0f, -40f), new Vector2(200f, 40f)).AddComponent<Text>();
            Answer(window, "Buy", new Vector2(0f, -140f)).onClick.AddListener(unlocker.BuyThis);

            GameObject test = House.Ui(house.Menu.gameObject, "MaturityTest", Vector2.zero, new Vector2(600f, 400f));
            gate = test.AddComponent<MaturityTest>();
            gate.Formula = House.Ui(test, "Formula", new Vector2(0f, 100f), new Vector2(300f, 60f)).AddComponent<Text>();
            Button a = Answer(test, "A", new Vector2(-150f, -100f)), b = Answer(test, "B", new Vector2(0f, -100f)), c = Answer(test, "C", new Vector2(150f, -100f));
            a.onClick.AddListener(gate.ChoseA);
            b.onClick.AddListener(gate.ChoseB);
            c.onClick.AddListener(gate.ChoseC);
            gate.text_A = a.GetComponent<Text>();
            gate.text_B = b.GetComponent<Text>();
            gate.text_C = c.GetComponent<Text>();
        }

        static MenuLockItem Grandpa(House start)
        {
            MenuLockItem item = start.Character("Grandpa", CharController.CharacterType.DAD, new Vector3(45f, 3.5f, 0f)).GetComponent<MenuLockItem>();
            item.IsLocked = true;
            item.Price = 3;
            item.id = 7;
            return item;
        }

        // A new start on the same save, the scene with its locked Grandpa built again.
        static MenuLockItem NextStart()
        {
            House next = new House();
            MenuLockItem item = Grandpa(next);
            next.Load();
            return item;
        }

        static Button Answer(GameObject parent, string name, Vector2 position)
        {
            GameObject go = House.Ui(parent, name, position, new Vector2(100f, 100f));
            go.AddComponent<Text>();
            return go.AddComponent<Button>();
        }

        public void Dispose()
        {
            InAppBilling.SetPaid(false);
            InAppBilling.Asked.Clear();
        }

        MenuLayoutItem OpenTray()
        {
            house.Load();
            EngineHost.Run(2f);
            MenuTests.TapUi(MenuTests.Button(house, MenuButton.ButtonType.Characters));
            MenuLayoutItem thumbnail = Assert.Single(house.Layouts[0].layoutItems);
            Assert.Same(grandpa.gameObject, thumbnail.worldObject);
            Assert.True(thumbnail.transform.GetChild(0).gameObject.activeSelf);
            return thumbnail;
        }

        [Theory]
        [InlineData(5, true)]
        [InlineData(2, false)]
        public void ALockedCharacterStaysInTheTrayUntilBoughtWithStars(int stars, bool enough)
        {
            house.Game.StarsColected = stars;
            MenuLayoutItem thumbnail = OpenTray();
            Text price = thumbnail.GetComponentInChildren<StarsBar>().price;
            Assert.Equal("3", price.text);
            Assert.Equal(enough ? Color.white : Color.red, price.color);

            thumbnail.TryToUnlock();
            house.Game.StarsColected = 9;
            house.Save.LoadGame();
            Assert.Equal(2, house.Game.StarsColected);
            Assert.Equal(!enough, lockItem.IsLocked);

            MenuTests.DragOnScreen(MenuTests.OnScreen(thumbnail), new Vector2(800f, 600f));
            Assert.Equal(enough, grandpa.gameObject.activeInHierarchy);
            Assert.Equal(enough ? 0 : 1, house.Layouts[0].layoutItems.Count);
            NoErrors();
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        [InlineData(true, true)]
        public void AMoneyItemIsBoughtAfterTheParentalGateOnlyWhenPaid(bool rightAnswer, bool paid)
        {
            lockItem.currency = MenuLockItem.CurrencyType.Iap;
            lockItem.SecondaryPrice = 1.99f;
            InAppBilling.SetPaid(paid);
            UnityEngine.Random.InitState(1);
            MenuLayoutItem thumbnail = OpenTray();

            thumbnail.TryToUnlock();
            Assert.Equal(Vector3.one, unlocker.transform.localScale);
            Assert.Equal("1.99$", unlocker.Price.text);
            Assert.Same(thumbnail.GetComponentInParent<RawImage>().texture, unlocker.raw.texture);

            MenuTests.TapUi(unlocker.GetComponentInChildren<Button>());
            Assert.Equal(Vector3.zero, unlocker.transform.localScale);
            Assert.Equal(Vector3.one, gate.transform.localScale);
            string[] sum = gate.Formula.text.Split(' ');
            string result = (int.Parse(sum[0]) + int.Parse(sum[2])).ToString();
            Text answer = new[] { gate.text_A, gate.text_B, gate.text_C }.First(t => (t.text == result) == rightAnswer);
            MenuTests.TapUi(answer);

            bool bought = rightAnswer && paid;
            Assert.Equal(Vector3.zero, gate.transform.localScale);
            Assert.Equal(rightAnswer ? new[] { "Grandpa" } : new string[0], InAppBilling.Asked);
            Assert.Equal(!bought, lockItem.IsLocked);
            Assert.Equal(!bought, thumbnail.transform.GetChild(0).gameObject.activeSelf);
            house.Game.IAPCollected = 5;
            house.Save.LoadGame();
            Assert.Equal(bought ? 1 : 0, house.Game.IAPCollected);
            house.Game.Reset();
            Assert.Equal(!bought, NextStart().IsLocked);
            NoErrors();
        }

        [Fact]
        public void ACharacterBoughtWithStarsStaysUnlockedAtTheNextStartUntilAReset()
        {
            house.Game.StarsColected = 3;
            OpenTray().TryToUnlock();

            Assert.False(NextStart().IsLocked);
            GameManager.Instance.Reset();
            Assert.True(NextStart().IsLocked);
            NoErrors();
        }
    }
}
