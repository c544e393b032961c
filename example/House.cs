using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zalmera;

namespace Example
{
    // Does the part of Unity's scene: builds the managers and one room with the game's own classes,
    // inactive, sets their fields as the scene file would, then activates them as a scene load does.
    public class House
    {
        public const int ScreenWidth = 1280, ScreenHeight = 960;
        public const float CameraY = 7.68f;

        readonly List<GameObject> roots = new List<GameObject>();
        readonly GameObject assets;
        public SoundManager Sound;
        public GameManager Game;
        public SaveManager Save;
        public EmotionManager Emotions;
        public Camera Camera;
        public ScreenManager Screens;
        public InputManager Input;
        public MenuCanvas Menu;
        public MenuLayout[] Layouts;
        public GameObject Room;
        public GameObject Floor;
        public CharController Mom;
        public PickController Cup;

        public House()
        {
            EngineHost.Reset();
            EngineHost.SetScreen(ScreenWidth, ScreenHeight);
            CharController.CharCount = 0;
            CharController.HoldingCharacter = false;
            assets = new GameObject("Assets");
            assets.SetActive(false);

            Root("EventsManager").AddComponent<EventsManager>();
            Game = Root("GameManager").AddComponent<GameManager>();
            Sound = Root("SoundManager").AddComponent<SoundManager>();
            Sound.audioEffs = Clips("pick up", "drop", "grab character", "General Drop Sound", "Button Press");
            Sound.audioMusic = Clips("first floor music", "bathroom music");
            Sound.audioVoices = Clips();
            Save = Root("SaveManager").AddComponent<SaveManager>();
            GameObject emotions = Root("EmotionManager");
            Emotions = emotions.AddComponent<EmotionManager>();
            Emotions.menu = Child(emotions, "Menu", Vector3.zero);
            Root("EventSystem").AddComponent<EventSystem>();
            Root("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();

            Room = Root("FirstFloor");
            Floor = Child(Room, "Floor", new Vector3(20f, 2.5f, 0f));
            Floor.tag = "Collider";
            Floor.layer = LayerMask.NameToLayer("GroundColliders");
            Floor.AddComponent<BoxCollider2D>().size = new Vector2(80f, 5f);

            BuildMenu();
            BuildCamera();
            Mom = Character("Mom", CharController.CharacterType.MOM, new Vector3(4f, 3.5f, 0f));
            Mom.GetComponent<MenuLockItem>().id = 1;
            Cup = Prop("Cup", new Vector3(-4f, 2f, 0f), new Vector2(0.6f, 0.6f), TagName.CharHandR, TagName.CharHandL);
            Cup.PickupSound = Sound.audioEffs[0];
            Cup.DropSound = Sound.audioEffs[1];
        }

        // Activates every part of the scene, managers first, as a scene load does, and lets it settle
        // (the characters' start-up takes some frames) before a player's first touch.
        public House Load()
        {
            foreach (GameObject root in roots)
                root.SetActive(true);
            EngineHost.Run(0.5f);
            return this;
        }

        void BuildCamera()
        {
            GameObject cam = Root("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0f, CameraY, -10f);
            Camera = cam.AddComponent<Camera>();
            Camera.orthographicSize = CameraY;
            cam.AddComponent<Camera2D>();
            Screens = cam.AddComponent<ScreenManager>();
            Screens.SelectedScene = Scene.Type.FirstFloor;
            Screens.Scenes = new[]
            {
                RoomScene(Scene.Type.FirstFloor, -15f, 15f, Sound.audioMusic[0]),
                RoomScene(Scene.Type.Bathroom, 35f, 55f, Sound.audioMusic[1])
            };
            Input = cam.AddComponent<InputManager>();
            Input.pickLayer = LayerMask.GetMask("L_PICK");
            Input.menuLayouts = Layouts;
        }

        Scene RoomScene(Scene.Type type, float left, float right, AudioClip music)
        {
            GameObject room = Root(type + " bounds");
            return new Scene
            {
                currentScene = type,
                Left = Child(room, "Left", new Vector3(left, 0f, 0f)).transform,
                Right = Child(room, "Right", new Vector3(right, 0f, 0f)).transform,
                Navigator = Child(room, "Navigator", Vector3.zero).transform,
                sceneClip = music
            };
        }

        void BuildMenu()
        {
            GameObject canvas = Root("MenuCanvas");
            canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth, ScreenHeight);
            Menu = canvas.AddComponent<MenuCanvas>();
            Menu.menuHeight = 2.4f;
            Menu.SwapSpeed = 3f;
            Menu.StarsAmmount = Ui(canvas, "Stars", new Vector2(560f, 420f), new Vector2(120f, 60f)).AddComponent<Text>();
            Menu.StarsImage = Ui(canvas, "StarsImage", new Vector2(480f, 420f), new Vector2(60f, 60f)).AddComponent<Image>();
            GameObject shot = Child(canvas, "ScreenshotCamera", Vector3.zero);
            Menu.ScreenshotCamera = shot.AddComponent<Camera>();
            shot.SetActive(false);

            GameObject buttons = Ui(canvas, "Buttons", new Vector2(0f, -420f), new Vector2(1280f, 120f));
            MenuButton characters = Button(buttons, "Characters", new Vector2(-200f, 0f), MenuButton.ButtonType.Characters);
            MenuButton clothes = Button(buttons, "Clothes", new Vector2(0f, 0f), MenuButton.ButtonType.Clothes);
            MenuButton games = Button(buttons, "Games", new Vector2(200f, 0f), MenuButton.ButtonType.Games);
            Button(canvas, "Home", new Vector2(-580f, 420f), MenuButton.ButtonType.GoHome);
            Button(canvas, "Reset", new Vector2(-460f, 420f), MenuButton.ButtonType.Reset);
            Layouts = new[]
            {
                Layout(canvas, MenuLayout.LayoutType.CharactersLayout, characters),
                Layout(canvas, MenuLayout.LayoutType.ClothesLayout, clothes),
                Layout(canvas, MenuLayout.LayoutType.GamesLayout, games)
            };
            buttons.transform.SetAsLastSibling();
        }

        MenuButton Button(GameObject parent, string name, Vector2 position, MenuButton.ButtonType type)
        {
            GameObject button = Ui(parent, name, position, new Vector2(100f, 100f));
            button.AddComponent<Image>();
            MenuButton menuButton = button.AddComponent<MenuButton>();
            menuButton.buttonType = type;
            return menuButton;
        }

        MenuLayout Layout(GameObject canvas, MenuLayout.LayoutType type, MenuButton button)
        {
            GameObject layout = Ui(canvas, type.ToString(), new Vector2(0f, -480f), new Vector2(1280f, 240f));
            RectTransform rect = (RectTransform)layout.transform;
            rect.anchorMin = rect.anchorMax = new Vector2(0.5f, 0f);
            layout.AddComponent<Image>();
            layout.AddComponent<ScrollRect>();
            MenuLayout menuLayout = layout.AddComponent<MenuLayout>();
            menuLayout.layoutType = type;
            menuLayout.ButtonRect = (RectTransform)button.transform;
            GameObject scroll = Ui(layout, "Scroll", Vector2.zero, new Vector2(1280f, 240f));
            scroll.AddComponent<MenuLayoutScroll>();
            menuLayout.ItemsTransform = Ui(scroll, "Items", Vector2.zero, new Vector2(1280f, 240f)).transform;
            menuLayout.itemPrefab = ItemPrefab();
            return menuLayout;
        }

        // The menu's thumbnail, a prefab asset: frame (picture) / holder / item (its lock, with the star price).
        GameObject ItemPrefab()
        {
            GameObject frame = Ui(assets, "Item", Vector2.zero, new Vector2(190f, 190f));
            frame.AddComponent<RawImage>();
            GameObject holder = Ui(frame, "Holder", Vector2.zero, new Vector2(190f, 190f));
            GameObject item = Ui(holder, "MenuItem", Vector2.zero, new Vector2(190f, 190f));
            item.AddComponent<Image>();
            GameObject lockImage = Ui(item, "Lock", Vector2.zero, new Vector2(190f, 190f));
            lockImage.AddComponent<Image>();
            StarsBar stars = Ui(lockImage, "Stars", Vector2.zero, new Vector2(100f, 40f)).AddComponent<StarsBar>();
            stars.price = stars.gameObject.AddComponent<Text>();
            item.AddComponent<MenuLayoutItem>();
            return frame;
        }

        public CharController Character(string name, CharController.CharacterType type, Vector3 position)
        {
            GameObject body = Child(Room, name, position);
            body.layer = LayerMask.NameToLayer("L_PICK");
            GameObject look = Child(body, "Body", Vector3.zero);
            SpriteRenderer sprite = look.AddComponent<SpriteRenderer>();
            PickController pc = Pickable(body, new Vector2(1.5f, 4f), sprite);
            pc.IsCharacter = true;
            pc.targetContainers = Targets(TagName.SittingArea, TagName.SleepingArea, TagName.CharHandL, TagName.CharHandR);
            CharController cc = body.AddComponent<CharController>();
            cc.CharType = type;
            cc.Standing = sprite.sprite = Blank(1.5f, 4f);
            cc.Sitting = Blank(1.5f, 3f);
            cc.Sleeping = Blank(4f, 1.5f);
            cc.LeftHand = Slot(body, "LeftHand", new Vector3(-0.7f, 0f, 0f), TagName.CharHandL);
            cc.RightHand = Slot(body, "RightHand", new Vector3(0.7f, 0f, 0f), TagName.CharHandR);
            cc.Glasess = Slot(body, "Glasses", new Vector3(0f, 1.6f, 0f), TagName.CharGlasses);
            cc.Hat = Slot(body, "Hat", new Vector3(0f, 2f, 0f), TagName.CharHat);
            cc.Hair = Slot(body, "Hair", new Vector3(0f, 1.8f, 0f), TagName.CharHair);
            cc.Mouth = Slot(body, "Mouth", new Vector3(0f, 1.3f, 0f), TagName.CharMouth);
            cc.Neck = Slot(body, "Neck", new Vector3(0f, 1f, 0f), TagName.CharNeck);
            cc.Outfit = Slot(body, "Outfit", new Vector3(0f, 0.3f, 0f), TagName.CharOutfit);
            cc.Outfit.container.gameObject.AddComponent<OverriderSortOrder>();
            cc.Outfit.container.gameObject.AddComponent<Clothing>();
            cc.Accesories = Slot(body, "Accesories", new Vector3(0f, 0.5f, 0f), TagName.CharAccesory);
            cc.Feet = Slot(body, "Feet", new Vector3(0f, -1.8f, 0f), TagName.CharFeet);
            cc.menuPosition = Child(body, "MenuPosition", Vector3.zero).transform;
            cc.visibilityPrefab = VisibilityPrefab();
            body.AddComponent<MenuLockItem>();
            body.AddComponent<Emotion>().faces = new Sprite[0];
            return cc;
        }

        // The marker prefab that tells a character when it leaves the camera's view.
        GameObject VisibilityPrefab()
        {
            Transform marker = assets.transform.Find("Visibility");
            if (marker != null)
                return marker.gameObject;
            GameObject visibility = Child(assets, "Visibility", Vector3.zero);
            visibility.AddComponent<SpriteRenderer>().sprite = Blank(1f, 1f);
            visibility.AddComponent<Visibiliti>();
            return visibility;
        }

        CharController.CharContainer Slot(GameObject body, string name, Vector3 position, TagName tag)
        {
            Container socket = Socket(body, name, position, tag, new Vector2(0.6f, 0.6f));
            return new CharController.CharContainer { container = socket, sitOffset = position, sleepOffset = position };
        }

        public Container Socket(GameObject parent, string name, Vector3 localPosition, TagName tag, Vector2 size)
        {
            GameObject go = Child(parent, name, localPosition);
            go.AddComponent<BoxCollider2D>().size = size;
            Container container = go.AddComponent<Container>();
            container.tagName = tag;
            return container;
        }

        public PickController Prop(string name, Vector3 position, Vector2 size, params TagName[] targets)
        {
            GameObject go = Child(Room, name, position);
            go.layer = LayerMask.NameToLayer("L_PICK");
            SpriteRenderer sprite = Child(go, "Sprite", Vector3.zero).AddComponent<SpriteRenderer>();
            sprite.sprite = Blank(size.x, size.y);
            PickController pc = Pickable(go, size, sprite);
            pc.targetContainers = Targets(targets);
            return pc;
        }

        PickController Pickable(GameObject go, Vector2 size, SpriteRenderer sprite)
        {
            PickController pc = go.AddComponent<PickController>();
            pc.MainSprite = sprite;
            pc.interactLayers = LayerMask.GetMask("GroundColliders");
            go.GetComponent<BoxCollider2D>().size = size;
            Vector2 h = size / 2f;
            go.GetComponent<PolygonCollider2D>().points = new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
            return pc;
        }

        static List<PickController.TargetContainer> Targets(params TagName[] tags)
        {
            var list = new List<PickController.TargetContainer>();
            foreach (TagName tag in tags)
                list.Add(new PickController.TargetContainer { tagName = tag });
            return list;
        }

        public GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = localPosition;
            return go;
        }

