using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Zalmera;

namespace Game.Tests
{
    public class MusicTests : HouseTest
    {
        static T Add<T>(GameObject parent, string name) where T : Component
        {
            return House.Child(parent, name, Vector3.zero).AddComponent<T>();
        }

        static ParticleSystem Notes(GameObject parent)
        {
            ParticleSystem notes = Add<ParticleSystem>(parent, "Notes");
            notes.playOnAwake = false;
            return notes;
        }

        static bool Sounds(Component holder, string clip)
        {
            return holder.GetComponentsInChildren<AudioController>().Any(ac => ac.name == "eff_" + clip && ac.IsPlaying);
        }

        PickController Button(string name, float x)
        {
            PickController pc = house.Prop(name, new Vector3(x, 4f, 0f), new Vector2(1f, 1f));
            pc.disableMove = true;
            return pc;
        }

        [Fact]
        public void TheCassetteInTheSwitchedOnPlayerPlaysUntilTakenOut()
        {
            PickController player = Button("Player", -8f);
            House.Child(player.gameObject, "On", Vector3.zero).AddComponent<SpriteRenderer>().enabled = false;
            Container deck = house.Socket(house.Room, "Deck", new Vector3(-10f, 2f, 0f), TagName.Cassettes, new Vector2(1f, 1f));
            deck.doNotAcceptAnything = true;
            CassettePlay play = player.gameObject.AddComponent<CassettePlay>();
            play.con = deck;
            play.cassette = Add<Animator>(house.Room, "Lid");
            play.speaker = Add<Animator>(house.Room, "Speaker");
            CassetesSpeakerPlaying speaker = deck.gameObject.AddComponent<CassetesSpeakerPlaying>();
            speaker.note_1 = Notes(house.Room);
            speaker.note_2 = Notes(house.Room);
            speaker.speakers = play.speaker;
            PickController cassette = house.Prop("Cassette", new Vector3(-6f, 2f, 0f), new Vector2(0.5f, 0.3f), TagName.Cassettes);
            cassette.gameObject.AddComponent<CassettesInHand>().music = house.Effect("song");
            house.Load();

            house.Drag(cassette, deck.transform.position);
            Assert.NotSame(deck.transform, cassette.transform.parent);
            house.Tap(player.transform.position);
            Assert.Equal("Open", play.cassette.currentState);
            house.Drag(cassette, deck.transform.position);
            Assert.Same(deck.transform, cassette.transform.parent);
            Assert.True(Sounds(cassette, "song") && speaker.note_1.isPlaying);
            Assert.Equal("Speaker", play.speaker.currentState);

            house.Tap(player.transform.position);
            Assert.False(Sounds(cassette, "song"));
            house.Tap(player.transform.position);
            Assert.True(Sounds(cassette, "song"));
            house.Drag(cassette, new Vector3(-6f, 2f, 0f));
            Assert.False(Sounds(cassette, "song") || speaker.note_1.isPlaying);
            NoErrors();
        }

