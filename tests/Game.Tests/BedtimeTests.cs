using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;
using static Game.Tests.FamilyScene;
using static Zalmera.CharController;

namespace Game.Tests
{
    public class BedtimeTests : HouseTest
    {
        static readonly string[] Snores = { "dad snoring", "mom snoring", "kid snoring" };

        // A bed that snores in minute-long clips.
        Container Bed()
        {
            Container bed = house.Socket(house.Room, "Bed", new Vector3(-9f, 2.5f, 0f), TagName.SleepingArea, new Vector2(3f, 1.5f));
            HandleSleepingCharacter sleeper = bed.gameObject.AddComponent<HandleSleepingCharacter>();
            sleeper.con = bed;
            AudioClip[] clips = Snores.Select(name => AudioClip.Create(name, 44100 * 60, 1, 44100, false)).ToArray();
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(clips).ToArray();
            sleeper.dadSound = clips[0];
            sleeper.momSound = clips[1];
            sleeper.kidSound = clips[2];
            return bed;
        }

        Container Spot(string name, float x, TagName tag)
        {
            return house.Socket(house.Room, name, new Vector3(x, 3f, 0f), tag, new Vector2(1.4f, 1f));
        }

        [Fact]
        public void ACharacterPutToBedSleepsUndressedUntilItGetsUp()
        {
            CharController mom = Complete(house, house.Mom);
            ClothSetup dress = Wear(Outfit(house, "Dress", Vector3.zero, CharacterType.MOM), mom.Outfit.container);
            PickController hat = Wear(house.Prop("Hat", Vector3.zero, new Vector2(0.6f, 0.3f), TagName.CharHat), mom.Hat.container);
            Container bed = Bed();
            Blanket covers = bed.gameObject.AddComponent<Blanket>();
            covers.blanket = Look(house.Room.transform, "Covers", false);
            house.Load();
            EngineHost.Run(1f);
            SpriteRenderer eyes = mom.GetComponentInChildren<EyeBlinking>().GetComponent<SpriteRenderer>();
            house.Drag(house.Cup, mom.RightHand.container.transform.position);
            PickController body = mom.GetComponent<PickController>();

            house.Drag(body, bed.transform.position);
            Assert.Equal(StanceTypes.SLEEPING, mom.CurrentStance);
            Assert.True(Playing("mom snoring"));
            Assert.True(covers.blanket.enabled);
            Assert.Null(house.Cup.GetComponentInParent<CharController>());
            Assert.Null(hat.GetComponentInParent<CharController>());
            Assert.False(dress.gameObject.activeInHierarchy);
            house.Drag(hat, mom.Hat.container.transform.position);
            Assert.Null(hat.GetComponentInParent<CharController>());
            EngineHost.Run(10f);
            Assert.True(eyes.enabled);

            house.Drag(body, new Vector3(0f, 3.5f, 0f));
            Assert.False(Playing("mom snoring"));
            Assert.False(eyes.enabled);
            Assert.False(covers.blanket.enabled);
            Assert.True(dress.gameObject.activeInHierarchy);
            house.Drag(hat, mom.Hat.container.transform.position);
            Assert.Same(mom.Hat.container.transform, hat.transform.parent);
            NoErrors();
        }

        [Theory]
        [InlineData(CharacterType.DAD, "dad snoring")]
        [InlineData(CharacterType.GIRL, "kid snoring")]
        [InlineData(CharacterType.TEENBOY, null)]
        public void EachSleeperSnoresItsOwnWay(CharacterType type, string snore)
        {
            house.Mom.CharType = type;
            Complete(house, house.Mom);
            Container bed = Bed();
            house.Load();
            EngineHost.Run(1f);

            house.Drag(house.Mom.GetComponent<PickController>(), bed.transform.position);
            foreach (string clip in Snores)
                Assert.Equal(clip == snore, Playing(clip));
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ABlanketCoversTheKidsBedOnlyWhenNobodySitsOnIt(bool kidSitting)
        {
            Container cover = Spot("Cover", -6f, TagName.BlanketBedKids);
            PickController blanket = house.Prop("Blanket", new Vector3(-3f, 2f, 0f), new Vector2(1f, 0.6f), TagName.BlanketBedKids);
            BlanketOnBad looks = blanket.gameObject.AddComponent<BlanketOnBad>();
            looks.blanketOnBed = Look(blanket, "OnBed", false);
            looks.blanketInCloset = Look(blanket, "Folded");
            looks.blanketCovered = Look(blanket, "Covered", false);
            looks.sitting1 = looks.sitting2 = Spot("Seat", -20f, TagName.SittingArea);
            looks.sleeping = Spot("Sleep1", -22f, TagName.SleepingArea).gameObject;
            looks.sleeping2 = Spot("Sleep2", -24f, TagName.SleepingArea).gameObject;
            looks.sleeping.SetActive(false);
            looks.sleeping2.SetActive(false);
            if (kidSitting)
                Wear(house.Character("Boy", CharacterType.BOY, Vector3.zero), looks.sitting1);
            house.Load();

            house.Drag(blanket, cover.transform.position);
            Assert.Equal(!kidSitting, blanket.transform.parent == cover.transform);
            Assert.Equal(!kidSitting, looks.blanketOnBed.enabled);
            Assert.Equal(!kidSitting, looks.sleeping.activeSelf);
            Assert.Equal(kidSitting, looks.sitting1.gameObject.activeSelf);
            NoErrors();
        }

        [Fact]
        public void AFoldOutBedOpensAndFoldsAwayOnlyWhenEmpty()
        {
            CharController boy = Complete(house, house.Character("Boy", CharacterType.BOY, new Vector3(-9f, 2.5f, 0f)));
            PickController frame = house.Prop("FoldOutBed", new Vector3(-6f, 1.5f, 0f), new Vector2(3f, 0.8f));
            frame.disableMove = true;
            Animator anim = frame.gameObject.AddComponent<Animator>();
            BedSwitch fold = frame.gameObject.AddComponent<BedSwitch>();
            fold.bed = Spot("Sleep1", -7f, TagName.SleepingArea);
            fold.blanket = fold.pillows1 = fold.pillows2 = Spot("Pillows", -20f, TagName.PillowsBedKids);
            fold.sitting1 = fold.sitting2 = Spot("Seat", -22f, TagName.SittingArea);
            fold.sitting1.gameObject.SetActive(false);
            Beding covers = house.Room.AddComponent<Beding>();
            covers.sleepingPos1 = fold.bed;
            covers.sleepingPos2 = Spot("Sleep2", -5f, TagName.SleepingArea);
            covers.coveredBed1 = Look(house.Room.transform, "Covered1", false);
            covers.coveredBed2 = Look(house.Room.transform, "Covered2", false);
            house.Load();
            EngineHost.Run(1f);

            house.Tap(frame.transform.position);
            Assert.Equal("Open", anim.currentState);
            Assert.True(fold.sitting1.gameObject.activeSelf);
            house.Drag(boy.GetComponent<PickController>(), fold.bed.transform.position);
            Assert.Equal(new Vector3(-0.7f, 0f, 0f), boy.transform.localPosition);
            Assert.True(covers.coveredBed1.enabled);
            house.Tap(frame.transform.position);
            Assert.Equal("Open", anim.currentState);

            house.Drag(boy.GetComponent<PickController>(), new Vector3(-9f, 3f, 0f));
            Assert.False(covers.coveredBed1.enabled);
            house.Tap(frame.transform.position);
            Assert.Equal("Close", anim.currentState);
            Assert.False(fold.sitting1.gameObject.activeSelf);
            NoErrors();
        }
    }
}
