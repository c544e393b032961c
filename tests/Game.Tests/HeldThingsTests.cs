using Example;
using UnityEngine;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;
using static Zalmera.CharController;

namespace Game.Tests
{
    public class HeldThingsTests : HouseTest
    {
        PickController Thing(string name, params TagName[] targets)
        {
            return house.Prop(name, new Vector3(-6f, 3f, 0f), new Vector2(0.4f, 0.6f), targets);
        }

        CharController Start()
        {
            house.Load();
            EngineHost.Run(1f);
            return house.Mom;
        }

        static bool Shown(SpriteRenderer look)
        {
            return look.enabled && look.gameObject.activeInHierarchy;
        }

        [Theory]
        [InlineData(TagName.CharNeck)]
        [InlineData(TagName.CharAccesory)]
        [InlineData(TagName.CharGlasses)]
        public void ThingsWornOnTheCharacterTakeTheirWornLook(TagName tag)
        {
            CharController mom = Complete(house, house.Mom);
            PickController pc = Thing("Jewel", tag);
            SpriteRenderer carried = Look(pc, "Carried"), worn = Look(pc, "Worn", false);
            Container socket = tag == TagName.CharNeck ? mom.Neck.container : tag == TagName.CharGlasses ? mom.Glasess.container : mom.Accesories.container;
            if (tag == TagName.CharNeck)
            {
                Necklace necklace = pc.gameObject.AddComponent<Necklace>();
                necklace.inHand = carried;
                necklace.onChar = worn;
            }
            else if (tag == TagName.CharAccesory)
            {
                MedalOnChar medal = pc.gameObject.AddComponent<MedalOnChar>();
                medal.onFrame = carried;
                medal.onChar = worn;
            }
            else
            {
                Binocular binocular = pc.gameObject.AddComponent<Binocular>();
                binocular.onShelf = Look(pc, "Shelf");
                binocular.inHand = Look(pc, "Hand");
                binocular.lenses = carried;
                worn.enabled = true;
                worn.gameObject.AddComponent<Animator>();
                worn.gameObject.AddComponent<BinocularBlinking>();
                worn.gameObject.SetActive(false);
                binocular.blink = worn.transform;
            }
            Start();

            house.Drag(pc, socket.transform.position);
            Assert.True(Shown(worn));
            Assert.False(Shown(carried));
            house.Drag(pc, new Vector3(-6f, 3f, 0f));
            Assert.False(Shown(worn));
            Assert.True(Shown(carried));
            NoErrors();
        }

        [Theory]
        [InlineData("Shovel", 315f)]
        [InlineData("Rake", 270f)]
        [InlineData("Broom", 270f)]
        public void LongToolsLieOnTheFloorAndStandInTheHand(string tool, float lying)
        {
            Complete(house, house.Mom);
            PickController pc = Thing(tool, TagName.CharHandL);
            if (tool == "Broom")
                pc.gameObject.AddComponent<VerticalInHandNegativ90>();
            else
                pc.gameObject.AddComponent<VerticalSprites>().rotateZ = -45f;
            if (tool == "Shovel")
                pc.gameObject.AddComponent<BuryHole>();
            CharController mom = Start();

            house.Drag(pc, new Vector3(-8f, 3f, 0f));
            Assert.Equal(lying, pc.MainSprite.transform.eulerAngles.z, 3);
            house.Drag(pc, mom.LeftHand.container.transform.position);
            Assert.Equal(0f, pc.MainSprite.transform.eulerAngles.z, 3);
            NoErrors();
        }

        [Theory]
        [InlineData(CharacterType.MOM, true, 30f, 0.1f)]
        [InlineData(CharacterType.TEENBOY, false, 45f, 0.2f)]
        [InlineData(CharacterType.BOY, true, 30f, 0.3f)]
        public void ToolsTakeThePoseOfTheHandTheyAreIn(CharacterType type, bool right, float angle, float offset)
        {
            house.Mom.CharType = type;
            Complete(house, house.Mom);
            PickController pc = Thing("Spatula", TagName.CharHandR, TagName.CharHandL);
            InHandRotate pose = pc.gameObject.AddComponent<InHandRotate>();
            pose.angleRightHand = new Vector3(0f, 0f, 30f);
            pose.angleLeftHand = new Vector3(0f, 0f, 45f);
            pose.flipXLeft = true;
            pose.holdingOffsetRightHand = pose.holdingOffsetLeftHand = new Vector2(0.1f, 0f);
            pose.holdingOffsetRightHandTeen = pose.holdingOffsetLeftHandTeen = new Vector2(0.2f, 0f);
            pose.holdingOffsetRightHandChildren = pose.holdingOffsetLeftHandChildren = new Vector2(0.3f, 0f);
            CharController cc = Start();

            house.Drag(pc, (right ? cc.RightHand : cc.LeftHand).container.transform.position);
            Assert.Equal(angle, pc.transform.localEulerAngles.z, 3);
            Assert.Equal(!right, pc.MainSprite.flipX);
            Assert.Equal(offset, pc.HoldingOffsetX);
            NoErrors();
        }

