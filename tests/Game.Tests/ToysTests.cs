using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class ToysTests : HouseTest
    {
        static bool Sounds(Component holder, string clip)
        {
            return holder.GetComponentsInChildren<AudioController>().Any(ac => ac.name == "eff_" + clip && ac.IsPlaying);
        }

        PickController Toy(string name, float x, float y, params TagName[] targets)
        {
            return house.Prop(name, new Vector3(x, y, 0f), new Vector2(1f, 1f), targets);
        }

        static void Swipe(Vector3 from, float dx, int steps)
        {
            EngineHost.MovePointerToWorld(from);
            EngineHost.Press();
            EngineHost.Step();
            for (int i = 1; i <= steps; i++)
            {
                EngineHost.MovePointerToWorld(from + Vector3.right * dx * i / steps);
                EngineHost.Step();
            }
            EngineHost.Release();
            EngineHost.Step();
        }

        [Fact]
        public void AThrownBallFliesTheWayTheFingerWentAndBouncesOnTheFloor()
        {
            PickController ball = Toy("Ball", -4f, 4f);
            ball.gameObject.AddComponent<Ball>().BounceSound = house.Effect("bounce");
            house.Effect("throw ball");
            house.Load();

            EngineHost.MovePointerToWorld(ball.transform.position);
            EngineHost.Press();
            EngineHost.Step(5);
            EngineHost.MovePointerToWorld(ball.transform.position + new Vector3(-2f, 1f, 0f));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(ball.RigidbodyObj.isKinematic);
            Assert.True(ball.RigidbodyObj.velocity.x < 0f && ball.RigidbodyObj.velocity.y > 0f);
            Assert.True(Sounds(house.Sound, "throw ball"));

            EngineHost.SendMessage(ball.gameObject, "OnCollisionEnter2D", new Collision2D(house.Floor.GetComponent<Collider2D>(), ball.BoxColliderObj));
            Assert.True(Sounds(ball, "bounce"));
            NoErrors();
        }

        [Fact]
        public void TheToyCarPutOnATableDrivesToItsEdge()
        {
            GameObject table = House.Child(house.Room, "Table", new Vector3(0f, 2f, 0f));
            table.layer = LayerMask.NameToLayer("L_FREEZE");
            table.AddComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
            PickController car = Toy("Car", -1f, 2.5f);
            Car drive = car.gameObject.AddComponent<Car>();
            drive.targetPoint = House.Child(car.gameObject, "Front", new Vector3(0.5f, -0.5f, 0f)).transform;
            drive.distance = 10f;
            house.Load();

            house.Tap(car.transform.position);
            EngineHost.SendMessage(car.gameObject, "OnTriggerStay2D", table.GetComponent<Collider2D>());
            EngineHost.Run(2f);
            Assert.InRange(car.transform.position.x, 1.5f, 1.6f);
            NoErrors();
        }

        [Fact]
        public void TheBoatSoundsAndTheBirdChirpsWhenTouchedUntilPutInItsCage()
        {
            PickController bird = Toy("Bird", -4f, 4f, TagName.BirdCage);
            BirdAnimation song = bird.gameObject.AddComponent<BirdAnimation>();
            song.playBird = bird.gameObject.AddComponent<Animator>();
            song.chip = new[] { house.Effect("chip") };
            Container cage = house.Socket(house.Room, "Cage", new Vector3(-8f, 4f, 0f), TagName.BirdCage, new Vector2(1f, 1f));
            PickController boat = Toy("Boat", -1f, 1.5f);
            boat.gameObject.AddComponent<Boat>().boat = house.Effect("boat");
            house.Load();

            house.Tap(boat.transform.position);
            Assert.True(Sounds(boat, "boat"));
            house.Tap(bird.transform.position);
            Assert.Equal("Play", song.playBird.currentState);
            EngineHost.Run(1.5f);
            Assert.True(Sounds(bird, "chip"));
            EngineHost.Run(4f);
            Assert.Equal("Default", song.playBird.currentState);

            house.Tap(bird.transform.position);
            house.Drag(bird, cage.transform.position);
            Assert.Equal("Default", song.playBird.currentState);
            EngineHost.Run(2f);
            Assert.False(Sounds(bird, "chip"));
            NoErrors();
        }

        [Fact]
        public void TheGlobeTurnsWhileHeldAndTheRockingChairRocksWhileACharacterSitsInIt()
        {
            GameObject chair = House.Child(house.Room, "RockingChair", new Vector3(-6f, 3.5f, 0f));
            Animator rocking = chair.AddComponent<Animator>();
            MovingChair moving = chair.AddComponent<MovingChair>();
            moving.con = house.Socket(chair, "Seat", Vector3.zero, TagName.SittingArea, new Vector2(1.5f, 1f));
            moving.loop = house.Effect("creak");
            GameObject stool = House.Child(house.Room, "SilentChair", new Vector3(-9f, 3.5f, 0f));
            Animator swaying = stool.AddComponent<Animator>();
            MovingChair silent = stool.AddComponent<MovingChair>();
            silent.con = house.Socket(stool, "Seat", Vector3.zero, TagName.SittingArea, new Vector2(1.5f, 1f));
            PickController globe = Toy("Globe", -1f, 1.5f);
            GlobeRotation turning = globe.gameObject.AddComponent<GlobeRotation>();
            turning.rotation = globe.gameObject.AddComponent<Animator>();
            turning.loop = house.Effect("globe");
            house.Load();

            EngineHost.MovePointerToWorld(globe.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            Assert.True(turning.rotation.currentState == "Rotate" && Sounds(globe, "globe"));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(turning.rotation.currentState == "Rotate" || Sounds(globe, "globe"));

            PickController mom = house.Mom.GetComponent<PickController>();
            house.Drag(mom, moving.con.transform.position);
            Assert.Same(moving.con.transform, mom.transform.parent);
            Assert.Equal(CharController.StanceTypes.SITTING, house.Mom.CurrentStance);
            Assert.True(rocking.currentState == "MovingChair" && Sounds(house.Room.transform, "creak"));
            house.Drag(mom, new Vector3(4f, 3.5f, 0f));
            Assert.False(rocking.enabled || Sounds(house.Room.transform, "creak"));
            house.Drag(mom, silent.con.transform.position);
            Assert.Equal("MovingChair", swaying.currentState);
            house.Drag(mom, new Vector3(4f, 3.5f, 0f));
            Assert.False(swaying.enabled);
            NoErrors();
        }

        [Fact]
        public void DraggedSidewaysTheCurtainOpensAndClosesOverWhatItHides()
        {
            PickController curtain = Toy("Curtain", -2f, 5f);
            curtain.disableMove = true;
            CurtainSlide slide = curtain.gameObject.AddComponent<CurtainSlide>();
            slide.edgeCol = curtain.gameObject.AddComponent<EdgeCollider2D>();
            Transform view = House.Child(house.Room, "WindowView", new Vector3(-2f, 5f, 0f)).transform;
            slide.disables = new[] { view };
            PickController left = Toy("LeftCurtain", -8f, 5f);
            left.disableMove = true;
            CurtainSlide leftSlide = left.gameObject.AddComponent<CurtainSlide>();
            leftSlide.ifLeft = true;
            leftSlide.disables = new Transform[0];
            house.Load();

            Swipe(curtain.transform.position, 3f, 20);
            Assert.Equal(0.2f, curtain.transform.localScale.x, 2);
            Assert.Equal(3.2f, slide.edgeCol.points[1].x, 2);
            Swipe(curtain.transform.position, -3f, 20);
            Assert.Equal(1f, curtain.transform.localScale.x, 2);
            Assert.Equal(55f, view.position.y, 2);
            Swipe(curtain.transform.position, 3f, 3);
            Assert.Equal(5f, view.position.y, 2);
            Swipe(left.transform.position, -3f, 20);
            Assert.Equal(0.2f, left.transform.localScale.x, 2);
            NoErrors();
        }

        [Fact]
        public void TheCarouselSlidesToTheNextObjectAndStopsAtTheLast()
        {
            GameObject shelf = House.Child(house.Room, "Carousel", Vector3.zero);
            ObjectScroller scroller = shelf.AddComponent<ObjectScroller>();
            scroller.rightButton = Toy("Right", -2f, 2f);
            scroller.leftButton = Toy("Left", -8f, 2f);
            scroller.rightButton.disableMove = scroller.leftButton.disableMove = true;
            scroller.slideDistance = 3f;
            scroller.objects = Enumerable.Range(0, 2).Select(i => House.Child(shelf, "Set" + i, new Vector3(-5f, 4f, 0f))).ToList();
            house.Load();

            house.Tap(scroller.rightButton.transform.position);
            EngineHost.Run(0.5f);
            Assert.True(scroller.activeSet == 1 && scroller.objects[1].activeSelf && !scroller.objects[0].activeSelf);
            Assert.Equal(-5f, scroller.objects[1].transform.position.x, 3);
            house.Tap(scroller.rightButton.transform.position);
            EngineHost.Run(0.5f);
            Assert.Equal(1, scroller.activeSet);
            house.Tap(scroller.leftButton.transform.position);
            EngineHost.Run(0.5f);
            Assert.True(scroller.activeSet == 0 && scroller.objects[0].activeSelf);
            NoErrors();
        }

        [Fact]
        public void TheCordIsDrawnFromItsAnchorToThePlugWhereverItIsDragged()
        {
            GameObject anchor = House.Child(house.Room, "Socket", new Vector3(-8f, 3f, 0f));
            RopeController rope = anchor.AddComponent<RopeController>();
            rope.line = anchor.AddComponent<LineRenderer>();
            rope.minPoint = -2f;
            PickController plug = Toy("Plug", -6f, 3f);
            rope.end = plug.gameObject;
            plug.gameObject.AddComponent<example>().rc = rope;
            house.Load();

            house.Drag(plug, new Vector3(-3f, 4f, 0f));
            Vector3[] points = rope.line.points;
            Assert.True(points.Length > 4 && points[0] == Vector3.zero);
            Assert.Equal(plug.transform.position - anchor.transform.position, points.Last());
            Assert.Contains(points, p => p.y <= -1.9f);
            NoErrors();
        }
    }
}
