/*
 * Fills a horizontal strip with one cross-promo button per downloaded game icon. Start subscribes
 * to ParseController's icon-download event and the scene-load event, and builds the strip at once
 * if icons are already there; OnDestroy unsubscribes. Each build clears the games layout's item
 * list and the old buttons, sorts icons and IDs together by descending game_id, sizes the
 * container at 150 units per icon and instantiates the prefab for each. Loading the main menu asks
 * ParseController to download again, at most once per 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zalmera
{
    public class AddToLayoutExample : MonoBehaviour
    {
        public GameObject prefab;

        public Transform itemsContainer;

        public MenuLayoutScroll menuScroll;

        /// <summary>
        /// Game time after which a main-menu load may start a new download; it starts at 0, so the
        /// first main-menu load qualifies once any time has passed.
        /// </summary>
        float crosspromoDownloadedTime;

        void Start()
        {
            // Any exception here is only logged, and the component carries on without cross-promo
            // buttons.
            try
            {
                Singleton<ParseController>.instance.OnDownloadedIcons += HandleDownloadedIcons;
                EventsManager.Instance.OnLoadScene += HandleLoadScene;

                if (Singleton<ParseController>.instance.IconsDownloaded == true)
                {
                    // Builds directly when the download finished before this Start, because the
                    // event may already have fired.
                    HandleDownloadedIcons(Singleton<ParseController>.instance.Icons, Singleton<ParseController>.instance.gamesIds);
                }
            }
            catch
            {
                print("PARSE NOT WORKING!!!!!!");
            }
        }

        void OnDestroy()
        {
            // Exceptions while unsubscribing are ignored.
            try
            {
                Singleton<ParseController>.instance.OnDownloadedIcons -= HandleDownloadedIcons;
                EventsManager.Instance.OnLoadScene -= HandleLoadScene;
            }
            catch
            {

            }
        }

        void DeleteCrossPromoObjects()
        {
            MenuLayout menuLayout = MenuCanvas.Instance.GetLayout(MenuLayout.LayoutType.GamesLayout);

            // The layout's item list is cleared along with the child objects.
            menuLayout.layoutItems.Clear();

            if (itemsContainer.childCount > 0)
                foreach (Transform child in itemsContainer)
                {
                    // Destroy is deferred to the end of the frame, so destroying children while
                    // looping over the transform does not disturb the loop.
                    Destroy(child.gameObject);
                }


        }

        void HandleDownloadedIcons(List<Sprite> icons, List<games_id> gameIDs)
        {
            // With no icons or no IDs the current buttons stay as they are and nothing is rebuilt.
            if (icons.Count == 0 || gameIDs.Count == 0)
            {
                print("#### AddToLayoutExample: 0 icons || 0 IDs");
                return;
            }

            DeleteCrossPromoObjects();

            MenuLayout menuLayout = MenuCanvas.Instance.GetLayout(MenuLayout.LayoutType.GamesLayout);


            //sort
            games_id tempID;
            Sprite tempSprite;

            // The lists are copied into arrays, so the sort below leaves the caller's lists in
            // their order.
            games_id[] gameIDArray = new games_id[gameIDs.Count];
            for (var i = 0; i < gameIDs.Count; i++)
            {
                gameIDArray[i] = gameIDs[i];
            }

            Sprite[] iconsArray = new Sprite[icons.Count];
            for (var i = 0; i < icons.Count; i++)
            {
                iconsArray[i] = icons[i];
            }


            // Bubble sort by ascending game_id; every swap also swaps the icon, keeping icon i
            // paired with ID i. Example: IDs [5,2,9] with icons [a,b,c] become [2,5,9] and
            // [b,a,c].
            for (int x = 0; x < gameIDArray.Length; x++)
            {
                for (int i = 0; i < gameIDArray.Length - 1; i++)
                {
                    if (gameIDArray[i].game_id > gameIDArray[i + 1].game_id)
                    {
                        //Swap positions
                        tempID = gameIDArray[i + 1];
                        gameIDArray[i + 1] = gameIDArray[i];
                        gameIDArray[i] = tempID;

                        //Swap positions
                        tempSprite = iconsArray[i + 1];
                        iconsArray[i + 1] = iconsArray[i];
                        iconsArray[i] = tempSprite;
                    }
                }
            }

            // Reversing both arrays gives descending order, e.g. [9,5,2] with [c,a,b].
            System.Array.Reverse(gameIDArray);

            System.Array.Reverse(iconsArray);

            // The number of buttons follows the number of IDs.
            int iconCount = gameIDArray.Length;

            //Rescale container:
            menuScroll.SetWidth(150 * iconCount);
            // The scroll width is 150 per icon (4 icons give 600), and the scroll is moved back to
            // x 0 while its y is kept.
            menuScroll.rect.anchoredPosition = new Vector2(0, menuScroll.rect.anchoredPosition.y);
            // The container gets the same 150-per-icon width, a height of 170, and is moved to its
            // origin.
            itemsContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(150 * iconCount, 170);
            itemsContainer.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

            //Instantiate icons based on icons count
            for (int i = 0; i < iconCount; i++)
            {
                GameObject go = Instantiate(prefab);


                // Each button is named after its game_id and carries both the sprite and the
                // games_id record used by its click handler.
                go.name = "game_id_" + gameIDArray[i].game_id;
                go.GetComponent<Image>().sprite = iconsArray[i];
                go.GetComponent<UIButtonIconCrossPromo>().GameID = gameIDArray[i];
                go.transform.SetParent(itemsContainer);
                // SetParent keeps the world transform, so local position and scale are reset after
                // parenting to undo any parent offset or scale.
                go.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
            }

        }

        void HandleLoadScene(Scene.Type type)
        {
            print("####: HandleLoadScene");

            // A reload needs all three: the cooldown has passed, the scene is MainMenu and
            // ParseController exists. Example: a reload at Time.time 100 blocks any further reload
            // until after 130.
            if (crosspromoDownloadedTime < Time.time && type == Scene.Type.MainMenu && Singleton<ParseController>.instance != null)
            {
                Singleton<ParseController>.instance.ClearForReload();
                Singleton<ParseController>.instance.GetCrossMarketingObjects();
                crosspromoDownloadedTime = Time.time + 30;
            }
        }
    }
}
