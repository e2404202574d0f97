/*
 * Drives the map view by tying the player avatar, the tracking camera and World together, and by
 * switching to the menu, player menu or battle scenes. Start subscribes to World and player
 * events. Run, called whenever the map is shown, either starts World initialisation behind a
 * loading dialog or resumes the loaded map. When World reports it is inited, LoadMap places the
 * player and then either resumes the tutorial or asks for a name and sex. Outside the tutorial, a
 * coroutine re-reads the position every half second, and tile changes regenerate objects for the
 * centre tile.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Map
{
    public class MapController : MonoBehaviour
    {
        private static MapController _instance;

        [SerializeField]
        private AnimatedPlayer player;

        [SerializeField]
        private TrackerCamera playerCamera;

        public Text testText;

        /// <summary>
        /// Added to both x and z of the player position when a notification reward cat is placed.
        /// </summary>
        private float mOffset = 35f;
        public float border;
        public Vector2 pos;

        private Bounds mCurrentTileBounds;

        private bool isInternetConnected;
        private bool isGPSConnected;

        void Awake()
        {
            if (_instance == null)
                _instance = this;
            else
                Destroy(this.gameObject);
        }

        void Start()
        {
            // Subscribed before the isInited check, so LoadMap runs on a later init event; if
            // World is already inited, the serialized player is replaced by World's player.
            World.GetInstance().OnInited += LoadMap;
            if ((World.GetInstance() != null) && (World.GetInstance().isInited))
            {
                player = World.GetInstance().GetPlayer();
            }

            player.OnTileChanged += ChangePlayerPosition;
            player.OnTileNotFounded += ReloadMap;
            // Each time the player is activated, the tutorial can show its map step and any
            // pending notification reward is spawned.
            player.OnSetActive += () =>
            {
                TutorialManager.GetInstance().ShowMapPart();
                CheckOutNotificationReward();
            };

            playerCamera.SetTarget(player.GetTransform());
            TutorialManager.GetInstance().OnEnded += PlacePlayerToMap;

            MapViewController.GetInstance().Init();
        }

        void OnBackClick()
        {
            if (World.GetInstance().isInited)
            {
                SceneManager.LoadScene("Menu");
            }
        }

        void OnApplicationPause(bool paused)
        {
            if (!paused)
            {
                MapViewController.GetInstance().Resume();
            }
        }

        public void Run()
        {
            GameAnalyticsManager.GetInstance().State = GameState.MAP_VIEW;

            // First run: the player UI is hidden, World initialises with this player, and the
            // loading dialog stays up until World's init event calls LoadMap.
            if (!World.GetInstance().isInited)
            {
                MapViewController.GetInstance().ShowPlayerUI(false);
                World.GetInstance().Init(player);
                MapViewController.GetInstance().ShowLoadingDialog();
            }
            else
            {
                if (!StaticData.tutorial)
                    MapViewController.GetInstance().ShowPlayerUI(true);
                MapViewController.GetInstance().Init();
                MapViewController.GetInstance().Resume();
            }

            TutorialManager.GetInstance().Run();
            ObjectGenerator.GetInstance().Run();
            MapViewController.GetInstance().UpdatePlayerInfo();

            // StopAllCoroutines first keeps only one position loop running when Run is called
            // repeatedly.
            if (!StaticData.tutorial)
            {
                StopAllCoroutines();
                StartCoroutine(UpdatePlayerPosition());
            }
            CheckDailyQuests();
        }

        public void LoadMap()
        {
            MapViewController.GetInstance().HideLoadingWindow();
            PlacePlayerToMap();
            if (StaticData.tutorial)
            {
                MapViewController.GetInstance().ShowPlayerUI(false);
                TutorialManager.GetInstance().LoadState();
                TutorialManager.GetInstance().Run();
            }
            else
            {
                // Sex NONE, an empty name or the literal name "Player" all count as unset and open
                // the name and sex form.
                if ((Player.Instance.GetInfo().sex == PlayerSex.NONE)
                    || (Player.Instance.GetInfo().name.Equals(string.Empty))
                    || (Player.Instance.GetInfo().name.Equals("Player")))
                    GeneralUIController.GetInstance().ShowChoosePlayerSexWindow(true, false);
                MapViewController.GetInstance().UpdatePlayerInfo();
                MapViewController.GetInstance().Resume();
            }
        }

        public void ReloadMap()
        {
            World.GetInstance().ReloadMap();
            MapViewController.GetInstance().ShowLoadingDialog();
        }

        public void Stop()
        {
            BaseTimerManager.GetInstance().Pause();
        }

        public static MapController GetInstance()
        {
            return _instance;
        }

        void SetPlayerPosition()
        {
            if (World.GetInstance().isInited)
            {
                // World turns the current location into map x and z; the avatar's height y is
                // kept.
                Vector2 pos = World.GetInstance().CalculateNewPlayerPos();
                player.GetTransform().position = new Vector3(pos.x, player.GetTransform().position.y, pos.y);
                player.CheckPosition();
                player.SetActive();
            }
        }

        void PlacePlayerToMap()
        {
            MapViewController.GetInstance().Init();
            // Position tracking starts only outside the tutorial and while this object is active;
            // in the tutorial the player is placed once without the loop.
            if (!StaticData.tutorial && gameObject.activeSelf)
            {
                MapViewController.GetInstance().ShowPlayerUI(true);
                StopAllCoroutines();
                StartCoroutine(UpdatePlayerPosition());
            }
            else if (StaticData.tutorial)
            {
                Vector2 pos = World.GetInstance().CalculateNewPlayerPos();
                player.GetTransform().position = new Vector3(pos.x, player.GetTransform().position.y, pos.y);
                player.SetActive();
            }

            // Objects are generated for the centre tile's TileTms, the same key that
            // CheckOutLureForCats uses.
            ObjectGenerator.GetInstance().Generate(World.GetInstance().GetCenterTile().GetInfo().TileTms);
        }

        void ChangePlayerPosition()
        {
            World.GetInstance().UpdateTiles();

            ObjectGenerator.GetInstance().Generate(World.GetInstance().GetCenterTile().GetInfo().TileTms);
        }

        void CheckOutNotificationReward()
        {
            // The flag is cleared even during the tutorial, where no cat appears. Otherwise, with
            // mOffset 35, a player at x 10 and z 20 gets a cat of rarity currReward at (45, 55).
            if (StaticData.isRewarded)
            {
                StaticData.isRewarded = false;

                if (!StaticData.tutorial)
                {
                    Vector2 pos = new Vector2(player.GetTransform().position.x + mOffset, player.GetTransform().position.z + mOffset);
                    ObjectGenerator.GetInstance().GenerateCatAtPos((Rarity)StaticData.currReward, pos);
                }
            }
        }

        internal void CheckOutLureForCats()
        {
            // Removes every LURE entry saved for the current centre tile and leaves other items;
            // nothing happens in the tutorial or when the tile has no entry.
            if (!StaticData.tutorial && StaticData.gameInfo.spawnedItemsList.ContainsKey(World.GetInstance().GetCenterTile().GetInfo().TileTms))
            {
                StaticData.gameInfo.spawnedItemsList[World.GetInstance().GetCenterTile().GetInfo().TileTms].RemoveAll(x => x.itemType == SpawnItemType.LURE);
            }
        }

        public void BackToMenu()
        {
            CheckOutLureForCats();
            BaseTimerManager.GetInstance().Pause();
            SceneManager.LoadScene("Menu");
        }

        public void OpenPlayerMenu()
        {
            if (Player.Instance.GetInfo().level < 3)
                StaticData.playerMenuBannerCounter ++;
            else
                StaticData.playerMenuBannerCounter ++;
            // Both branches count each opening, so counter values 3, 6, 9 and so on show an
            // interstitial.
            if(StaticData.playerMenuBannerCounter % 3 == 0)
                Advertise.AdCernel.GetInstance().ShowBanner(AdType.INTERSTITIAL);
            CheckOutLureForCats();
            BaseTimerManager.GetInstance().Pause();            
            World.GetInstance().Stop();
            SceneManager.LoadScene("PlayerMenu");
        }

        public void OpenBattleScene()
        {
            BaseTimerManager.GetInstance().Pause();
            Analytics.LogEvent(_define.pvpModeActivated);
            SceneManager.LoadScene("BattleScene");
        }

        public void OpenShop()
        {
            // Sets the flag and then takes the normal player-menu path, including the ad counter
            // and lure cleanup.
            StaticData.isShopNeedActivate = true;
            OpenPlayerMenu();
        }

        void CheckDailyQuests()
        {
            // The first check tries to open the daily quests; once isOpened is true, later runs
            // call CheckDailyQuests instead.
            if (!DailyQuestManager.GetInstance().isOpened)
                DailyQuestManager.GetInstance().TryOpenDailyQuests();
            else
                DailyQuestManager.GetInstance().CheckDailyQuests();
        }

        IEnumerator UpdatePlayerPosition()
        {
            // Loops until StopAllCoroutines is called; SetPlayerPosition skips the update while
            // World is not inited.
            while (true)
            {
                SetPlayerPosition();
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
