using UnityEngine;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;
using static Zalmera.CharController;

namespace Game.Tests
{
    public class ShoesTests : HouseTest
    {
        Container chair;

        CharController Dressed(CharacterType type)
        {
            house.Mom.CharType = type;
            house.Mom.transform.position = new Vector3(4f, 4.5f, 0f);
            Wear(Outfit(house, "Dress", Vector3.zero, type), Complete(house, house.Mom).Outfit.container);
            chair = house.Socket(house.Room, "Chair", new Vector3(-2f, 3f, 0f), TagName.SittingArea, new Vector2(1.5f, 1.5f));
            return house.Mom;
        }

        [Theory]
        [InlineData(CharacterType.MOM, 0.93f)]
        [InlineData(CharacterType.DAD, 1f)]
        [InlineData(CharacterType.TEENGIRL, 0.67f)]
        [InlineData(CharacterType.GIRL, 0.6f)]
        public void ShoesPutOnAreSizedFollowTheStanceAndComeOff(CharacterType type, float scale)
        {
            CharController cc = Dressed(type);
            Shoe boots = Shoes(house, "Boots", new Vector3(-6f, 2f, 0f));
            Shoe sneakers = Shoes(house, "Sneakers", new Vector3(-8f, 2f, 0f));
            house.Load();
            EngineHost.Run(1f);

            house.Drag(boots.GetComponent<PickController>(), cc.Feet.container.transform.position);
            Assert.Same(cc.Feet.container.transform, boots.transform.parent);
            Assert.True(boots.leftShoeOn.enabled);
            Assert.False(boots.leftShoeOff.enabled);
            Assert.Equal(scale, boots.transform.localScale.x);

            house.Drag(cc.GetComponent<PickController>(), chair.transform.position);
            Assert.Equal(new Vector3(0.3f, 0.1f, 0f), boots.leftShoeOn.transform.localPosition);
            Assert.Equal(20f, boots.leftShoeOn.transform.eulerAngles.z, 3);

            house.Drag(sneakers.GetComponent<PickController>(), cc.Feet.container.transform.position);
            Assert.Same(cc.Feet.container.transform, sneakers.transform.parent);
            Assert.Null(boots.GetComponentInParent<CharController>());
            Assert.True(boots.leftShoeOff.enabled);
            Assert.Equal(1f, boots.transform.localScale.x);
            NoErrors();
        }

        [Fact]
        public void ALegCastTakesTheShapeOfTheLeg()
        {
            CharController mom = Dressed(CharacterType.MOM);
            Shoe cast = Shoes(house, "Cast", new Vector3(-6f, 2f, 0f), Shoe.ShoeType.LegCast);
            BoxCollider2D box = cast.GetComponent<BoxCollider2D>();
            house.Load();
            EngineHost.Run(1f);

            house.Drag(cast.GetComponent<PickController>(), mom.Feet.container.transform.position);
            Assert.Equal(new Vector2(2.252571f, 1.193486f), box.size);
            house.Drag(cast.GetComponent<PickController>(), new Vector3(-6f, 2f, 0f));
            Assert.Equal(new Vector2(1f, 0.5f), box.size);
            NoErrors();
        }

        [Fact]
        public void SlippersTakeTheWearersPoseForEachStance()
        {
            CharController mom = Dressed(CharacterType.MOM);
            PickController pc = house.Prop("Slippers", new Vector3(-6f, 2f, 0f), new Vector2(1f, 0.5f), TagName.CharFeet);
            ShoeController slippers = pc.gameObject.AddComponent<ShoeController>();
            slippers.rightShoe = Look(pc, "Right").transform;
            slippers.leftShoe = Look(pc, "Left").transform;
            slippers.Standing_X_Y_Rot = new Vector3(0.3f, 0f, 0f);
            slippers.wearingOverwrites = new[]
            {
                new ShoeController.wearingPositions { charType = CharacterType.MOM, Standing_X_Y_Rot = new Vector3(0.25f, 0f, 0f), Sitting_X_Y_Rot = new Vector3(0.35f, 0.1f, 10f), size = 0.9f }
            };
            house.Load();
            EngineHost.Run(1f);

            house.Drag(pc, mom.Feet.container.transform.position);
            Assert.Equal(new Vector3(-0.25f, 0f, 0f), slippers.leftShoe.localPosition);
            Assert.Equal(0.9f, pc.transform.localScale.x);
            house.Drag(mom.GetComponent<PickController>(), chair.transform.position);
            Assert.Equal(new Vector3(0.35f, 0.1f, 0f), slippers.rightShoe.localPosition);
            Assert.Equal(350f, slippers.leftShoe.eulerAngles.z, 3);
            NoErrors();
        }
    }
}
