using System.Linq;
using Example;
using UnityEngine;
using Zalmera;

namespace Game.Tests
{
    // The family's part of the scene that House leaves out. Prefabs sit active under an inactive
    // holder, as assets do; a fresh start also clears the hangers' rails the game keeps in a static.
    public static class FamilyScene
    {
        static GameObject prefabs;

        public static GameObject Prefabs(House house)
        {
            if (prefabs != null)
                return prefabs;
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            SnapToSupport.supports.Clear();
            return prefabs;
        }

        // The character prefab's other parts: closed eyes, hair, mask, second
        // accessory and wig sockets, undressing in bed, stance offsets, outfit and feet that swap.
        public static CharController Complete(House house, CharController cc)
        {
            Prefabs(house);
            cc.gameObject.AddComponent<SpriteRenderer>();
            Look(cc.transform.GetChild(0), "EyesClosed").gameObject.AddComponent<EyeBlinking>();
            Look(cc.Hair.container, "HairLook");
            house.Socket(cc.gameObject, "Mask", new Vector3(0f, 1.4f, 0f), TagName.CharMask, new Vector2(0.4f, 0.4f)).gameObject.AddComponent<MaskOnChar>();
            house.Socket(cc.gameObject, "Accessories2", new Vector3(0.5f, 0.6f, 0f), TagName.CharAccessories2, new Vector2(0.3f, 0.3f)).gameObject.AddComponent<Accessories2>();
            Container wig = house.Socket(cc.gameObject, "Wig", new Vector3(0f, 2.2f, 0f), TagName.CharWig, new Vector2(0.3f, 0.3f));
            wig.gameObject.AddComponent<SpriteRenderer>();
            wig.gameObject.AddComponent<Wigs>().hair = wig;
            cc.gameObject.AddComponent<ClothesHiding>();
            cc.RightHand.sitOffset = new Vector3(0.6f, -0.4f, 0f);
            cc.Feet.sitOffset = new Vector3(0.5f, -1.2f, 0f);
            cc.Feet.sleepOffset = new Vector3(0f, -1.6f, 0f);
            cc.Outfit.container.AcceptMultipleObj = cc.Feet.container.AcceptMultipleObj = true;
            cc.Feet.container.gameObject.AddComponent<Feet>();
            return cc;
        }

        public static ClothSetup Outfit(House house, string name, Vector3 position, params CharController.CharacterType[] fits)
        {
            ClothSetup cloth = house.Prop(name, position, new Vector2(1f, 0.5f), TagName.CharOutfit, TagName.Mannequin).gameObject.AddComponent<ClothSetup>();
            cloth.compattible_character = fits;
            cloth.Folded = House.Blank(1f, 0.5f);
            cloth.Standing = House.Blank(1f, 2f);
            cloth.Sitting = House.Blank(1f, 1.5f);
            cloth.Sleeping = House.Blank(2f, 1f);
            cloth.Hanged = House.Blank(1f, 2.1f);
            cloth.Sitting_X_Y_Rot = new Vector3(0.1f, -0.2f, 5f);
            return cloth;
        }

        public static Shoe Shoes(House house, string name, Vector3 position, Shoe.ShoeType type = Shoe.ShoeType.Shoe)
        {
            PickController pc = house.Prop(name, position, new Vector2(1f, 0.5f), TagName.CharFeet);
            Shoe shoe = pc.gameObject.AddComponent<Shoe>();
            shoe.type = type;
            shoe.leftShoeOn = Look(pc, "LeftOn", false);
            shoe.rightShoeOn = Look(pc, "RightOn", false);
            shoe.leftShoeOff = Look(pc, "LeftOff");
            shoe.rightShoeOff = Look(pc, "RightOff");
            shoe.shoeSitPositionLeft = new Vector2(0.3f, 0.1f);
            shoe.shoeRotationZSitLeft = 20f;
            return shoe;
        }

        // Puts a thing in a socket as the scene starts.
        public static T Wear<T>(T thing, Container socket) where T : Component
        {
            thing.transform.SetParent(socket.transform, false);
            thing.transform.localPosition = Vector3.zero;
            return thing;
        }

        // One of a thing's looks: a sprite child, shown or not.
        public static SpriteRenderer Look(Component owner, string name, bool shown = true)
        {
            SpriteRenderer look = House.Child(owner.gameObject, name, Vector3.zero).AddComponent<SpriteRenderer>();
            look.sprite = House.Blank(0.4f, 0.4f);
            look.enabled = shown;
            return look;
        }

        // A finger moved across the screen, in pixels.
        public static void Swipe(Vector2 from, Vector2 to)
        {
            EngineHost.MovePointer(from);
            EngineHost.Press();
            EngineHost.Step();
            for (int i = 1; i <= 10; i++)
            {
                EngineHost.MovePointer(Vector2.Lerp(from, to, i / 10f));
                EngineHost.Step();
            }
            EngineHost.Release();
            EngineHost.Step();
        }
    }
}
