using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;
using static Zalmera.CharController;

namespace Game.Tests
{
    public class OutfitsTests : HouseTest
    {
        static Sprite Worn(ClothSetup cloth)
        {
            return cloth.GetComponent<PickController>().MainSprite.sprite;
        }

        [Fact]
        public void AnOutfitDroppedOnACharacterDressesItForItsStance()
        {
            CharController mom = Complete(house, house.Mom);
            ClothSetup dress = Wear(Outfit(house, "Dress", Vector3.zero, CharacterType.MOM), mom.Outfit.container);
            ClothSetup gown = Outfit(house, "Gown", new Vector3(-6f, 2f, 0f), CharacterType.MOM, CharacterType.DAD);
            Container chair = house.Socket(house.Room, "Chair", new Vector3(-2f, 3f, 0f), TagName.SittingArea, new Vector2(1.5f, 1.5f));
            house.Load();
            EngineHost.Run(1f);

            house.Drag(gown.GetComponent<PickController>(), mom.Outfit.container.transform.position);
            Assert.Same(mom.Outfit.container.transform, gown.transform.parent);
            Assert.Same(gown.Standing, Worn(gown));
            Assert.Equal(0.93f, gown.transform.localScale.x);
            EngineHost.Run(0.5f);
            Assert.Null(dress.GetComponentInParent<CharController>());
            Assert.Same(dress.Folded, Worn(dress));

            house.Drag(mom.GetComponent<PickController>(), chair.transform.position);
            Assert.Same(gown.Sitting, Worn(gown));
            Assert.Equal(new Vector3(0.1f, -0.2f, 0f), gown.GetComponent<PickController>().MainSprite.transform.localPosition);
            NoErrors();
        }

        [Theory]
        [InlineData(CharacterType.MOM, false, CharacterType.MOM, 0.93f)]
        [InlineData(CharacterType.TEENBOY, false, CharacterType.TEENBOY, 0.67f)]
        [InlineData(CharacterType.MOM, false, CharacterType.DAD, 1f)]
        [InlineData(CharacterType.MOM, true, CharacterType.DAD, 1f)]
        public void OnlyAFittingOutfitIsWorn(CharacterType wearer, bool dressed, CharacterType fits, float scale)
        {
            house.Mom.CharType = wearer;
            CharController cc = Complete(house, house.Mom);
            ClothSetup old = dressed ? Wear(Outfit(house, "Dress", Vector3.zero, wearer), cc.Outfit.container) : null;
            ClothSetup cloth = Outfit(house, "New", new Vector3(-6f, 2f, 0f), fits);
            house.Load();
            EngineHost.Run(1f);

            house.Drag(cloth.GetComponent<PickController>(), cc.Outfit.container.transform.position);
            EngineHost.Run(0.5f);
            bool fitting = wearer == fits;
            Assert.Equal(fitting, cloth.transform.parent == cc.Outfit.container.transform);
            Assert.Same(fitting ? cloth.Standing : cloth.Folded, Worn(cloth));
            Assert.Equal(scale, cloth.transform.localScale.x);
            if (dressed)
                Assert.Same(cc.Outfit.container.transform, old.transform.parent);
            NoErrors();
        }

        [Theory]
        [InlineData(CharacterType.DAD, true)]
        [InlineData(CharacterType.MOM, false)]
        public void AMannequinTakesOnlyFittingOutfits(CharacterType fits, bool kept)
        {
            Container mannequin = house.Socket(house.Room, "Mannequin", new Vector3(-9f, 3f, 0f), TagName.Mannequin, new Vector2(1.5f, 2f));
            mannequin.gameObject.AddComponent<OverriderSortOrder>();
            mannequin.gameObject.AddComponent<Clothing>();
            mannequin.gameObject.AddComponent<MannequinContainer>().charTypes = new List<CharacterType> { CharacterType.DAD };
            ClothSetup cloth = Outfit(house, "Suit", new Vector3(-5f, 2f, 0f), fits);
            house.Load();

            house.Drag(cloth.GetComponent<PickController>(), mannequin.transform.position);
            Assert.Equal(kept, cloth.transform.parent == mannequin.transform);
            Assert.Same(cloth.Standing, Worn(cloth));
            NoErrors();
        }

