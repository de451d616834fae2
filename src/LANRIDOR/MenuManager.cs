/*
 * Runs the main menu: on Awake it writes level and option defaults to PlayerPrefs, unlocks levels
 * from stored star values, builds one LevelButton per level and sizes the level grid, then
 * attaches analytics logging to the menu buttons. Its public handlers switch popups, save sound
 * and control choices and load scenes; keys such as levelCurrent and MissionsMode carry the
 * player's choice into the next scene. LoadLevelButtons reads the star values back onto the
 * buttons and needs levelButtons filled first.
 */
#region Libraries

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Analytics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

namespace LANRIDOR
{
    public class MenuManager : MonoBehaviour
    {
        #region Inspector

        [Header("Game Parameters")]
        public int LevelMax = 6;

        public int paidVersionStartMoney = 10000;
        public int scores;
        public int crystals;
        public int xp;

        [Header("GUI")]
        public GameObject popupMainMenu;

        public GameObject popupLevels;
        public GameObject popupOptions;
        public GameObject textLoading;
        public GameObject textLoadingLevel;
        public Button PlayGameMM, RateGameMM, MoreAppsMM, CrossPromoMM, YoutubeMM;
        public Button MissionsModeMM, FreePlayModeMM, MultiplayerModeMM, FreeCoins, FreeMoney;
        public Text textScores;
        public Text textCrystals;
        public GridLayoutGroup panelLevel;
        public SwipePanelLevel panelLevelSwipe;
        public Image[] controlTypeImage;

        [Header("Button Audio On/Off")]
        public Image imageSoundButton;

        public Sprite soundEnabled, soundDisabled;
        public Slider soundSlider;
        public float soundValue;

        [Header("Buttons Select Level")]
        public GameObject panelLevels;

        public GameObject levelButton;
        public LevelButton[] levelButtons;
        [Header("Main")]
        public Camera cameraMain;

        public AudioListener cameraAudioListener;
        public AudioSource soundEffects;
        public AudioSource music;
        public bool soundOn;
        public int controlType;
        private float ftimer;

        [Header("IAP")]
        public GameObject iapMessage;

        public GameObject iapMessageGold;

        #endregion

        #region Actions button

        public void OpenGameURL(string sURL)
        {
            Application.OpenURL(sURL);
        }

        public void btnQuit()
        {
            Application.Quit();
        }

        public void btnStart()
        {
            Time.timeScale = 1;
            // levelMax is rewritten from LevelMax on every Awake, so with one level the level
            // picker is skipped and level 1 loads directly.
            if (PlayerPrefs.GetInt("levelMax") == 1)
            {
                PlayerPrefs.SetInt("levelCurrent", 1);
                textLoading.SetActive(true);
                Application.LoadLevel("Game");
            }
            else
            {
                popupMainMenu.SetActive(false);
                popupLevels.SetActive(true);
            }
        }

        public void btnLevel(int n)
        {
            Debug.Log("<color=yellow><b>Уровень " + n.ToString() + " загружен</b></color>");

            // timeScale is set back to 1 so the loaded scene runs at normal speed; the chosen
            // number is stored under levelCurrent before the load.
            Time.timeScale = 1;
            PlayerPrefs.SetInt("levelCurrent", n);
            textLoadingLevel.SetActive(true);
            Application.LoadLevel("Game");
        }

        public void PlayerPrefsLoad()
        {
            // levelMax is overwritten on each call, while the other keys below are written only
            // when missing.
            PlayerPrefs.SetInt("levelMax", LevelMax);

            if (!PlayerPrefs.HasKey("sound"))
            {
                PlayerPrefs.SetFloat("sound", 1);
            }

            if (!PlayerPrefs.HasKey("scores"))
            {
                PlayerPrefs.SetInt("scores", 0);
            }

            if (!PlayerPrefs.HasKey("levelCurrent"))
            {
                PlayerPrefs.SetInt("levelCurrent", 0);
            }

            if (!PlayerPrefs.HasKey("levelStars1"))
            {
                // Level 1 starts at 0, so it never receives the -1 starting value the loop gives
                // other new levels.
                PlayerPrefs.SetInt("levelStars1", 0);
            }

            // A level whose stored value is positive moves the next level from -1 to 0. With
            // LevelMax 3 and values 2, -1, -1, level 2 becomes 0 and level 3 stays -1 because 0 is
            // not positive.
            for (int i = 1; i <= LevelMax; i++)
            {
                if (!PlayerPrefs.HasKey("levelStars" + i))
                {
                    PlayerPrefs.SetInt("levelStars" + i, -1);
                }
                else
                {
                    if (PlayerPrefs.GetInt("levelStars" + i) > 0)
                    {
                        if (i != PlayerPrefs.GetInt("levelMax"))
                        {
                            // A next-level key that does not exist yet reads as 0 and is not
                            // changed; the following iteration then creates it as -1.
                            if (PlayerPrefs.GetInt("levelStars" + (i + 1)) == -1)
                            {
                                PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
                            }
                        }
                    }
                }
            }

            if (LevelMax != 1)
            {
                levelButtons = new LevelButton[LevelMax];
                // Slot 0 reuses the template button already in the panel; the copy for level i
                // goes to slot i - 1, so level 5 lands in slot 4. With one level the inspector's
                // array is kept.
                levelButtons[0] = levelButton.GetComponent<LevelButton>();

                for (int i = 2; i <= LevelMax; i++)
                {
                    GameObject go = Instantiate(levelButton);
                    // Assigning parent keeps the world scale, so localScale is reset to 1
                    // afterwards to undo any scale change from reparenting.
                    go.transform.parent = panelLevels.transform;
                    go.name = "btnLevel" + i.ToString();

                    go.GetComponent<LevelButton>().levelNumber = i;
                    go.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
                    go.transform.localScale = new Vector3(1, 1, 1);
                    levelButtons[i - 1] = go.GetComponent<LevelButton>();
                }
            }

            // Up to four levels use a constraint count of 1 with swiping off, up to eight use 2,
            // and more than eight use 2 with swiping on.
            if (LevelMax <= 4)
            {
                // Screen.width / 10 is integer division; a 1080-pixel-wide screen raises the panel
                // by 108.
                panelLevel.transform.position = panelLevel.transform.position + new Vector3(0, (Screen.width / 10), 0);
                panelLevel.constraintCount = 1;
                panelLevel.childAlignment = TextAnchor.MiddleCenter;
                panelLevelSwipe.enabled = false;
            }
            else if (LevelMax <= 8)
            {
                panelLevel.constraintCount = 2;
                panelLevel.childAlignment = TextAnchor.MiddleCenter;
                panelLevelSwipe.enabled = false;
            }
            else if (LevelMax > 8)
            {
                panelLevel.constraintCount = 2;
                panelLevelSwipe.enabled = true;
                // Example: 12 levels on a 720-pixel-high screen give (13 / 2) = 6, then 957.6 - 6
                // * 720 / 4.5 = 957.6 - 960 = -2.4.
                panelLevelSwipe.leftBorderX = (Screen.height * 1.33f) - (((LevelMax + 1) / 2) * Screen.height / 4.5f);
            }

            // Control type 0 is used when none has been saved.
            SetControlType(PlayerPrefs.GetInt("controlType", 0));
        }