        public static GameObject Ui(GameObject parent, string name, Vector2 position, Vector2 size)
        {
            GameObject go = Child(parent, name, Vector3.zero);
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = size;
            rect.anchoredPosition = position;
            return go;
        }

        // Missing art: a blank sprite of the given size in world units (100 pixels a unit).
        public static Sprite Blank(float width, float height)
        {
            var texture = new Texture2D((int)(width * 100), (int)(height * 100));
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        }

        // Missing sound: blank clips, one second long, named as the game asks for them.
        public static AudioClip[] Clips(params string[] names)
        {
            var clips = new AudioClip[names.Length];
            for (int i = 0; i < names.Length; i++)
                clips[i] = AudioClip.Create(names[i], 44100, 1, 44100, false);
            return clips;
        }

        // A player's tap: press and release at a point of the world.
        public void Tap(Vector3 world)
        {
            EngineHost.MovePointerToWorld(world);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.Step();
        }

        // A player's drag without letting go: press on the prop (unless the finger is already down on
        // it) and move the finger until the prop is at the target; EngineHost.Release ends it.
        public void Hold(PickController prop, Vector3 target)
        {
            if (!UnityEngine.Input.GetMouseButton(0))
            {
                EngineHost.MovePointerToWorld(prop.transform.position);
                EngineHost.Press();
                EngineHost.Step();
            }
            Vector3 finger = Camera.ScreenToWorldPoint(UnityEngine.Input.mousePosition);
            for (int i = 0; i < 40; i++)
            {
                Vector3 miss = target - prop.transform.position;
                miss.z = 0f;
                if (i > 10 && miss.magnitude < 0.01f)
                    break;
                finger += miss * 0.5f;
                EngineHost.MovePointerToWorld(finger);
                EngineHost.Step();
            }
        }

