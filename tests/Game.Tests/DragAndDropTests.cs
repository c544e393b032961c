using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class DragAndDropTests : HouseTest
    {
        [Fact]
        public void APropDraggedIntoAHandIsReceivedThere()
        {
            Container hand = house.Mom.RightHand.container;
            hand.gameObject.AddComponent<ContainerSounds>();
            house.Load();
            PickController received = null, removed = null;
            hand.OnReceivedObject += pc => received = pc;
            hand.OnRemovedObject += pc => removed = pc;

            EngineHost.MovePointerToWorld(house.Cup.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            Assert.True(Playing("pick up"));
            Assert.Equal("S_DRAG", house.Cup.MainSprite.sortingLayerName);
            house.Drag(house.Cup, hand.transform.position);

            Assert.Same(hand.transform, house.Cup.transform.parent);
            Assert.Same(house.Cup, received);
            Assert.True(house.Cup.transform.localPosition.magnitude < 0.05f);
            Assert.Equal("S_PICK", house.Cup.MainSprite.sortingLayerName);
            Assert.True(Playing("drop"));

            house.Drag(house.Cup, new Vector3(0f, 6f, 0f));
            Assert.Same(house.Cup, removed);
            Assert.NotSame(hand.transform, house.Cup.transform.parent);
            NoErrors();
        }

        [Fact]
        public void ASocketOfAnotherTagRefusesTheProp()
        {
            house.Load();
            Container hat = house.Mom.Hat.container;

            house.Drag(house.Cup, hat.transform.position);

            Assert.Null(house.Cup.transform.parent == null ? null : house.Cup.transform.parent.GetComponent<Container>());
            Assert.False(house.Cup.RigidbodyObj.isKinematic);
            Assert.True(hat.GetComponent<BoxCollider2D>().enabled);
        }

        [Fact]
        public void APropDroppedOnTheFloorLandsWithItsSound()
        {
            house.Load();
            Collision2D landed = null;
            house.Cup.OnHitGround += c => landed = c;
            house.Drag(house.Cup, new Vector3(-6f, 6f, 0f));
            Assert.False(house.Cup.RigidbodyObj.isKinematic);

            var contact = new Collision2D(house.Floor.GetComponent<Collider2D>(), house.Cup.PolyColliderObj);
            EngineHost.SendMessage(house.Cup.gameObject, "OnCollisionEnter2D", contact);

            Assert.True(house.Cup.RigidbodyObj.isKinematic);
            Assert.Same(contact, landed);
            Assert.True(Playing("drop"));
        }

        [Fact]
        public void TheTopmostPropUnderThePointerIsTaken()
        {
            PickController under = house.Prop("Plate", house.Cup.transform.position, new Vector2(1f, 1f));
            house.Load();
            under.SetSortingOrderTo(5);
            house.Cup.SetSortingOrderTo(10);

            house.Drag(house.Cup, house.Cup.transform.position + new Vector3(3f, 0f, 0f));

            Assert.Equal(-1f, house.Cup.transform.position.x, 1);
            Assert.Equal(-4f, under.transform.position.x, 3);
        }

        [Fact]
        public void ADraggedPropStaysInsideTheView()
        {
            house.Load();

            EngineHost.MovePointerToWorld(house.Cup.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointer(new Vector2(-500f, 200f));
            EngineHost.Step(5);

            float left = house.Camera.ViewportToWorldPoint(Vector3.zero).x;
            Assert.InRange(house.Cup.transform.position.x - 0.3f, left - 0.5f, left + 0.5f);
        }

        [Fact]
        public void ASocketThatDiscardsItsLastItemDropsIt()
        {
            Container shelf = house.Socket(house.Room, "Shelf", new Vector3(0f, 5f, 0f), TagName.CupSocket, new Vector2(1f, 1f));
            shelf.descardLastItem = shelf.checkWidthSize = true;
            PickController mug = house.Prop("Mug", new Vector3(-2f, 2f, 0f), new Vector2(0.6f, 0.6f), TagName.CupSocket);
            PickController tray = house.Prop("Tray", new Vector3(2f, 2f, 0f), new Vector2(2f, 0.4f), TagName.CupSocket);
            house.Cup.targetContainers.Add(new PickController.TargetContainer { tagName = TagName.CupSocket });
            house.Load();
            PickController discarded = null;
            shelf.OnDiscardObject += pc => discarded = pc;

            house.Drag(house.Cup, shelf.transform.position);
            house.Drag(tray, shelf.transform.position);
            Assert.Same(shelf.transform, house.Cup.transform.parent);
            Assert.Null(discarded);
            Assert.True(tray.BoxColliderObj.enabled);
            house.Drag(mug, shelf.transform.position);

            Assert.Same(shelf.transform, mug.transform.parent);
            Assert.Same(house.Cup, discarded);
            Assert.NotSame(shelf.transform, house.Cup.transform.parent);
        }

        [Fact]
        public void ADisabledSocketTakesNothingAndAPropLetGoOffTheFloorDoesNotFail()
        {
            house.Floor.GetComponent<BoxCollider2D>().size = new Vector2(10f, 5f);
            house.Load();
            Container hand = house.Mom.RightHand.container;
            Assert.False(hand.Disabled);
            hand.Disabled = true;
            Assert.False(hand.GetComponent<BoxCollider2D>().enabled);

            house.Drag(house.Cup, hand.transform.position);
            Assert.NotSame(hand.transform, house.Cup.transform.parent);
            NoErrors();
        }

        [Fact]
        public void PropsLowerOnTheFloorAreDrawnInFrontUnlessASurfaceSetsTheOrder()
        {
            PickController plate = house.Prop("Plate", new Vector3(2f, 2f, 0f), new Vector2(0.6f, 0.6f));
            GameObject table = House.Child(house.Room, "Table", new Vector3(6f, 8f, 0f));
            table.layer = LayerMask.NameToLayer("GroundColliders");
            table.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
            table.AddComponent<OverriderSortOrder>().sortingOrder = 42;
            house.Load();

            house.Drag(house.Cup, new Vector3(-2f, 1.5f, 0f));
            house.Drag(plate, new Vector3(2f, 4f, 0f));
            Assert.True(house.Cup.MainSprite.sortingOrder > plate.MainSprite.sortingOrder);

            house.Drag(plate, new Vector3(6f, 8.8f, 0f));
            Assert.Equal(42, plate.MainSprite.sortingOrder);
            Assert.Same(table.transform, plate.transform.parent);
        }

        [Theory]
        [InlineData(true, "on table")]
        [InlineData(false, "anywhere")]
        public void ALandingPlaysTheSoundOfWhereItLands(bool onTable, string sound)
        {
            PlaySoundWhen sounds = house.Cup.gameObject.AddComponent<PlaySoundWhen>();
            AudioClip[] clips = House.Clips("on table", "anywhere");
            sounds.onTable = clips[0];
            sounds.anywhereElse = clips[1];
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(clips).ToArray();
            house.Floor.AddComponent<SoftEdgeCollider>().isOnTable = onTable;
            house.Load();

            EngineHost.SendMessage(house.Cup.gameObject, "OnCollisionEnter2D", new Collision2D(house.Floor.GetComponent<Collider2D>(), house.Cup.PolyColliderObj));

            Assert.True(Playing(sound));
        }

        [Fact]
        public void ASlipperySocketPullsAnOverhangingPropOntoItAndATapClicks()
        {
            Container card = house.Socket(house.Room, "Card", new Vector3(0f, 5f, 0f), TagName.CupSocket, new Vector2(0.8f, 1f));
            card.gameObject.AddComponent<ContainerSlipping>();
            house.Cup.targetContainers.Add(new PickController.TargetContainer { tagName = TagName.CupSocket });
            int clicks = 0;
            house.Cup.gameObject.AddComponent<Clicked>().onClick = new UnityEngine.Events.UnityEvent();
            house.Cup.GetComponent<Clicked>().onClick.AddListener(() => clicks++);
            house.Load();

            house.Drag(house.Cup, new Vector3(0.35f, 5f, 0f));

            Assert.Same(card.transform, house.Cup.transform.parent);
            Assert.Equal(0.1f, house.Cup.transform.position.x, 2);
            Assert.Equal(1, clicks);
        }
    }
}
