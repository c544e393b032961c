using UnityEngine;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;
using static Zalmera.CharController;

namespace Game.Tests
{
    public class CharactersTests : HouseTest
    {
        Container Seat(string name, float x, TagName tag)
        {
            return house.Socket(house.Room, name, new Vector3(x, 3f, 0f), tag, new Vector2(1.5f, 1.5f));
        }

        [Fact]
        public void DraggedOntoAChairACharacterSitsAndItsSocketsFollow()
        {
            CharController mom = Complete(house, house.Mom);
            ClothSetup gown = Wear(Outfit(house, "Gown", Vector3.zero, CharacterType.MOM), mom.Outfit.container);
            Container chair = Seat("Chair", -3f, TagName.SittingArea);
            chair.gameObject.AddComponent<ChairCharacterFix>();
            house.Load();
            EngineHost.Run(1f);
            PickController body = mom.GetComponent<PickController>();

            house.Drag(body, chair.transform.position);
            Assert.Same(chair.transform, mom.transform.parent);
            Assert.Same(mom.Sitting, body.MainSprite.sprite);
            Assert.Equal(new Vector3(0.6f, -0.4f, 0f), mom.RightHand.container.transform.localPosition);
            Assert.Equal(new Vector3(0.5f, -1.2f, 0f), mom.Feet.container.transform.localPosition);
            Assert.Same(gown.Sitting, gown.GetComponent<PickController>().MainSprite.sprite);
            Assert.Equal(-1f, mom.transform.position.z);

            house.Drag(body, new Vector3(0f, 3.5f, 0f));
            Assert.Same(mom.Standing, body.MainSprite.sprite);
            Assert.Equal(new Vector3(0.7f, 0f, 0f), mom.RightHand.container.transform.localPosition);
            Assert.Same(gown.Standing, gown.GetComponent<PickController>().MainSprite.sprite);
            NoErrors();
        }

        [Fact]
        public void ACharacterThatStartsOnAChairSits()
        {
            Wear(house.Mom, Seat("Chair", -3f, TagName.SittingArea));
            house.Load();
            Assert.Equal(StanceTypes.SITTING, house.Mom.CurrentStance);
            NoErrors();
        }

