using System;
using System.IO;
using System.Linq;
using System.Threading;
using Example;
using Parse;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class OnlineTests : HouseTest
    {
        const int Us = 7;
        readonly string files = Path.Combine(Path.GetTempPath(), "dollhouse-tests", Guid.NewGuid().ToString("N"));
        ParseController parse;
        General.Store store = General.Store.PlayStore;

        public OnlineTests()
        {
            ParseObject.ClearServer();
            MobileNativePopups.Dialogs.Clear();
            MobileNativePopups.PressedButton = null;
            AppstoreHandler.OpenedApps.Clear();
            Directory.CreateDirectory(files);
        }

        // The server's picture at a file:// address: a 4x4 PNG of one colour.
        string Png(string name, Color color)
        {
            var texture = new Texture2D(4, 4);
            texture.SetPixels(Enumerable.Repeat(color, 16).ToArray());
            string path = Path.Combine(files, name + ".png");
            File.WriteAllBytes(path, texture.EncodeToPNG());
            return "file://" + path;
        }

        // A cross_marketing row of the server for a game, listed when show is 1.
        games_id Promoted(int id, Color icon, int show = 1)
        {
            var game = new games_id { game_id = id, AppIDAndroid = "app" + id, amazon_bundle = "com.game" + id };
            new cross_marketing { game_id = id, games_id = game, image_android = Png("icon" + id, icon), url_android = Png("banner" + id, icon), showAndroid = show, showAmazon = show, priorityAndroid = id }.SaveAsync();
            return game;
        }

        // A start of the game (the test's first house, else a new one) with the scene's online part:
        // ParseController with the EventProcessor, and the Games tray's filler.
        House Start(House h, float version, bool network = true)
        {
            h = h ?? new House();
            GameObject root = h.Root("ParseController");
            root.AddComponent<EventProcessor>();
            parse = root.AddComponent<ParseController>();
            parse.GameID = Us;
            parse.GameVersion = version;
            parse.selectedStore = store;
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            GameObject icon = House.Ui(prefabs, "CrossPromoIcon", Vector2.zero, new Vector2(140f, 140f));
            icon.AddComponent<Image>();
            icon.AddComponent<UIButtonIconCrossPromo>();
            AddToLayoutExample tray = h.Layouts[2].gameObject.AddComponent<AddToLayoutExample>();
            tray.prefab = icon;
            tray.itemsContainer = h.Layouts[2].ItemsTransform;
            tray.menuScroll = h.Layouts[2].GetComponentInChildren<MenuLayoutScroll>(true);
            EngineHost.SetNetwork(network);
            return h.Load();
        }

        // The player goes to the main menu, which fetches the cross promotion; returns the Games tray.
        static Transform Home(House h)
        {
            Click(h.Menu.transform.Find("Home").gameObject);
            return h.Layouts[2].ItemsTransform;
        }

        static void Click(GameObject ui)
        {
            EngineHost.MovePointer(ui.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.Step();
        }

        // Parse answers on pool threads; the EventProcessor runs what they queued in a later frame.
        static void StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Thread.Sleep(5);
                EngineHost.Step();
            }
            Assert.True(done());
        }

        static games[] Installs()
        {
            return new ParseQuery<games>().WhereEqualTo("user_id", SystemInfo.deviceUniqueIdentifier).FindAsync().Result.ToArray();
        }

        static Color IconColour(Transform item)
        {
            return item.GetComponent<Image>().sprite.texture.GetPixel(1, 1);
        }

        [Fact]
        public void AtStartTheInstallIsRegisteredAndTheMainMenuFetchesTheCrossPromotion()
        {
            Promoted(Us, Color.white);
            Promoted(3, Color.red);
            Promoted(5, Color.blue);
            Promoted(9, Color.yellow, 0);
            Promoted(6, Color.black);
            File.Delete(Path.Combine(files, "icon6.png"));
            new games { user_id = SystemInfo.deviceUniqueIdentifier, game_id = 3 }.SaveAsync();
            int opens = ParseAnalytics.AppOpens;
            Start(house, 1f);

            StepUntil(() => Installs().Length == 2 && parse.ListOfGamesIDs.Contains(3));
            Assert.Equal(opens + 1, ParseAnalytics.AppOpens);
            Assert.Contains(Installs(), g => g.game_id == Us && g.os == "android");

            Transform tray = Home(house);
            StepUntil(() => tray.childCount == 2 && parse.BannerDownloaded);
            Assert.Equal(new[] { "game_id_5", "game_id_3" }, tray.Cast<Transform>().Select(t => t.name));
            Assert.Equal(Color.blue, IconColour(tray.GetChild(0)));
            Assert.Equal(5, tray.GetChild(0).GetComponent<UIButtonIconCrossPromo>().GameID.game_id);
            Assert.Equal(5, parse.BannerGameID.game_id);
            Assert.Equal(Color.blue, parse.bannerImage.texture.GetPixel(0, 0));
            Assert.Equal(2, PlayerPrefs.GetInt("CrossPromotionIconsCount"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Icon0.png")));
            Assert.Empty(MobileNativePopups.Dialogs);
            NoErrors();
        }

        [Fact]
        public void WithNoNetworkTheCachedIconsAreShown()
        {
            Promoted(Us, Color.white);
            Promoted(3, Color.red);
            Promoted(5, Color.blue);
            Transform tray = Home(Start(house, 1f));
            StepUntil(() => tray.childCount == 2);

            Directory.Delete(files, true);
            File.Delete(Path.Combine(Application.persistentDataPath, "Icon1.png"));
            tray = Home(Start(null, 1f, false));
            StepUntil(() => tray.childCount == 1);
            Assert.Equal("game_id_3", tray.GetChild(0).name);
            Assert.Equal(Color.red, IconColour(tray.GetChild(0)));
            Assert.Equal("app3", tray.GetChild(0).GetComponent<UIButtonIconCrossPromo>().GameID.AppIDAndroid);
            NoErrors();
        }

        [Fact]
        public void TheInstallIsRegisteredOnceAndUpdatedWhenTheVersionRises()
        {
            Start(house, 1f);
            StepUntil(() => Installs().Length == 1);
            Start(null, 1f);
            StepUntil(() => parse.ListOfGamesIDs.Count == 1);
            EngineHost.Step(2);
            Assert.Single(Installs());

            Start(null, 1.5f);
            StepUntil(() => PlayerPrefs.GetFloat("GameVersion", 0f) == 1.5f);
            Assert.Single(Installs());
            NoErrors();
        }

        [Theory]
        [InlineData(General.Store.PlayStore, 1, "Yes", "Update: Get it [Yes/No]", "app7")]
        [InlineData(General.Store.PlayStore, 1, "No", "Update: Get it [Yes/No]", null)]
        [InlineData(General.Store.PlayStore, 2, "Yes", "Update: Get it [Yes]", "app7")]
        [InlineData(General.Store.AmazonUnderground, 2, "Yes", "Update: Get it [Yes]", "amzn://apps/android?p=com.game7")]
        public void ANewerVersionBringsTheUpdateDialogWhoseYesOpensTheStore(General.Store platform, int type, string pressed, string dialog, string opened)
        {
            games_id us = Promoted(Us, Color.white);
            us.versionAndroid = us.versionAmazon = 2f;
            us.updateTypeAndroid = us.updateTypeAmazon = type;
            us.update_message = "Get it";
            us.SaveAsync();
            MobileNativePopups.PressedButton = pressed;
            store = platform;
            Home(Start(house, 1f));
            StepUntil(() => MobileNativePopups.Dialogs.Count > 0);

            Assert.Equal(new[] { dialog }, MobileNativePopups.Dialogs);
            Assert.Equal(opened == null ? new string[0] : new[] { opened }, AppstoreHandler.OpenedApps.Concat(Application.OpenedUrls));
            NoErrors();
        }

        static GameObject UiButton(GameObject parent, string name, Vector2 position)
        {
            GameObject go = House.Ui(parent, name, position, new Vector2(200f, 80f));
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            return go;
        }

        [Fact]
        public void AMandatoryUpdateWithItsPicturesShowsTheGameDialogWithYesOnly()
        {
            games_id us = Promoted(Us, Color.white);
            us.versionAndroid = 2f;
            us.updateTypeAndroid = 2;
            us.update_image = Png("update", Color.black);
            us.yes_button = Png("yes", Color.red);
            us.no_button = Png("no", Color.blue);
            us.SaveAsync();
            GameObject canvas = house.Root("UpdateCanvas");
            canvas.AddComponent<Canvas>().sortingOrder = 10;
            UpdateDialog dialog = UiButton(canvas, "UpdateDialog", Vector2.zero).AddComponent<UpdateDialog>();
            dialog.YesButton = UiButton(dialog.gameObject, "Yes", new Vector2(-60f, 0f));
            dialog.NoButton = UiButton(dialog.gameObject, "No", new Vector2(60f, 0f));
            Start(house, 1f);
            Assert.False(dialog.gameObject.activeSelf);
            Home(house);
            StepUntil(() => dialog.gameObject.activeSelf);

            Assert.False(dialog.NoButton.activeSelf);
            Assert.Equal(Color.red, dialog.YesButton.GetComponent<Image>().sprite.texture.GetPixel(0, 0));
            Click(dialog.YesButton);
            Assert.Equal(new[] { "app7" }, AppstoreHandler.OpenedApps);
            Assert.Empty(MobileNativePopups.Dialogs);
            NoErrors();
        }
    }
}
