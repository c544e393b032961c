using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

namespace Zalmera
{
    public class BubbleManager : MonoBehaviour
    {
        //STATIC
        public static BubbleManager Instance;

        //REFERENCES
        [System.Serializable] public class Pair
        {
            public GameObject obj;
            public int id;
            public bool destroyOnSelect = true;
        }
        public List<Pair> objects;
        public List<Pair> otherGifts;


        public UnityEvent onEnable;
        public GameObject obj_one, obj_two, obj_three;
        public GameObject Particles;
        GameObject unu, doi, trei;
        int iunu, idoi, itrei;
        StarItem it;
        void Awake()
        {
            Instance = this;
        }

        public void Begin()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i].destroyOnSelect)
                    if (GameManager.Instance.UnlockedItemsID.Contains(objects[i].id))
                    {
                        foreach (var place in GameManager.Instance.Places)
                        {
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

        void pushup(GameObject ne, Transform parent)
        {
            ne.transform.parent = parent;
            SpriteRenderer[] sprites = ne.GetComponentsInChildren<SpriteRenderer>();
            foreach (var s in sprites)
            {
                s.sortingOrder = 999;
                s.sortingLayerName = "S_OVERUI";
            }
        }

        public void GetOneGift(Transform pos)
        {
            int ind = 0;
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_prize");
            print(otherGifts[0].obj);
            GameObject ne = Instantiate(otherGifts[0].obj, pos.position, Quaternion.identity);

            pushup(ne, pos);
            StarItem star = ne.GetComponent<StarItem>();
            if (star != null) { star.StarGo(); }
            if (ne.GetComponent<GiftItem>() || ne.name.Contains("Mask"))
            {
                print("goto : 2");
                GameManager.Instance.UnlockedItemsID.Add(otherGifts[ind].id);
                SaveManager.Instance.SaveGame();
                foreach (var place in GameManager.Instance.Places)
                {
                    if (place.ob == otherGifts[ind].obj)
                    {
                        GameObject part = Instantiate(Particles);
                        part.transform.position = place.transform.position;

                        place.Bring(ne, otherGifts[ind].obj);
                        place.Unlocked(otherGifts[ind].obj);
                    }
                }
            }

            otherGifts.RemoveAt(ind);
        }

        public void Click(int val)
        {
            switch (val)
            {
                case 1:

                    iunu = Random.Range(0, objects.Count);
                    while ((idoi != -1 && idoi == iunu && obj_two.activeInHierarchy) || (itrei != -1 && itrei == iunu && obj_three.activeInHierarchy))
                    { iunu = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize1");
                    unu = GameObject.Instantiate(objects[iunu].obj, obj_one.transform.position, Quaternion.identity);
                    unu.GetComponent<GiftItem>().SetScale();
                    unu.GetComponent<GiftItem>().SetOffset();
                    pushup(unu, obj_one.transform);
                    break;
                case 2:
                    idoi = Random.Range(0, objects.Count);
                    while ((iunu != -1 && iunu == idoi && obj_one.activeInHierarchy) || (itrei != -1 && itrei == idoi && obj_three.activeInHierarchy))
                    { idoi = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize2");
                    doi = GameObject.Instantiate(objects[idoi].obj, obj_two.transform.position, Quaternion.identity);
                    doi.GetComponent<GiftItem>().SetScale();
                    doi.GetComponent<GiftItem>().SetOffset();
                    pushup(doi, obj_two.transform);
                    break;
                case 3:
                    itrei = Random.Range(0, objects.Count);
                    while ((idoi != -1) && idoi == itrei && obj_two.activeInHierarchy || ((iunu != -1 && iunu == itrei && obj_one.activeInHierarchy)))
                    { itrei = Random.Range(0, objects.Count); }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "reveal_prize3");
                    trei = GameObject.Instantiate(objects[itrei].obj, obj_three.transform.position, Quaternion.identity);
                    trei.GetComponent<GiftItem>().SetScale();
                    trei.GetComponent<GiftItem>().SetOffset();
                    pushup(trei, obj_three.transform);
                    break;
            }
        }

        public void Chose(int val)
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Select_Fish_Tank_Prize");

            switch (val)
            {
                case 1:

                    if (objects[iunu].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[iunu].id);
                        SaveManager.Instance.SaveGame();
                        if (unu.GetComponent<GiftItem>() || unu.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[iunu].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    part.transform.parent = unu.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(unu, objects[iunu].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");

                                }
                            }
                        }
                        objects.RemoveAt(iunu);
                    }
                    unu.transform.parent = null;
                    StarItem st1 = unu.GetComponent<StarItem>();
                    if (st1 != null) { st1.StarGo(); }
                    if (doi != null) { Destroy(doi); }
                    if (trei != null) { Destroy(trei); }

                    break;
                case 2:
                    if (objects[idoi].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[idoi].id);
                        SaveManager.Instance.SaveGame();
                        if (doi.GetComponent<GiftItem>() || doi.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[idoi].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    part.transform.parent = doi.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(doi, objects[idoi].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");
                                }
                            }
                        }
                        objects.RemoveAt(idoi);
                    }
                    doi.transform.parent = null;
                    StarItem st2 = doi.GetComponent<StarItem>();
                    if (st2 != null) { st2.StarGo(); }
                    if (unu != null) { Destroy(unu); }
                    if (trei != null) { Destroy(trei); }
                    break;
                case 3:
                    if (objects[itrei].destroyOnSelect)
                    {
                        GameManager.Instance.UnlockedItemsID.Add(objects[itrei].id);
                        SaveManager.Instance.SaveGame();
                        if (trei.GetComponent<GiftItem>() || trei.name.Contains("Flower"))
                        {
                            foreach (var place in GameManager.Instance.Places)
                            {
                                if (place.ob == objects[itrei].obj)
                                {
                                    GameObject part = Instantiate(Particles);
                                    part.transform.parent = trei.transform;
                                    part.transform.localPosition = Vector3.zero;

                                    place.Bring(trei, objects[itrei].obj);
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "selected_gift_flying_to_place");
                                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "gift_selected");
                                }
                            }
                        }
                        objects.RemoveAt(itrei);
                    }
                    trei.transform.parent = null;
                    StarItem st3 = trei.GetComponent<StarItem>();
                    if (st3 != null) { st3.StarGo(); }

                    if (unu != null) { Destroy(unu); }
                    if (doi != null) { Destroy(doi); }
                    break;
            }
            unu = null;
            doi = null;
            trei = null;
            iunu = -1;
            idoi = -1;
            itrei = -1;
            gameObject.SetActive(false);
            if (objects.Count == 0)
            {
                HideAllHearts();
            }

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
            foreach (var heart in GameManager.Instance.heartsList)
            {
                heart.HideHeart();
            }
            GameManager.Instance.heartsList.Clear();
        }
    }
}
