using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class MenuTests : HouseTest
    {
        internal static MenuButton Button(House house, MenuButton.ButtonType type)
        {
            return house.Menu.GetComponentsInChildren<MenuButton>(true).First(b => b.buttonType == type);
        }

        internal static Vector2 OnScreen(Component ui)
        {
            var corners = new Vector3[4];
            ((RectTransform)ui.transform).GetWorldCorners(corners);
            return (corners[0] + corners[2]) / 2f;
        }

        internal static void TapUi(Component ui)
        {
            EngineHost.MovePointer(OnScreen(ui));
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.Run(1f);
        }

        internal static void DragOnScreen(Vector2 from, Vector2 to)
        {
            EngineHost.MovePointer(from);
            EngineHost.Press();
            EngineHost.Step();
            for (int i = 1; i <= 20; i++)
            {
                EngineHost.MovePointer(Vector2.Lerp(from, to, i / 20f));
                EngineHost.Step();
            }
            EngineHost.Release();
            EngineHost.Run(0.5f);
        }

        [Fact]
        public void TraysOpenAndCloseACharacterGoesToItsTrayAndBackAndHomeLeaves()
        {
            house.Load();
            EngineHost.Run(1f);
            MenuLayout characters = house.Layouts[0], clothes = house.Layouts[1];

            TapUi(Button(house, MenuButton.ButtonType.Clothes));
            Assert.False(clothes.isHidden);
            TapUi(Button(house, MenuButton.ButtonType.Characters));
            Assert.True(clothes.isHidden);
            Assert.False(characters.isHidden);

            DragOnScreen(house.Camera.WorldToScreenPoint(house.Mom.transform.position), new Vector2(800f, 120f));
            Assert.False(house.Mom.gameObject.activeSelf);
            MenuLayoutItem thumbnail = Assert.Single(characters.layoutItems);
            Assert.Same(house.Mom.gameObject, thumbnail.worldObject);

            DragOnScreen(OnScreen(thumbnail), new Vector2(800f, 600f));
            Assert.Empty(characters.layoutItems);
            Assert.True(house.Mom.gameObject.activeInHierarchy);
            Assert.Same(house.Floor.transform, house.Mom.transform.parent);

            TapUi(Button(house, MenuButton.ButtonType.GoHome));
            Assert.True(characters.isHidden);
            Assert.Equal(Scene.Type.MainMenu, house.Screens.SelectedScene);
            Assert.False(house.Menu.MenuIsActive);
            NoErrors();
        }

        [Fact]
        public void ItemsAddedDirectlyKnowTheirLayoutKeepTheDropOrderAndClickOnce()
        {
            house.Load();
            MenuLayout clothes = house.Layouts[1];
            TapUi(Button(house, MenuButton.ButtonType.Clothes));
            // The third item is dropped just right of the first one, which is not the last.
            GameObject[] items = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                items[i] = House.Ui(null, "Item" + i, Vector2.zero, new Vector2(100f, 100f));
                items[i].AddComponent<Image>();
                items[i].transform.position = i == 2 ? OnScreen(items[0].transform) + new Vector2(40f, 0f) : new Vector2(300f + 400f * i, 200f);
                clothes.AddPrefabDirectly(items[i], true);
                EngineHost.Run(1f);
            }
            MenuLayoutItem first = clothes.layoutItems.First(m => m.gameObject == items[0]);
            Assert.Same(clothes, first.layout);
            Assert.Equal(MenuLayout.LayoutType.ClothesLayout, first.layoutType);
            Assert.Equal(new[] { items[0], items[2], items[1] }, clothes.layoutItems.Select(m => m.gameObject));

            int clicks = 0;
            first.onClicked += m => clicks++;
            EngineHost.MovePointer(OnScreen(first));
            EngineHost.Press();
            EngineHost.Step(5);
            EngineHost.Release();
            EngineHost.Step();
            Assert.Equal(1, clicks);
            NoErrors();
        }

        [Fact]
        public void ResetShowsOnlyInTheCellarAndStartsANewGameKeepingPurchases()
        {
            GameManager game = house.Game;
            game.StarsColected = 4;
            game.HeartsCollected = 5;
            game.IAPCollected = 1;
            game.UnlockedItemsID.Add(3);
            house.Load();
            MenuButton reset = Button(house, MenuButton.ButtonType.Reset), home = Button(house, MenuButton.ButtonType.GoHome);
            Assert.False(reset.gameObject.activeSelf);

            house.Screens.GoToScene(Scene.Type.Celler);
            Assert.True(reset.gameObject.activeSelf);
            Assert.False(home.gameObject.activeSelf);
            TapUi(reset);

            game.StarsColected = 9;
            house.Save.LoadGame();
            Assert.Equal(new[] { 0, 0, 1 }, new[] { game.StarsColected, game.HeartsCollected, game.IAPCollected });
            Assert.Empty(game.UnlockedItemsID);
            Assert.Equal("X0", house.Menu.StarsAmmount.text);
            house.Screens.GoToScene(Scene.Type.FirstFloor);
            Assert.False(reset.gameObject.activeSelf);
            Assert.True(home.gameObject.activeSelf);
            NoErrors();
        }
    }
}
