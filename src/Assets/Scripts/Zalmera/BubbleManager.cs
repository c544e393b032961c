/*
 * Runs a three-slot prize pick. Begin drops every entry that is already unlocked and has
 * destroyOnSelect set, telling each place about it. Generate hides the slots that have no prize,
 * shows the picker and changes to the Yard scene. Click(n) reveals a random prize in slot n, and
 * Chose(n) keeps that prize, records and saves its id, sends it to its place, destroys the other
 * revealed prizes, resets the slot state, hides the picker and spends 7 hearts. GetOneGift hands
 * out the first otherGifts entry without a pick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Zalmera
{
    /// <summary>
    /// Awake stores this component in the static Instance, so the most recently awakened one is the
    /// one other code reaches.
    /// </summary>
    public class BubbleManager : MonoBehaviour
    {
        //STATIC
        public static BubbleManager Instance;

        //REFERENCES
        [System.Serializable] public class Pair
        {
            /// <summary>
            /// Prefab of the prize; places are matched by comparing their ob to this same prefab
            /// reference.
            /// </summary>
            public GameObject obj;
            public int id;
            /// <summary>
            /// When true, choosing the prize records its id and removes the entry; when false the
            /// entry stays in the pool and can be offered again.
            /// </summary>
            public bool destroyOnSelect = true;
        }
        /// <summary>
        /// objects is the pool the three reveal slots draw from at random; otherGifts is used up
        /// from the front by GetOneGift.
        /// </summary>
        public List<Pair> objects;
        public List<Pair> otherGifts;


        public UnityEvent onEnable;
        public GameObject obj_one, obj_two, obj_three;
        public GameObject Particles;
        /// <summary>
        /// Prize instances currently shown in the three slots, and their indexes into objects;
        /// Chose sets the indexes to -1 to mark a slot as having no prize.
        /// </summary>
        GameObject giftOne, giftTwo, giftThree;
        int giftOneIndex, giftTwoIndex, giftThreeIndex;
        StarItem it;
        void Awake()
        {
            Instance = this;
        }

        public void Begin()
        {
            // After RemoveAt the next entry moves into index i, so i is decremented to avoid
            // skipping it.
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i].destroyOnSelect)
                    if (GameManager.Instance.UnlockedItemsID.Contains(objects[i].id))
                    {
                        foreach (var place in GameManager.Instance.Places)
                        {
                            // Every place is told, and each place decides from the object whether
                            // it is the one being unlocked.
                            place.Unlocked(objects[i].obj);
                        }
                        objects.RemoveAt(i);
                        i--;
                    }
            }
            for (int i = 0; i < otherGifts.Count; i++)
            {
                if (otherGifts[i].destroyOnSelect)
                    if (GameManager.Instance.UnlockedItemsID.Contains(otherGifts[i].id))
                    {
                        foreach (var place in GameManager.Instance.Places)
                        {
                            place.Unlocked(otherGifts[i].obj);
                        }
                        otherGifts.RemoveAt(i);
                        i--;
                    }
            }
        }

        public void Generate()
        {

            // Slots are hidden by pool size: 2 entries hide the third slot, 1 hides the second and
            // third, and 0 hides all three and returns before anything is shown or the scene
            // changes. With 3 or more entries the slots are left as they are.
            if (objects.Count == 2) { obj_three.SetActive(false); }
            else
                if (objects.Count == 1) { obj_two.SetActive(false); obj_three.SetActive(false); }
            else if (objects.Count == 0)
            {
                obj_one.SetActive(false);
                obj_two.SetActive(false);
                obj_three.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            if (onEnable != null) onEnable.Invoke();
            ScreenManager.Instance.GoToScene(Scene.Type.Yard, 0.8f);
            print("goto : 1");
        }

        /// <summary>
        /// Reparents the gift to its slot and moves every SpriteRenderer under it to layer S_OVERUI
        /// at order 999, so it draws above other sprites.
        /// </summary>
        void pushup(GameObject gift, Transform parent)
        {
            gift.transform.parent = parent;
            SpriteRenderer[] sprites = gift.GetComponentsInChildren<SpriteRenderer>();
            foreach (var s in sprites)
            {
                s.sortingOrder = 999;
                s.sortingLayerName = "S_OVERUI";
            }
        }

        public void GetOneGift(Transform pos)
        {
            // ind is always 0, so the first otherGifts entry is handed out; an empty list makes
            // the index access throw.
            int ind = 0;
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_prize");
            print(otherGifts[0].obj);
            GameObject gift = Instantiate(otherGifts[0].obj, pos.position, Quaternion.identity);

            pushup(gift, pos);
            StarItem star = gift.GetComponent<StarItem>();
            if (star != null) { star.StarGo(); }
            // Only gifts with a GiftItem component or with "Mask" in their name are recorded as
            // unlocked, saved and flown to a place. Any other gift is removed from the list
            // without being recorded.
            if (gift.GetComponent<GiftItem>() || gift.name.Contains("Mask"))
            {
                print("goto : 2");
                GameManager.Instance.UnlockedItemsID.Add(otherGifts[ind].id);
                SaveManager.Instance.SaveGame();
                foreach (var place in GameManager.Instance.Places)
                {
                    if (place.ob == otherGifts[ind].obj)
                    {
                        GameObject part = Instantiate(Particles);
                        // Particles appear at the place's position, not at the gift's.
                        part.transform.position = place.transform.position;

                        place.Bring(gift, otherGifts[ind].obj);
                        place.Unlocked(otherGifts[ind].obj);
                    }
                }
            }

            // The entry is removed whether or not it was recorded, so each otherGifts entry is
            // given out once.
            otherGifts.RemoveAt(ind);
        }

        public void Click(int val)
        {
            switch (val)
            {
                case 1:

                    // Random.Range with ints excludes the maximum, so the index is in 0..Count-1.
                    // The draw is repeated while it matches the index of another active slot.
                    // Example: Count 3 and slot two showing index 1, so slot one redraws until it
                    // gets 0 or 2.
                    giftOneIndex = Random.Range(0, objects.Count);
                    while ((giftTwoIndex != -1 && giftTwoIndex == giftOneIndex && obj_two.activeInHierarchy) || (giftThreeIndex != -1 && giftThreeIndex == giftOneIndex && obj_three.activeInHierarchy))
                    { giftOneIndex = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize1");
                    giftOne = GameObject.Instantiate(objects[giftOneIndex].obj, obj_one.transform.position, Quaternion.identity);
                    // Every prefab in objects needs a GiftItem. The offset is added to the local
                    // position before pushup, and assigning transform.parent keeps the world
                    // position, so the offset carries over into the slot.
                    giftOne.GetComponent<GiftItem>().SetScale();
                    giftOne.GetComponent<GiftItem>().SetOffset();
                    pushup(giftOne, obj_one.transform);
                    break;
                case 2:
                    giftTwoIndex = Random.Range(0, objects.Count);
                    while ((giftOneIndex != -1 && giftOneIndex == giftTwoIndex && obj_one.activeInHierarchy) || (giftThreeIndex != -1 && giftThreeIndex == giftTwoIndex && obj_three.activeInHierarchy))
                    { giftTwoIndex = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize2");
                    giftTwo = GameObject.Instantiate(objects[giftTwoIndex].obj, obj_two.transform.position, Quaternion.identity);
                    giftTwo.GetComponent<GiftItem>().SetScale();
                    giftTwo.GetComponent<GiftItem>().SetOffset();
                    pushup(giftTwo, obj_two.transform);
                    break;
                case 3:
                    giftThreeIndex = Random.Range(0, objects.Count);
                    // && binds tighter than ||, so this test groups the same way as in the other
                    // two cases.
                    while ((giftTwoIndex != -1) && giftTwoIndex == giftThreeIndex && obj_two.activeInHierarchy || ((giftOneIndex != -1 && giftOneIndex == giftThreeIndex && obj_one.activeInHierarchy)))
                    { giftThreeIndex = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize3");
                    giftThree = GameObject.Instantiate(objects[giftThreeIndex].obj, obj_three.transform.position, Quaternion.identity);
                    giftThree.GetComponent<GiftItem>().SetScale();
                    giftThree.GetComponent<GiftItem>().SetOffset();
                    pushup(giftThree, obj_three.transform);
                    break;
            }
        }

        public void Chose(int val)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Select_Fish_Tank_Prize");

            switch (val)
            {
                case 1:

                    // Only destroyOnSelect prizes are recorded and saved; the others are just
                    // released below and stay in the pool.
                    if (objects[giftOneIndex].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[giftOneIndex].id);
                        SaveManager.Instance.SaveGame();
                        // A gift flies to its place only if it has a GiftItem or has "Flower" in
                        // its name.
                        if (giftOne.GetComponent<GiftItem>() || giftOne.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[giftOneIndex].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    // The particles are parented to the gift so they travel with
                                    // it to the place.
                                    part.transform.parent = giftOne.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(giftOne, objects[giftOneIndex].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");

                                }
                            }
                        }
                        // The entry is removed after the place loop, because that loop still reads
                        // objects[giftOneIndex]. The shifted indexes of the other slots no longer
                        // matter because they are reset below.
                        objects.RemoveAt(giftOneIndex);
                    }
                    // The chosen gift is detached from its slot so its transform no longer follows
                    // the slot.
                    giftOne.transform.parent = null;
                    StarItem st1 = giftOne.GetComponent<StarItem>();
                    if (st1 != null) { st1.StarGo(); }
                    // The prizes that were not chosen are destroyed.
                    if (giftTwo != null) { Destroy(giftTwo); }
                    if (giftThree != null) { Destroy(giftThree); }

                    break;
                case 2:
                    if (objects[giftTwoIndex].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[giftTwoIndex].id);
                        SaveManager.Instance.SaveGame();
                        if (giftTwo.GetComponent<GiftItem>() || giftTwo.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[giftTwoIndex].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    part.transform.parent = giftTwo.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(giftTwo, objects[giftTwoIndex].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");
                                }
                            }
                        }
                        objects.RemoveAt(giftTwoIndex);
                    }
                    giftTwo.transform.parent = null;
                    StarItem st2 = giftTwo.GetComponent<StarItem>();
                    if (st2 != null) { st2.StarGo(); }
                    if (giftOne != null) { Destroy(giftOne); }
                    if (giftThree != null) { Destroy(giftThree); }
                    break;
                case 3:
                    if (objects[giftThreeIndex].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[giftThreeIndex].id);
                        SaveManager.Instance.SaveGame();
                        if (giftThree.GetComponent<GiftItem>() || giftThree.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[giftThreeIndex].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    part.transform.parent = giftThree.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(giftThree, objects[giftThreeIndex].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");
                                }
                            }
                        }
                        objects.RemoveAt(giftThreeIndex);
                    }
                    giftThree.transform.parent = null;
                    StarItem st3 = giftThree.GetComponent<StarItem>();
                    if (st3 != null) { st3.StarGo(); }

                    if (giftOne != null) { Destroy(giftOne); }
                    if (giftTwo != null) { Destroy(giftTwo); }
                    break;
            }
            // The slot state is reset so the next round starts with no revealed prizes.
            giftOne = null;
            giftTwo = null;
            giftThree = null;
            giftOneIndex = -1;
            giftTwoIndex = -1;
            giftThreeIndex = -1;
            gameObject.SetActive(false);
            // When the pool is empty, every heart is hidden and the heart list is emptied.
            if (objects.Count == 0)
            {
                HideAllHearts();
            }

            // Each choice costs 7 hearts. Example: 16 hearts leaves 9, and since that is still at
            // least 7 the gift bar animates again; 10 leaves 3 and it does not.
            GameManager.Instance.HeartsCollected -= 7;
            SaveManager.Instance.SaveGame();
            if (GameManager.Instance.HeartsCollected >= 7)
            {
                Giftbar.Instance.Animate();
            }
            Giftbar.Instance.UpdateHearts();
        }

        public void HideAllHearts()
        {
            // Each heart is hidden before the list is cleared, so no heart is left showing without
            // an entry in the list.
            foreach (var heart in GameManager.Instance.heartsList)
            {
                heart.HideHeart();
            }
            GameManager.Instance.heartsList.Clear();
        }
    }
}