        [Fact]
        public void AnOutfitPutOnAStandWithNoWearerShowsWorn()
        {
            Container stand = house.Socket(house.Room, "Stand", new Vector3(-9f, 3f, 0f), TagName.CharOutfit, new Vector2(1.5f, 2f));
            stand.gameObject.AddComponent<OverriderSortOrder>();
            stand.gameObject.AddComponent<Clothing>();
            ClothSetup cloth = Outfit(house, "Suit", new Vector3(-5f, 2f, 0f), CharacterType.MOM);
            house.Load();

            house.Drag(cloth.GetComponent<PickController>(), stand.transform.position);
            Assert.Same(stand.transform, cloth.transform.parent);
            Assert.Same(cloth.Standing, Worn(cloth));
            NoErrors();
        }

        [Fact]
        public void AHangerSnapsToTheClosetRail()
        {
            Prefabs(house);
            GameObject rail = House.Child(house.Room, "Rail", new Vector3(-8f, 6f, 0f));
            ItemSupport support = rail.AddComponent<ItemSupport>();
            support.start = House.Child(rail, "Start", new Vector3(-2f, 0f, 0f)).transform;
            support.end = House.Child(rail, "End", new Vector3(2f, 0f, 0f)).transform;
            support.start_order = 100;
            support.end_order = 200;
            ClothSetup coat = Outfit(house, "Coat", new Vector3(-3f, 2f, 0f), CharacterType.MOM);
            coat.gameObject.AddComponent<SnapToSupport>();
            house.Load();

            house.Drag(coat.GetComponent<PickController>(), new Vector3(-7f, 6f, 0f));
            Assert.Same(rail.transform, coat.transform.parent);
            Assert.Equal(0f, Vector3.Distance(new Vector3(-7f, 6f, 0f), coat.transform.position), 2);
            Assert.Same(coat.Hanged, Worn(coat));
            Assert.InRange(coat.GetComponent<PickController>().MainSprite.sortingOrder, 174, 175);

            house.Drag(coat.GetComponent<PickController>(), new Vector3(-3f, 3f, 0f));
            Assert.NotSame(rail.transform, coat.transform.parent);
            Assert.Same(coat.Folded, Worn(coat));
            NoErrors();
        }

        [Fact]
        public void WardrobeArrowsCycleTheSets()
        {
            ChangeClothes wardrobe = house.Room.AddComponent<ChangeClothes>();
            wardrobe.arrowLeft = house.Prop("Left", new Vector3(-8f, 5f, 0f), Vector2.one);
            wardrobe.arrowRight = house.Prop("Right", new Vector3(-4f, 5f, 0f), Vector2.one);
            wardrobe.arrowLeft.disableMove = wardrobe.arrowRight.disableMove = true;
            wardrobe.sets = new[] { "Set0", "Set1", "Set2" }.Select(name => House.Child(house.Room, name, Vector3.zero)).ToArray();
            wardrobe.sets[1].SetActive(false);
            wardrobe.sets[2].SetActive(false);
            house.Load();

            house.Tap(wardrobe.arrowLeft.transform.position);
            Assert.Equal(new[] { false, false, true }, wardrobe.sets.Select(set => set.activeSelf));
            house.Tap(wardrobe.arrowRight.transform.position);
            house.Tap(wardrobe.arrowRight.transform.position);
            Assert.Equal(new[] { false, true, false }, wardrobe.sets.Select(set => set.activeSelf));
        }

        [Fact]
        public void AWigHidesTheHairAndKeepsHatsOff()
        {
            CharController mom = Complete(house, house.Mom);
            PickController wig = house.Prop("Wig", new Vector3(-4f, 3f, 0f), new Vector2(0.5f, 0.4f), TagName.CharWig);
            wig.gameObject.AddComponent<Wig>();
            Container socket = mom.GetComponentInChildren<Wigs>(true).GetComponent<Container>();
            house.Load();
            EngineHost.Run(1f);

            house.Drag(wig, socket.transform.position);
            Assert.False(mom.Hair.container.gameObject.activeSelf);
            Assert.True(mom.Hat.container.doNotAcceptAnything);
            Assert.Same(wig.MainSprite.sprite, socket.GetComponent<SpriteRenderer>().sprite);
            Assert.False(wig.MainSprite.enabled);

            house.Drag(wig, new Vector3(-4f, 3f, 0f));
            Assert.True(mom.Hair.container.gameObject.activeSelf);
            Assert.False(mom.Hat.container.doNotAcceptAnything);
            Assert.True(wig.MainSprite.enabled);
            NoErrors();
        }
    }
}