        // A player's drag: the prop held to the target, then let go.
        public void Drag(PickController prop, Vector3 target)
        {
            Hold(prop, target);
            EngineHost.Release();
            EngineHost.Step();
        }

        // Missing sound of a scene part: a blank effect clip, added where the SoundManager finds it.
        public AudioClip Effect(string name)
        {
            AudioClip clip = Clips(name)[0];
            Sound.audioEffs = new List<AudioClip>(Sound.audioEffs) { clip }.ToArray();
            return clip;
        }

        // A scene part's particles, stopped until the game plays them.
        public static ParticleSystem Particles(Component parent)
        {
            ParticleSystem ps = Child(parent.gameObject, "Particles", Vector3.zero).AddComponent<ParticleSystem>();
            ps.playOnAwake = false;
            return ps;
        }

        // A scene part's second look, hidden until the game shows it.
        public static SpriteRenderer Hidden(Component parent, string name)
        {
            SpriteRenderer sprite = Child(parent.gameObject, name, Vector3.zero).AddComponent<SpriteRenderer>();
            sprite.enabled = false;
            return sprite;
        }

        // A held drag kept at the target for some seconds.
        public void Hold(PickController prop, Vector3 target, float seconds)
        {
            Hold(prop, target);
            EngineHost.Run(seconds);
        }
    }
}