        [Theory]
        [InlineData(TagName.SittingArea, false, StanceTypes.SITTING)]
        [InlineData(TagName.SittingArea, true, StanceTypes.STANDING)]
        [InlineData(TagName.SleepingArea, false, StanceTypes.SLEEPING)]
        [InlineData(TagName.CharHandR, false, StanceTypes.STANDING)]
        public void HeldOverASocketACharacterTakesItsStance(TagName tag, bool taken, StanceTypes stance)
        {
            Complete(house, house.Mom);
            Container socket = Seat("Socket", -3f, tag);
            if (taken)
                Wear(house.Prop("Cushion", Vector3.zero, new Vector2(1f, 0.3f)), socket);
            house.Load();
            EngineHost.Run(1f);

            EngineHost.MovePointerToWorld(house.Mom.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(socket.transform.position);
            EngineHost.Step(2);
            Assert.Equal(stance, house.Mom.CurrentStance);
            Assert.Equal(stance == StanceTypes.SLEEPING ? 90f : 0f, house.Mom.transform.eulerAngles.z, 3);
            Assert.Equal(stance != StanceTypes.SLEEPING, house.Mom.LeftHand.container.gameObject.activeSelf);
            NoErrors();
        }

        [Theory]
        [InlineData(CharacterType.MOM, true, 30f)]
        [InlineData(CharacterType.MOM, false, 330f)]
        [InlineData(CharacterType.DAD, true, 0f)]
        public void OnlyMomHoldsAnotherCharacter(CharacterType holder, bool rightHand, float angle)
        {
            house.Mom.CharType = holder;
            CharController baby = house.Character("Baby", CharacterType.BABYBOY, new Vector3(-6f, 2.5f, 0f));
            house.Load();
            Container hand = (rightHand ? house.Mom.RightHand : house.Mom.LeftHand).container;

            house.Drag(baby.GetComponent<PickController>(), hand.transform.position);
            Assert.Equal(holder == CharacterType.MOM, baby.transform.parent == hand.transform);
            Assert.Equal(angle, baby.transform.eulerAngles.z, 3);
            NoErrors();
        }

        [Fact]
        public void ACharacterOutOfViewWaitsInTheTrayUntilSeenAgain()
        {
            CharController mom = Complete(house, house.Mom);
            Wear(Outfit(house, "Dress", Vector3.zero, CharacterType.MOM), mom.Outfit.container);
            mom.transform.position = new Vector3(12f, 3.5f, 0f);
            Shoe boots = Shoes(house, "Boots", new Vector3(8f, 2f, 0f));
            Container bed = Seat("Bed", 11f, TagName.SleepingArea);
            Vector2 left = new Vector2(200f, 600f), right = new Vector2(1000f, 600f);
            house.Load();
            EngineHost.Run(1f);
            Assert.False(mom.gameObject.activeSelf);
            Assert.Single(house.Layouts[0].layoutItems);

            Swipe(right, left);
            EngineHost.Run(1f);
            Assert.True(mom.gameObject.activeSelf);
            Assert.Empty(house.Layouts[0].layoutItems);

            house.Drag(boots.GetComponent<PickController>(), mom.Feet.container.transform.position);
            house.Drag(mom.GetComponent<PickController>(), bed.transform.position);
            Swipe(left, right);
            EngineHost.Run(2f);
            Assert.False(mom.gameObject.activeSelf);
            Assert.Single(house.Layouts[0].layoutItems);

            Swipe(right, left);
            EngineHost.Run(1f);
            Assert.Same(bed.transform, mom.transform.parent);
            Assert.Equal(StanceTypes.SLEEPING, mom.CurrentStance);
            NoErrors();
        }

        [Fact]
        public void ACharacterInViewAtTheStartStaysInTheRoomWhenMovedAndTheRoomScrolled()
        {
            house.Mom.transform.position = new Vector3(8f, 3.5f, 0f);
            house.Load();
            EngineHost.Run(1f);
            house.Drag(house.Mom.GetComponent<PickController>(), new Vector3(2f, 3.5f, 0f));
            Swipe(new Vector2(200f, 600f), new Vector2(1000f, 600f));
            EngineHost.Run(2f);

            Assert.Equal(-4.75f, house.Camera.transform.position.x, 2);
            Assert.True(house.Mom.gameObject.activeSelf);
            Assert.Empty(house.Layouts[0].layoutItems);
            NoErrors();
        }

        [Fact]
        public void EyesBlinkAHatHidesTheHairAndATubHidesTheFeet()
        {
            CharController mom = Complete(house, house.Mom);
            PickController hat = house.Prop("Hat", new Vector3(-4f, 3f, 0f), new Vector2(0.6f, 0.4f), TagName.CharHat);
            hat.gameObject.AddComponent<HideHair>();
            Container tub = Seat("Tub", -8f, TagName.SittingArea);
            tub.gameObject.AddComponent<HideShoe>();
            house.Load();
            SpriteRenderer eyes = mom.GetComponentInChildren<EyeBlinking>().GetComponent<SpriteRenderer>();
            int shut = 0;
            for (int i = 0; i < 330; i++, EngineHost.Step())
                shut += eyes.enabled ? 1 : 0;
            Assert.InRange(shut, 5, 7);

            SpriteRenderer hair = mom.Hair.container.GetComponentInChildren<SpriteRenderer>();
            house.Drag(hat, mom.Hat.container.transform.position);
            Assert.False(hair.enabled);
            house.Drag(hat, new Vector3(-4f, 3f, 0f));
            Assert.True(hair.enabled);

            house.Drag(mom.GetComponent<PickController>(), tub.transform.position);
            Assert.False(mom.Feet.container.gameObject.activeSelf);
            house.Drag(mom.GetComponent<PickController>(), new Vector3(0f, 3.5f, 0f));
            Assert.True(mom.Feet.container.gameObject.activeSelf);
            NoErrors();
        }
    }
}
