using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;

namespace Game.Tests
{
    public class CharactersDrawerTests : HouseTest
    {
        [Fact]
        public void ACharacterIsDraggedOutOfTheDrawerIntoTheRoomAndThePanelHidesItself()
        {
            // The drawer: a camera over the characters' tray (x -108..-80) whose picture is a strip at
            // the bottom of the screen, a panel that shows it and a button that opens the panel.
            CharController dad = Complete(house, house.Character("Dad", CharController.CharacterType.DAD, new Vector3(-100f, 2f, 0f)));
            GameObject cam = house.Root("TrayCamera");
            cam.transform.position = new Vector3(-94f, 2f, -10f);
            Camera trayCamera = cam.AddComponent<Camera>();
            trayCamera.orthographicSize = 2f;
            trayCamera.targetTexture = new RenderTexture(1024, 256, 0);
            UICharactersPanel panel = house.Root("CharactersPanel").AddComponent<UICharactersPanel>();
            panel.anim = panel.gameObject.AddComponent<Animator>();
            panel.Camera = cam.transform;
            GameObject strip = House.Child(house.Camera.gameObject, "Strip", Vector3.zero);
            strip.layer = LayerMask.NameToLayer("L_PICK");
            RectTransform rect = strip.AddComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = Vector2.zero;
            rect.anchoredPosition = new Vector2(0f, -4.5f);
            PickController pc = strip.AddComponent<PickController>();
            pc.disableMove = true;
            pc.targetContainers = new List<PickController.TargetContainer>();
            strip.GetComponent<BoxCollider2D>().size = rect.sizeDelta = new Vector2(20.48f, 2f);
            Look(pc, "Picture").sortingOrder = 500;
            CameraDrag drag = strip.AddComponent<CameraDrag>();
            drag.menuCamera = trayCamera;
            drag.min = House.Child(house.Room, "TrayStart", new Vector3(-108f, 2f, 0f)).transform;
            drag.max = House.Child(house.Room, "TrayEnd", new Vector3(-80f, 2f, 0f)).transform;
            GameObject open = House.Ui(house.Menu.gameObject, "Drawer", new Vector2(580f, 0f), new Vector2(80f, 80f));
            open.AddComponent<Image>();
            open.AddComponent<Button>().onClick.AddListener(panel.ShowOrHide);
            house.Load();
            EngineHost.Run(2f);
            Assert.False(dad.gameObject.activeSelf);

            EngineHost.MovePointer(new Vector2(1220f, 480f));
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.Release();
            EngineHost.Step();
            Assert.True(cam.activeSelf);
            Assert.True(dad.gameObject.activeSelf);

            Vector2 middle = house.Camera.WorldToScreenPoint(strip.transform.position);
            Swipe(middle, middle + new Vector2(600f, 0f));
            Assert.Equal(-100f, cam.transform.position.x, 3);
            Swipe(middle, new Vector2(400f, 500f));
            Assert.Same(house.Floor.transform, dad.transform.parent);
            Assert.Equal(-3.84f, dad.transform.position.x, 2);
            EngineHost.Run(3f);
            Assert.True(panel.anim.GetBool("isVisible"));
            EngineHost.Run(2f);
            Assert.False(panel.anim.GetBool("isVisible"));
            Assert.False(cam.activeSelf);
            Assert.True(dad.gameObject.activeSelf);
            NoErrors();
        }

        [Fact]
        public void TheHintArrowFlickers()
        {
            GameObject hint = house.Root("Arrow");
            SpriteRenderer look = hint.AddComponent<SpriteRenderer>();
            Arrow arrow = hint.AddComponent<Arrow>();
            look.sprite = arrow.Sprite1 = House.Blank(1f, 1f);
            arrow.Sprite2 = House.Blank(1f, 0.5f);
            house.Load();

            EngineHost.Run(0.65f);
            Assert.Same(arrow.Sprite2, look.sprite);
            EngineHost.Run(0.6f);
            Assert.Same(arrow.Sprite1, look.sprite);
        }
    }
}