        [Fact]
        public void TheAntennaTurnsTowardsTheFinger()
        {
            PickController antenna = Button("Antenna", -8f);
            antenna.gameObject.AddComponent<CasettePlayerAntena>().rotateThis = antenna.transform;
            house.Load();

            EngineHost.MovePointerToWorld(antenna.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            EngineHost.MovePointerToWorld(antenna.transform.position + new Vector3(-1f, 1f, 0f));
            EngineHost.Step();
            Assert.Equal(315f, antenna.transform.eulerAngles.z, 2);
            NoErrors();
        }

        [Fact]
        public void TheSaxophonePlaysInAHandAndStopsWhenTakenAway()
        {
            PickController sax = house.Prop("Saxophone", new Vector3(-4f, 4f, 0f), new Vector2(0.6f, 1f), TagName.CharHandR);
            Saxophone saxophone = sax.gameObject.AddComponent<Saxophone>();
            saxophone.note_1 = Notes(sax.gameObject);
            saxophone.note_2 = Notes(sax.gameObject);
            saxophone.soundSaxo1 = house.Effect("sax 1");
            saxophone.soundSaxo2 = house.Effect("sax 2");
            saxophone.rightOffsetAdult = new Vector3(0.1f, 0.9f, 0f);
            saxophone.rightScale = Vector3.one;
            house.Load();

            house.Drag(sax, house.Mom.RightHand.container.transform.position);
            Assert.Same(house.Mom.RightHand.container.transform, sax.transform.parent);
            Assert.Equal(saxophone.rightOffsetAdult, sax.transform.localPosition);
            Assert.True(Sounds(sax, "sax 1") ^ Sounds(sax, "sax 2"));
            Assert.True(saxophone.note_1.isPlaying);

            house.Drag(sax, new Vector3(-4f, 4f, 0f));
            Assert.False(Sounds(sax, "sax 1") || Sounds(sax, "sax 2") || saxophone.note_1.isPlaying);
            NoErrors();
        }

        [Fact]
        public void TheTvSwitchesOnAndItsKnobFindsAChannelWithItsSound()
        {
            string[] loops = { "chemical", "criminal", "no channel" };
            PickController tv = Button("Tv", -8f);
            TvSwitch power = tv.gameObject.AddComponent<TvSwitch>();
            PickController knob = Button("Knob", -6f);
            ChannelFinder finder = knob.gameObject.AddComponent<ChannelFinder>();
            finder.chemicalLoop = power.chemicalLoop = house.Effect(loops[0]);
            finder.criminalLoop = power.criminalLoop = house.Effect(loops[1]);
            finder.noChannelLoop = power.noChannelLoop = house.Effect(loops[2]);
            finder.staticSound = power.staticSound = house.Effect("static");
            finder.Buzzing = power.Buzzing = Add<Animator>(house.Room, "Buzzing").transform;
            power.Buzzing.gameObject.SetActive(false);
            power.channel = House.Child(house.Room, "Channels", Vector3.zero).transform;
            finder.channels = loops.Select(l => Add<Animator>(power.channel.gameObject, l).transform).ToArray();
            finder.channels[0].gameObject.SetActive(false);
            finder.channels[2].gameObject.SetActive(false);
            finder.rotate = knob.transform;
            finder.canBeRotated = power;
            finder.rotateSwitch = Add<Animator>(knob.gameObject, "Switch");
            power.channelFind = knob.transform;
            house.Load();

            house.Tap(knob.transform.position);
            Assert.False(power.Buzzing.gameObject.activeSelf);
            house.Tap(tv.transform.position);
            Assert.True(power.Buzzing.gameObject.activeSelf && Sounds(tv, "static"));
            EngineHost.Run(1f);
            Assert.False(power.Buzzing.gameObject.activeSelf);
            Assert.True(Sounds(tv, "criminal") && !Sounds(tv, "chemical"));

            house.Tap(knob.transform.position);
            Assert.False(Sounds(tv, "criminal"));
            Assert.True(Sounds(knob, "static"));
            EngineHost.Run(1f);
            Transform found = Assert.Single(finder.channels, c => c.gameObject.activeSelf);
            Assert.True(Sounds(knob, found.name));

            house.Tap(tv.transform.position);
            Assert.False(power.channel.gameObject.activeSelf);
            Assert.DoesNotContain(house.Room.GetComponentsInChildren<AudioController>(), ac => ac.IsPlaying && ac.Loop);
            NoErrors();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void APhoneTalksAtTheMouthUntilLetGo(bool modern)
        {
            PickController phone = house.Prop("Phone", new Vector3(-4f, 4f, 0f), new Vector2(0.6f, 0.3f), TagName.CharMouth);
            phone.targetContainers[0].onlyDetectHover = true;
            if (modern)
                phone.gameObject.AddComponent<ModernPhone>().voicePhone = house.Effect("talk");
            else
                phone.gameObject.AddComponent<Phone>().phoneTalking = house.Effect("talk");
            house.Load();

            EngineHost.MovePointerToWorld(phone.transform.position);
            EngineHost.Press();
            EngineHost.Step();
            for (int i = 0; i < 30; i++)
            {
                EngineHost.MovePointer(Input.mousePosition + house.Camera.WorldToScreenPoint(house.Mom.Mouth.container.transform.position) - house.Camera.WorldToScreenPoint(phone.transform.position));
                EngineHost.Step();
            }
            Assert.True(Sounds(phone, "talk"));
            EngineHost.Release();
            EngineHost.Step();
            Assert.False(Sounds(phone, "talk"));
            NoErrors();
        }
    }
}
