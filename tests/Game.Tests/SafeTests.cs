using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class SafeTests : HouseTest
    {
        // A prop that is only tapped: the picture, the keypad and the safe's door.
        PickController Button(string name, Vector3 position)
        {
            PickController pc = house.Prop(name, position, new Vector2(1.5f, 1.5f));
            pc.disableMove = true;
            pc.GetComponent<PolygonCollider2D>().enabled = false;
            pc.gameObject.AddComponent<Animator>();
            return pc;
        }

        [Fact]
        public void ThreeKeypadTapsOpenTheSafeBehindThePicture()
        {
            AudioClip[] clips = House.Clips("beep", "safe open", "safe close");
            house.Sound.audioEffs = house.Sound.audioEffs.Concat(clips).ToArray();
            PickController picture = Button("Picture", new Vector3(-3f, 10f, 0f));
            picture.gameObject.AddComponent<DoorHandeler>();
            SafeButtons keypad = Button("Keypad", new Vector3(0f, 10f, 0f)).gameObject.AddComponent<SafeButtons>();
            keypad.buttons = clips[0];
            SafeAndPicture safe = Button("Safe", new Vector3(3f, 10f, 0f)).gameObject.AddComponent<SafeAndPicture>();
            safe.GetComponent<BoxCollider2D>().enabled = false;
            safe.openSound = clips[1];
            safe.closeSound = clips[2];
            keypad.safe = safe;
            safe.buttons = keypad;
            safe.door = picture;
            Animator safeAnim = safe.GetComponent<Animator>();
            house.Load();

            house.Tap(picture.transform.position);
            Assert.Equal("Open", picture.GetComponent<Animator>().currentState);
            house.Tap(keypad.transform.position);
            house.Tap(keypad.transform.position);
            Assert.True(Playing("beep"));
            house.Tap(safe.transform.position);
            Assert.Null(safeAnim.currentState);
            house.Tap(keypad.transform.position);
            Assert.False(keypad.GetComponent<BoxCollider2D>().enabled);
            house.Tap(safe.transform.position);
            Assert.True(safe.isOpen && Playing("safe open"));
            Assert.Equal("Open", safeAnim.currentState);
            house.Tap(picture.transform.position);
            Assert.True(picture.GetComponent<DoorHandeler>().isOpen);

            house.Tap(safe.transform.position);
            Assert.False(safe.isOpen);
            Assert.True(Playing("safe close"));
            Assert.Equal("Close", safeAnim.currentState);
            Assert.Equal(0, keypad.timesPressed);
            house.Tap(safe.transform.position);
            Assert.False(safe.isOpen);
            house.Tap(picture.transform.position);
            Assert.Equal("Close", picture.GetComponent<Animator>().currentState);
            NoErrors();
        }
    }
}