        [Fact]
        public void AGloveFollowsTheStanceAndAnUmbrellaOpensOverAHand()
        {
            Complete(house, house.Mom);
            PickController glove = Thing("Glove", TagName.CharHandR);
            glove.gameObject.AddComponent<RightHandGlove>();
            PickController umbrella = house.Prop("Umbrella", new Vector3(-4f, 6f, 0f), new Vector2(0.4f, 1f), TagName.CharHandL, TagName.UmbrellaRedHw);
            SpriteRenderer open = Look(umbrella, "Open", false);
            umbrella.gameObject.AddComponent<UmbrellaInCharHand>();
            Container stand = house.Socket(house.Room, "Stand", new Vector3(-7f, 3f, 0f), TagName.UmbrellaRedHw, Vector2.one);
            stand.gameObject.AddComponent<UmbrellaContainer>();
            Container chair = house.Socket(house.Room, "Chair", new Vector3(-2f, 3f, 0f), TagName.SittingArea, Vector2.one);
            CharController mom = Start();

            house.Drag(glove, mom.RightHand.container.transform.position);
            house.Drag(mom.GetComponent<PickController>(), chair.transform.position);
            Assert.Equal(290f, glove.transform.localEulerAngles.z, 3);

            EngineHost.MovePointerToWorld(umbrella.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(mom.LeftHand.container.transform.position - Vector3.up);
            EngineHost.Step(20);
            Assert.True(open.enabled);
            Assert.Equal(-1f, umbrella.transform.localScale.x);
            EngineHost.MovePointerToWorld(stand.transform.position - Vector3.up);
            EngineHost.Step(20);
            EngineHost.Release();
            EngineHost.Step();
            Assert.Same(stand.transform, umbrella.transform.parent);
            Assert.False(open.enabled);
            Assert.Equal(1f, umbrella.transform.localScale.x);
            NoErrors();
        }

        [Fact]
        public void FalseTeethInTheMouthShrinkAndVanish()
        {
            Complete(house, house.Mom);
            PickController pc = Thing("Teeth", TagName.CharMouth);
            Teeth teeth = pc.gameObject.AddComponent<Teeth>();
            teeth.ps = pc.gameObject.AddComponent<ParticleSystem>();

            house.Drag(pc, Start().Mouth.container.transform.position);
            Assert.True(teeth.ps.isPlaying);
            EngineHost.Run(0.5f);
            Assert.False(pc.MainSprite.enabled);
            Assert.Equal(0.73f, pc.MainSprite.transform.localScale.x, 2);
            EngineHost.Run(1.5f);
            Assert.True(pc == null);
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TowelsAndPapersTakeTheLookOfWhereTheyAre(bool held)
        {
            Complete(house, house.Mom);
            PickController towel = Thing("Towel", TagName.CharHandL);
            TowelPosition looks = towel.gameObject.AddComponent<TowelPosition>();
            looks.inHand = Look(towel, "InHand", false);
            looks.inContainer = Look(towel, "OnRail", false);
            looks.onGround = Look(towel, "OnGround");
            looks.inHandBoxColliderSize = new Vector2(0.3f, 0.9f);
            looks.onGroundBoxColliderSize = new Vector2(0.8f, 0.2f);
            PickController paper = house.Prop("Paper", new Vector3(-9f, 3f, 0f), new Vector2(0.4f, 0.6f), TagName.CharAccessories2);
            NewspapperInHand pages = paper.gameObject.AddComponent<NewspapperInHand>();
            pages.inHand = House.Blank(1f, 0.8f);
            pages.onTable = House.Blank(0.6f, 0.2f);
            CharController mom = Start();

            house.Drag(towel, held ? mom.LeftHand.container.transform.position : new Vector3(-7f, 3f, 0f));
            house.Drag(paper, held ? mom.GetComponentInChildren<Accessories2>().transform.position : new Vector3(-10f, 3f, 0f));
            Assert.Equal(held, looks.inHand.enabled);
            Assert.Equal(!held, looks.onGround.enabled);
            Assert.Equal(held ? 0.9f : 0.2f, towel.BoxColliderObj.size.y);
            Assert.Same(held ? pages.inHand : pages.onTable, paper.MainSprite.sprite);
            NoErrors();
        }
    }
}