        public void LoadLevelButtons()
        {
            for (int i = 0; i < LevelMax; i++)
            {
                // Button i shows levelStars(i + 1); levelButtons must already hold LevelMax
                // entries.
                levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1)));
            }
        }

        public void btnSoundOnOff()
        {
            bool activeNow;

            // A missing soundOnOff key reads as 0, so the first press turns sound on.
            if (PlayerPrefs.GetInt("soundOnOff") == 0)
            {
                PlayerPrefs.SetInt("soundOnOff", 1);
                activeNow = true;
                imageSoundButton.sprite = soundEnabled;
                soundSlider.value = PlayerPrefs.GetFloat("sound");
            }
            else
            {
                PlayerPrefs.SetInt("soundOnOff", 0);
                // The slider value is saved before it is set to 0, so turning sound back on
                // restores it.
                PlayerPrefs.SetFloat("sound", soundSlider.value);
                activeNow = false;
                imageSoundButton.sprite = soundDisabled;
                soundSlider.value = 0;
            }

            cameraAudioListener.enabled = activeNow;
        }

        #endregion

        void Awake()
        {
            PlayerPrefsLoad();
            SetButtonsAnalytics();
        }

        private void SetButtonsAnalytics()
        {
            // An unassigned button throws when its listener is added; the exception is logged and
            // the buttons after it in this list stay unwired.
            try
            {
                PlayGameMM.onClick.AddListener(() =>
                {
                    // Each listener logs a Flurry event whose parameter dictionary uses the event
                    // name as both key and value.
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Tap Play Game MM", new Dictionary<string, string> { { "Tap Play Game MM", "Tap Play Game MM" } });
                });

                MoreAppsMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Tap More Games MM", new Dictionary<string, string> { { "Tap More Games MM", "Tap More Games MM" } });
                });

                RateGameMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Tap Rate App MM", new Dictionary<string, string> { { "Tap Rate App MM", "Tap Rate App MM" } });
                });

                CrossPromoMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Tap Crosspromo MM", new Dictionary<string, string> { { "Tap Crosspromo MM", "Tap Crosspromo MM" } });
                });

                YoutubeMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Tap YouTube MM", new Dictionary<string, string> { { "Tap YouTube MM", "Tap YouTube MM" } });
                });

                MissionsModeMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Start Mode Missions", new Dictionary<string, string> { { "Start Mode Missions", "Start Mode Missions" } });
                });

                FreePlayModeMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Start Mode Free play", new Dictionary<string, string> { { "Start Mode Free play", "Start Mode Free play" } });
                });

                MultiplayerModeMM.onClick.AddListener(() =>
                {
                    Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent("Start Mode Multiplayer", new Dictionary<string, string> { { "Start Mode Multiplayer", "Start Mode Multiplayer" } });
                });
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        public void SaveSoundValue()
        {
            PlayerPrefs.SetFloat("sound", soundSlider.value);
        }

        public void SetControlType(int n)
        {
            controlType = n;

            for (int i = 0; i < controlTypeImage.Length; i++)
            {
                // All images are dimmed to 25 percent alpha, then only the selected one is shown
                // fully; n must be a valid index into controlTypeImage.
                controlTypeImage[i].color = new Color(1, 1, 1, 0.25f);
            }

            controlTypeImage[controlType].color = new Color(1, 1, 1, 1);

            PlayerPrefs.SetInt("controlType", controlType);
        }

        public void MissionsMode()
        {
            // MissionManager.Awake reads this flag as missionMode; both modes load the scene at
            // build index 1.
            PlayerPrefs.SetInt("MissionsMode", 1);
            SceneManager.LoadScene(1);
        }

        public void FreeMode()
        {
            PlayerPrefs.SetInt("MissionsMode", 0);
            SceneManager.LoadScene(1);
        }

        public void MultiplayerMode()
        {
        }
    }
}
