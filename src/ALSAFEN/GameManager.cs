/*
 * Runs the whole game loop as a single scene-wide manager: menu navigation, saved settings, level
 * selection, word-finding play, scoring and the coin balance. Awake claims the static Instance and
 * writes first-launch defaults, and Start then restores settings, language and coins from
 * PlayerPrefs. A package click hands in the level data, which is kept for the rest of the session.
 * LevelStart splits the level text into target words for the level generator, and each drawn
 * string comes back through CheckResults. When every word is found, the Finishing coroutine grades
 * the run, unlocks the next level and saves progress as JSON, while EndGame and isCalculating
 * block the navigation buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameToolkit.Localization;
using System;

namespace ALSAFEN
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// When true, Awake still marks the game as launched but skips the default language,
        /// country and starting coins.
        /// </summary>
        private static bool debugMode = false;

        /// <summary>
        /// Set only by the first Awake that finds it null; a later GameManager leaves it unchanged
        /// and is not destroyed here.
        /// </summary>
        public static GameManager Instance { get; private set; }

        /// <summary>
        /// PlayerPrefs key for the first-launch flag; GetInt returns 0 while the key is missing,
        /// which is how a first launch is detected.
        /// </summary>
        private static string isFirstTime = "Launched";


        /// <summary>
        /// Raised by CheckResults with the matched word. A match is only counted while at least one
        /// listener is attached.
        /// </summary>
        public delegate void ShowResults(string str);
        public event ShowResults OnShowResults;

        /// <summary>
        /// HintBtn_Onclick charges coins only when this event has a listener.
        /// </summary>
        public delegate void Hint();
        public event Hint OnHint;

        /// <summary>
        /// A listener returns true when it took back a found word, and UndoBtn_Onclick then lowers
        /// resultNumber by one.
        /// </summary>
        public delegate bool Undo();
        public event Undo OnUndo;

        [Header("UI")]
        public GameObject homeUI;
        public GameObject LocaliztionUI;
        public GameObject settingsUI;
        public GameObject packageUI;
        public GameObject packageLevelsUI;
        public GameObject lowestTierInGameUI;
        public GameObject highestTierInGameUI;
        public GameObject fadeImgUI;
        public GameObject resultBoardUI;
        public Text packageLable;
        public Text levelsLabel;
        public Text InGameLabel;

        [Space]
        public GameObject playButton1;
        public GameObject playButton2;
        public GameObject bg1Check;
        public GameObject bg2Check;

        [Space]
        public Animation[] victoryNotification;
        private Animation lastVictoryNotification = null;

        [Space]
        public LevelScript[] levels;

        [Space]
        public GameObject menuBackground;
        public GameObject inGameBackground;
        public SpriteRenderer menuBackgroundSpr;
        public Sprite homeTile_1;
        public Sprite homeTile_2;

        [Space]
        public Image BGMIcon;
        public GameObject BGMCheck;
        public Sprite BGMOn;
        public Sprite BGMOff;
        public Image SFXIcon;
        public GameObject SFXCheck;
        public Sprite SFXOn;
        public Sprite SFXOff;

        /// <summary>
        /// The level's words joined by single spaces; LevelStart and ResetBtn_Onclick both split it
        /// on ' ' to get contentParagraphs.
        /// </summary>
        public string currentContent;
        public Text inGameTranslationLabel;

        //In Game
        [Header("In Game")]
        public CURRENTGROUP currentGroup = CURRENTGROUP.G_3;
        public LevelGenerator levelGenerator;

        [Space(10)]
        public Text drawingStringTxt, qualityTxt;
        public GameObject emptyStar1, emptyStar2, bigEmptyStar2, emptyStar3;
        public GameObject resultStar1, resultStar2, resultBigStar2, resultStar3;
        public Text moveTxt, previousRecordTxt;

        [Header("Packages")]
        public Packages[] packagesArray;

        /// <summary>
        /// Target words of the running level; the level ends when resultNumber equals its Length.
        /// </summary>
        private string[] contentParagraphs;
        /// <summary>
        /// moveNumber counts attempts and resultNumber counts found words; the gap between them
        /// sets the star grade in Finishing.
        /// </summary>
        private int moveNumber = 0, resultNumber = 0;
        /// <summary>
        /// Counts finished levels since the last interstitial; Finishing shows an ad when it
        /// reaches 3 and starts again from 0.
        /// </summary>
        public int showMyAds = 0;
        /// <summary>
        /// One-based level index, so levelStatusNew[levelNumber - 1] is the current level and
        /// levelStatusNew[levelNumber] is the next one.
        /// </summary>
        private int levelNumber;
        /// <summary>
        /// True from the moment the last word is found until ResetGame or NextBtn2_Onclick clears
        /// it; while true, the in-level buttons do nothing.
        /// </summary>
        public bool EndGame { get; set; }
        /// <summary>
        /// Mirrors the "BGM" and "SFX" prefs: 1 means on and 0 means off. Every click sound in the
        /// class checks SFXStatus first.
        /// </summary>
        public int BGMStatus { get; private set; }
        public int SFXStatus { get; private set; }
        /// <summary>
        /// Arrays from the last OnPackageButtonClicked call, kept so the level list can be rebuilt
        /// and so Finishing can update and save progress.
        /// </summary>
        private LevelStatus_Json[] levelStatusNew;
        private List<LevelContent_Json> levelContentsNew;
        private List<LevelTranslation_Json> levelTranslationNew;

        private LevelDataJson[] LevelData_Json;


        public GameObject LocalizationBtn;
        public Sprite[] Flags;
        public Transform[] CheckBoxes_CountrySelection;


        public       GameObject inGameCoins;
        public       GameObject homeCoins;


        /// <summary>
        /// firstTimeCoins is granted once on first launch. rewardedCoins is both the reward for
        /// finishing a level and the price of a hint. totalCoins mirrors the "coins" pref.
        /// </summary>
        public int firstTimeCoins;
        public int rewardedCoins;
        public int totalCoins;

        /// <summary>
        /// Runs before Start, so Instance exists before other objects' Start methods use it.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;

                //Check if is first time way launched
                if (PlayerPrefs.GetInt(isFirstTime) == 0)
                {
                    // Marked before the defaults are written, so the first-launch branch runs at
                    // most once per saved profile.
                    PlayerPrefs.SetInt(isFirstTime, 1);

                    if (debugMode == false)
                    {
                        Debug.Log("rewardedCoins  2**** kelo" + rewardedCoins);
                        // Default country setting.
                        PlayerPrefs.SetInt("LannguageSelected", 2);
                        PlayerPrefs.SetInt("CountrySelected", 2);
                        Debug.Log("LannguageSelected :" + PlayerPrefs.GetInt("LannguageSelected"));
                        Debug.Log("CountrySelected :" + PlayerPrefs.GetInt("CountrySelected"));
                        // Adds to whatever totalCoins holds at this point and saves it; Start's
                        // UpdateCoins then reloads the balance from the saved "coins" value. For
                        // example, with totalCoins 0 and firstTimeCoins 100, 100 is stored and
                        // shown.
                        AddCoins(firstTimeCoins); 
                    }
                }


                // Runs on every launch of the first instance and writes any pending prefs,
                // including the defaults above.
                PlayerPrefs.Save();

            }
        }

        /// <summary>
        /// CheckSetup may start menu music, so SoundManager.Instance must already be set.
        /// UpdateCoins runs last and replaces the in-memory balance with the saved one.
        /// </summary>
        private void Start()
        {
            CheckSetup();
            levelGenerator.InitEssentialArrays();
            SetCurrentCountry();
            SetCurrentLanguage();
            UpdateCoins();
            showMyAds = 0;
        }

        /// <summary>
        /// Only values 1 and 2 are handled; any other stored value leaves the flag sprite and
        /// checkboxes as the scene has them.
        /// </summary>
        private void SetCurrentCountry()
        {
            //English
            if (PlayerPrefs.GetInt("CountrySelected") == 1)
            {
                LocalizationBtn.GetComponent<Image>().sprite = Flags[0];
                SetCheckBoxesCountrySelected(true, false);
            }
            //Spanish
            else if (PlayerPrefs.GetInt("CountrySelected") == 2)
            {
                LocalizationBtn.GetComponent<Image>().sprite = Flags[1];
                SetCheckBoxesCountrySelected(false, true);
            }
        }

        /// <summary>
        /// Sets the localization language and renames the package levels to match. Finishing later
        /// compares those names with levelsLabel.text, so the two must agree.
        /// </summary>
        private void SetCurrentLanguage()
        {
            //English
            if (PlayerPrefs.GetInt("LannguageSelected") == 1)
            {
                Localization.Instance.CurrentLanguage = SystemLanguage.English;
                SetLevelsLabel(PlayerPrefs.GetInt("LannguageSelected"));

            }
            //Spanish
            else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
            {
                Localization.Instance.CurrentLanguage = SystemLanguage.Spanish;
                SetLevelsLabel(PlayerPrefs.GetInt("LannguageSelected"));
            }
        }

        /// <summary>
        /// Missing keys default to 1, so a fresh install starts with background 1, music on and
        /// effects on. Only the chosen play button and check mark are switched on here; the other
        /// pair keeps its scene state.
        /// </summary>
        private void CheckSetup()
        {
            if (PlayerPrefs.GetInt("Background", 1) == 1)
            {
                playButton1.SetActive(true);
                bg1Check.SetActive(true);
            }
            else
            {
                playButton2.SetActive(true);
                bg2Check.SetActive(true);
            }


            if (PlayerPrefs.GetInt("BGM", 1) == 1)
            {
                BGMIcon.sprite = BGMOn;
                BGMCheck.SetActive(true);
                BGMStatus = 1;

                //Music
                SoundManager.Instance.menuBG.Play();
            }
            else
            {
                BGMIcon.sprite = BGMOff;
                BGMCheck.SetActive(false);
                BGMStatus = 0;
            }

            if (PlayerPrefs.GetInt("SFX", 1) == 1)
            {
                SFXIcon.sprite = SFXOn;
                SFXCheck.SetActive(true);
                SFXStatus = 1;
            }
            else
            {
                SFXIcon.sprite = SFXOff;
                SFXCheck.SetActive(false);
                SFXStatus = 0;
            }
        }
        /// <summary>
        /// Every button handler below follows the same pattern: it switches screens if needed and
        /// plays the click sound only when SFXStatus is 1.
        /// </summary>
        public void SettingsBtn_Onclick()
        {
            homeUI.SetActive(false);
            settingsUI.SetActive(true);

            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();

            }
        }

        /// <summary>
        /// MoreGameBtn_Onclick, ShopBtn_Onclick and EmailBtn_Onclick do nothing here beyond the
        /// click sound.
        /// </summary>
        public void MoreGameBtn_Onclick()
        {
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        public void ShopBtn_Onclick()
        {
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        public void EmailBtn_Onclick()
        {
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Index 0 is the check for country value 1 and index 1 the check for value 2, matching the
        /// Flags indices used by the callers.
        /// </summary>
        private void SetCheckBoxesCountrySelected(bool value1, bool value2)
        {
            CheckBoxes_CountrySelection[0].gameObject.SetActive(value1);
            CheckBoxes_CountrySelection[1].gameObject.SetActive(value2);
        }
        /// <summary>
        /// Opens the language screen in place of the home screen; BackToHomeButton_Onclick closes
        /// it again.
        /// </summary>
        public void LocalizeBtn_Onclick()
        {
            homeUI.SetActive(false);
            LocaliztionUI.SetActive(true);
            Debug.Log("LocalizeBtn_Onclick");
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Stores language and country value 2, the same pair Awake writes on first launch, and
        /// updates the label names, flag and checkboxes to match. The prefs are not flushed here;
        /// the next PlayerPrefs.Save elsewhere writes them.
        /// </summary>
        public void FrenchBtn_Onclick()
        {
            Localization.Instance.CurrentLanguage = SystemLanguage.Spanish;
            PlayerPrefs.SetInt("LannguageSelected", 2);
            PlayerPrefs.SetInt("CountrySelected", 2);
            var lan = PlayerPrefs.GetInt("LannguageSelected");
            SetLevelsLabel(lan);
            LocalizationBtn.GetComponent<Image>().sprite = Flags[1];
            SetCheckBoxesCountrySelected(false, true);
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Counterpart of FrenchBtn_Onclick for value 1, which SetCurrentLanguage maps to English
        /// and SetCurrentCountry to Flags[0].
        /// </summary>
        public void EnglishBtn_Onclick()
        {
            Debug.Log("EnglishBtn_Onclick");
            Localization.Instance.CurrentLanguage = SystemLanguage.English;
            PlayerPrefs.SetInt("LannguageSelected", 1);
            PlayerPrefs.SetInt("CountrySelected", 1);
            var lan = PlayerPrefs.GetInt("LannguageSelected");
            SetLevelsLabel(lan);
            LocalizationBtn.GetComponent<Image>().sprite = Flags[0];
            SetCheckBoxesCountrySelected(true, false);
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Overwrites package level names in place, so package 0 needs at least three levels and
        /// package 1 at least four, or an index exception is thrown. Values other than 1 and 2
        /// leave the names unchanged.
        /// </summary>
        void SetLevelsLabel(int number)
        {
            if (number == 1)
            {
                // Animals
                packagesArray[0].packageLevels[0].name = "ANIMALS";
                packagesArray[0].packageLevels[1].name = "FRUITS AND VEGETABLES";
                packagesArray[0].packageLevels[2].name = "BODY";
                packagesArray[1].packageLevels[0].name = "FACE";
                packagesArray[1].packageLevels[1].name = "ORGANS";
                packagesArray[1].packageLevels[2].name = "COLORS";
                packagesArray[1].packageLevels[3].name = "KITCHEN";

            }
            else if (number == 2)
            {
                packagesArray[0].packageLevels[0].name = "ANIMAUX";
                packagesArray[0].packageLevels[1].name = "FRUITS ET LÉGUMES";
                packagesArray[0].packageLevels[2].name = "CORPS";
                packagesArray[1].packageLevels[0].name = "VISAGE";
                packagesArray[1].packageLevels[1].name = "ORGANES";
                packagesArray[1].packageLevels[2].name = "COULEURS";
                packagesArray[1].packageLevels[3].name = "CUISINE";
            }
        }



        public void GameCenterBtn_Onclick()
        {
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// The toggle reads the check mark's active state rather than BGMStatus, and it saves at
        /// once. Turning music on always starts the menu track and stops the in-game track, even
        /// during a level.
        /// </summary>
        public void BGMButton_Onclick()
        {
            if (BGMCheck.activeInHierarchy == true)
            {
                PlayerPrefs.SetInt("BGM", 0);
                PlayerPrefs.Save();
                BGMIcon.sprite = BGMOff;
                BGMCheck.SetActive(false);
                BGMStatus = 0;
                SoundManager.Instance.menuBG.Stop();
                SoundManager.Instance.ingameBG.Stop();
            }
            else
            {
                PlayerPrefs.SetInt("BGM", 1);
                PlayerPrefs.Save();
                BGMIcon.sprite = BGMOn;
                BGMCheck.SetActive(true);
                BGMStatus = 1;

                SoundManager.Instance.menuBG.Play();
                SoundManager.Instance.ingameBG.Stop();
            }
            // With effects on, this block also stops the in-game track after the click.
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
                SoundManager.Instance.ingameBG.Stop();

            }
        }

        /// <summary>
        /// Saves nothing explicitly. The click plays only when effects end up on, so switching them
        /// on is audible and switching them off is silent.
        /// </summary>
        public void SFXButton_Onclick()
        {
            if (SFXCheck.activeInHierarchy == true)
            {
                PlayerPrefs.SetInt("SFX", 0);
                SFXIcon.sprite = SFXOff;
                SFXCheck.SetActive(false);
                SFXStatus = 0;

            }
            else
            {
                PlayerPrefs.SetInt("SFX", 1);
                SFXIcon.sprite = SFXOn;
                SFXCheck.SetActive(true);
                SFXStatus = 1;
            }
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();

            }
        }

        /// <summary>
        /// The raw type is stored, but any value other than 1 is shown as background 2. CheckSetup
        /// reads it back the same way on the next launch.
        /// </summary>
        public void BackgroundButton_Onclick(int type)
        {
            PlayerPrefs.SetInt("Background", type);

            if (type == 1)
            {
                playButton1.SetActive(true);
                playButton2.SetActive(false);
                bg1Check.SetActive(true);
                bg2Check.SetActive(false);

            }
            else
            {
                playButton1.SetActive(false);
                playButton2.SetActive(true);
                bg1Check.SetActive(false);
                bg2Check.SetActive(true);
            }
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        public void PlayButton_Onclick()
        {
            homeUI.SetActive(false);
            packageUI.SetActive(true);
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnPlay.Play();
            }
        }

        /// <summary>
        /// Closes every menu screen that can lead home and shows an interstitial ad on each return.
        /// </summary>
        public void BackToHomeButton_Onclick()
        {
            homeUI.SetActive(true);
            settingsUI.SetActive(false);
            LocaliztionUI.SetActive(false);
            packageUI.SetActive(false);
            CharboostAdController.instance.ShowInterstitialAds();

            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Also used by BackToLevelButton_Onclick to rebuild the level buttons from the stored
        /// arrays. levels, levelContents and levelTranslationContents must each have at least
        /// levelStatus.Length entries.
        /// </summary>
        public void OnPackageButtonClicked(string packageLabel, string levelsLabel, string InGameLabel, LevelStatus_Json[] levelStatus, List<LevelContent_Json> levelContents, List<LevelTranslation_Json> levelTranslationContents)
        {
            packageUI.SetActive(false);
            packageLevelsUI.SetActive(true);
            this.packageLable.text = packageLabel;
            this.levelsLabel.text = levelsLabel;
            this.InGameLabel.text = levelsLabel;

            // Each level button gets its lock state, best stars, word group and texts from the
            // entry with the same index.
            int length = levelStatus.Length;
            for (int i = 0; i < length; i++)
            {
                levels[i].SetUp(levelStatus[i].unlock, levelStatus[i].starNumber,
                    levelContents[i].Length, levelContents[i].content, levelTranslationContents[i].Length, levelTranslationContents[i].content);
            }

            // The arrays are kept by reference, so the changes Finishing makes to levelStatusNew
            // entries show up the next time this method rebuilds the list.
            levelStatusNew = levelStatus;
            levelContentsNew = levelContents;
            levelTranslationNew = levelTranslationContents;
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        public void BackToPackageButton_Onclick()
        {
            packageLevelsUI.SetActive(false);
            packageUI.SetActive(true);
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// length is cast straight to CURRENTGROUP, so it must be a value that enum defines. level
        /// is one-based, as used by Finishing and NextBtn_Onclick.
        /// </summary>
        public void LevelStart(int length, string content, int level, string translationContent, int translationContentLength)
        {
            packageLevelsUI.SetActive(false);
            lowestTierInGameUI.SetActive(true);
            highestTierInGameUI.SetActive(true);
            menuBackground.SetActive(false);
            inGameBackground.SetActive(true);

            levelNumber = level;
            currentGroup = (CURRENTGROUP)length;
            currentContent = content;

            // The translation label is set only for language values 1 and 2; otherwise it keeps
            // its previous text.
            if (PlayerPrefs.GetInt("LannguageSelected") == 1)
            {
                inGameTranslationLabel.text = "FRENCH : " + translationContent;
            }

            if (PlayerPrefs.GetInt("LannguageSelected") == 2)
            {
                inGameTranslationLabel.text = "ENGLISH : " + translationContent;
            }

            //Xac dinh string can tim thong qua : contentParagraphs
            contentParagraphs = currentContent.Split(' ');
            //Tao 12 object #drawings, gan vao 12 diem, move
            levelGenerator.InitLevel(currentGroup, currentContent, contentParagraphs);

            // Swaps to the in-game track only when music is on, so a muted player hears nothing.
            if (BGMStatus == 1)
            {
                SoundManager.Instance.menuBG.Stop();
                SoundManager.Instance.ingameBG.Play();

            }
            if (SFXStatus == 1)
            {
                SoundManager.Instance.btnClick.Play();
            }
        }

        /// <summary>
        /// Does nothing while EndGame is true, which is why LevelBtn_Onclick resets the game first.
        /// The counters are cleared before the level is closed, and the list is then rebuilt to
        /// show any new unlocks and stars.
        /// </summary>
        public void BackToLevelButton_Onclick()
        {
            if (EndGame == false)
            {
                lowestTierInGameUI.SetActive(false);
                highestTierInGameUI.SetActive(false);
                packageLevelsUI.SetActive(true);
                inGameBackground.SetActive(false);
                menuBackground.SetActive(true);


                ResetGame();
                levelGenerator.CloseLevel();
                OnPackageButtonClicked(packageLable.text, levelsLabel.text, InGameLabel.text, levelStatusNew, levelContentsNew, levelTranslationNew);
            }
        }

        /// <summary>
        /// Called with each string the player draws. The search runs from the last word to the
        /// first and stops at the first equal word. For example, with "CAT DOG OX": "CAT" gives
        /// moves 1 and found 1, "CTA" gives moves 2 and no match, and "OX" gives moves 3 and found
        /// 2.
        /// </summary>
        public void CheckResults(string drawingString)
        {
            // Only drawings of 3 or more letters count as a move. Shorter strokes are free unless
            // they match a word below, which counts as a move like every found word.
            if (drawingString.Length >= 3)
            {
                moveNumber++;
            }

            bool correctGuessed = false;
            for (int i = contentParagraphs.Length - 1; i >= 0; i--)
            {
                if (drawingString == contentParagraphs[i])
                {
                    if (OnShowResults != null)
                    {
                        OnShowResults(drawingString);
                        resultNumber++;
                        if (drawingString.Length < 3)
                        {
                            moveNumber++;
                        }
                        correctGuessed = true;
                    }
                    break;
                }
            }

            // A drawing that matches no word, or matches with no listener attached, plays the
            // wrong-answer sound.
            if (!correctGuessed)
            {
                if (SFXStatus == 1)
                {
                    SoundManager.Instance.sfxWrongAnswer.Play();
                }
            }
            else
            {
                if (SFXStatus == 1)
                {
                    SoundManager.Instance.sfxWordlistComplete.Play();
                }
            }

            // Completion grants rewardedCoins at once; the grading runs after it in the coroutine.
            if (resultNumber == contentParagraphs.Length)
            {
                EndGame = true;
                Debug.Log("rewardedCoins **** kelo" + rewardedCoins);
                AddCoins(rewardedCoins);

                StartCoroutine(Finishing());
            }
        }

        /// <summary>
        /// Timeline: wait 1 s, show a random victory notification, wait 1 s, play its disappear
        /// clip, wait 1 s, then show the result board. isCalculating stays true for the whole run,
        /// so the result-board buttons ignore clicks until it ends.
        /// </summary>
        IEnumerator Finishing()
        {
            isCalculating = true;

            yield return new WaitForSeconds(1f);
            int length = victoryNotification.Length;
            int random = UnityEngine.Random.Range(0, length);

            // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length
            // - 1 can be picked; an empty array would throw here.
            lastVictoryNotification = victoryNotification[random]; //Get random notification
            lastVictoryNotification.gameObject.SetActive(true);

            if (SFXStatus == 1)
                SoundManager.Instance.sfxFontDown.Play();

            yield return new WaitForSeconds(1f);
            lastVictoryNotification.Play("victory_disappear");
            yield return new WaitForSeconds(1f);
            lastVictoryNotification.gameObject.SetActive(false);

            fadeImgUI.SetActive(true);
            resultBoardUI.SetActive(true);

            if (SFXStatus == 1)
                SoundManager.Instance.sfxGradeStar.Play();

            //Display level data
            moveTxt.text = moveNumber + "";

            if (PlayerPrefs.GetInt("LannguageSelected") == 1)
            {
                // The stored record is shown first and then replaced with this run's move count,
                // whether or not the new count is lower.
                previousRecordTxt.text = "Previous Record: " + levelStatusNew[levelNumber - 1].moveRecord;
            }
            if (PlayerPrefs.GetInt("LannguageSelected") == 2)
            {
                previousRecordTxt.text = "RÉCORD ANTERIOR:" + levelStatusNew[levelNumber - 1].moveRecord;
            }

            levelStatusNew[levelNumber - 1].moveRecord = moveNumber;

            //Display result animation
            emptyStar1.SetActive(true);
            emptyStar2.SetActive(true);
            bigEmptyStar2.SetActive(false);
            emptyStar3.SetActive(true);
            resultStar1.SetActive(false);
            resultStar2.SetActive(false);
            resultBigStar2.SetActive(false);
            resultStar3.SetActive(false);
            PrepareToShowResult();

            // Grade from extra moves: moves equal to found words gives 4 (perfect), one extra
            // gives 3, two extra gives 2, and anything else stays at 1. For example, 5 words found
            // in 6 moves gives 3.
            int starNumber = 1;

            yield return new WaitForSeconds(.5f);
            // Counts every completed level; the third one shows an interstitial and the count
            // starts again from 0.
            showMyAds++;
            Debug.Log("showMyAds ***** kelo" + showMyAds);
            if (showMyAds == 3)
            {
                CharboostAdController.instance.ShowInterstitialAds();
                showMyAds = 0;
            }
            resultStar1.SetActive(true);
            if (moveNumber == resultNumber) //Perfect
            {
                starNumber = 4;
                yield return new WaitForSeconds(.5f);
                resultBigStar2.SetActive(true);
                yield return new WaitForSeconds(.5f);
                resultStar3.SetActive(true);
            }
            else if (moveNumber == resultNumber + 1) //Great
            {
                starNumber = 3;
                yield return new WaitForSeconds(.5f);
                resultStar2.SetActive(true);
                yield return new WaitForSeconds(.5f);
                resultStar3.SetActive(true);
            }
            else if (moveNumber == resultNumber + 2) //Good
            {
                starNumber = 2;
                yield return new WaitForSeconds(.5f);
                resultStar2.SetActive(true);
            }

            // The saved star count only ever rises, so a weaker replay keeps the better grade.
            if (levelStatusNew[levelNumber - 1].starNumber < starNumber)
            {
                levelStatusNew[levelNumber - 1].starNumber = starNumber;
            }
            Debug.Log(" dude number 1****: ");
            // Levels 1 to 4 unlock the one after them. Level 5 instead marks its entry in
            // packagesArray complete by matching the package and level labels.
            if (levelNumber < 5)
            {
                Debug.Log(" dude number 2****: ");
                levelStatusNew[levelNumber].unlock = 1; //Unlock next level
            }
            else
            {
                //Set to complete Package
                var length2 = packagesArray.Length;

                for (int index = 0; index < length2; index++)
                {
                    if (packageLable.text == packagesArray[index].packageLabel)
                    {
                        for (int i = 0; i < packagesArray[index].packageLevels.Length; i++)
                        {
                            if (levelsLabel.text == packagesArray[index].packageLevels[i].name)
                            {
                                packagesArray[index].packageLevels[i].completeStatus = 1;
                                break;
                            }
                        }
                        break;
                    }
                }

                //Set package complete
                int completeNumber = 0;
                for (int i = 0; i < length2; i++)
                {
                    if (packageLable.text == packagesArray[i].packageLabel)
                    {
                        for (int j = 0; j < packagesArray[i].packageLevels.Length; j++)
                        {
                            completeNumber += packagesArray[i].packageLevels[j].completeStatus;
                        }
                        break;
                    }
                }
            }

            //Save record infor
            string levelDataJson = JsonHelper.ToJson<LevelStatus_Json>(levelStatusNew);
            PlayerPrefs.SetString(levelsLabel.text, levelDataJson);
            PlayerPrefs.SetString(InGameLabel.text, levelDataJson);
            isCalculating = false;
        }
        /// <summary>
        /// Adds coins with no upper limit, saves at once and refreshes both coin labels. Negative
        /// values lower the balance.
        /// </summary>
        public void AddCoins(int coins)
        {
            totalCoins = totalCoins + coins;
            PlayerPrefs.SetInt("coins", totalCoins);
            PlayerPrefs.Save();
            inGameCoins.GetComponent<Text>().text = totalCoins + "";
            homeCoins.GetComponent<Text>().text = totalCoins + "";
        }

        /// <summary>
        /// At a balance of 0 or below it only clamps to 0 and saves nothing. Otherwise it subtracts
        /// and saves; for example, 25 minus 10 leaves 15. HintBtn_Onclick checks the balance first,
        /// so that path never goes below 0.
        /// </summary>
        void MinusCoins(int coins)
        {
            if (totalCoins <= 0)
            {
                totalCoins = 0;
            }
            else
            {
                totalCoins = totalCoins - coins;
                PlayerPrefs.SetInt("coins", totalCoins);
                PlayerPrefs.Save();
                inGameCoins.GetComponent<Text>().text = totalCoins + "";
                homeCoins.GetComponent<Text>().text = totalCoins + "";
            }
        }

        /// <summary>
        /// A missing "coins" key reads as 0.
        /// </summary>
        void UpdateCoins()
        {
            totalCoins = PlayerPrefs.GetInt("coins");
            inGameCoins.GetComponent<Text>().text = totalCoins + "";
            homeCoins.GetComponent<Text>().text = totalCoins + "";
        }

        /// <summary>
        /// Uses the same move thresholds as Finishing, but two extra moves and anything worse both
        /// show "GOOD". A perfect run swaps the small second empty star for the big one.
        /// </summary>
        void PrepareToShowResult()
        {
            if (moveNumber == resultNumber) //Perfect
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    qualityTxt.text = "PERFECT!";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    qualityTxt.text = "¡Perfecto!";
                }

                emptyStar2.SetActive(false);
                bigEmptyStar2.SetActive(true);
            }
            else if (moveNumber == resultNumber + 1) //Great
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    qualityTxt.text = "GREAT!";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    qualityTxt.text = "¡ESTUPENDO!";
                }
            }
            else
            {

                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    qualityTxt.text = "GOOD!";
                }

                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    qualityTxt.text = "¡BUENO!";
                }
            }
        }

        /// <summary>
        /// Only runs while EndGame is false, which NextBtn2_Onclick arranges. The next level is
        /// opened only if its entry is unlocked; otherwise, and after level 5, the player returns
        /// to the level list.
        /// </summary>
        public void NextBtn_Onclick()
        {
            if (EndGame == false)
            {
                //go to next level
                if (levelNumber < 5)
                {
                    if (levelStatusNew[levelNumber].unlock == 1) //Check is next level unlocked?
                    {
                        //Reset for new level
                        ResetGame();

                        //Hien gia tri level : hien tai (phien ban moi nhat)
                        levels[levelNumber - 1].UpdateInformation(levelStatusNew[levelNumber - 1].unlock, levelStatusNew[levelNumber - 1].starNumber);

                        //Create new level
                        LevelStart(levelContentsNew[levelNumber].Length, levelContentsNew[levelNumber].content, levelNumber + 1, levelTranslationNew[levelNumber].content,
                        levelTranslationNew[levelNumber].Length);
                    }
                    else
                    {
                        LevelBtn_Onclick();
                    }
                }
                else //Cuoi cung
                {
                    //Hien gia tri level : hien tai (phien ban moi nhat)
                    levels[levelNumber - 1].UpdateInformation(levelStatusNew[levelNumber - 1].unlock, levelStatusNew[levelNumber - 1].starNumber);
                    LevelBtn_Onclick();
                }

                if (SFXStatus == 1)
                {
                    SoundManager.Instance.btnClick.Play();
                }
            }
        }

        /// <summary>
        /// A successful undo lowers resultNumber but not moveNumber, so undone words still count as
        /// spent moves for the grade.
        /// </summary>
        public void UndoBtn_Onclick()
        {
            if (EndGame == false)
            {
                if (OnUndo != null)
                {
                    if (OnUndo())
                    {
                        resultNumber--;
                    }
                }
                if (SFXStatus == 1)
                {
                    SoundManager.Instance.btnClick.Play();

                }
            }
        }

        /// <summary>
        /// Rebuilds the same level from currentContent with counters and undo history cleared.
        /// </summary>
        public void ResetBtn_Onclick()
        {
            if (EndGame == false)
            {
                //Reset data
                ResetGame();
                //Xac dinh string can tim thong qua : contentParagraphs
                contentParagraphs = currentContent.Split(' ');
                //tao 12 object #drawings, gan vao 12 diem, move
                levelGenerator.InitLevel(currentGroup, currentContent, contentParagraphs);

                if (SFXStatus == 1)
                {
                    SoundManager.Instance.btnClick.Play();

                }
            }
        }

        /// <summary>
        /// Only asks the ad controller for a rewarded video; no coins are added in this method.
        /// </summary>
        public void FreeBtn_Onclick()
        {
          CharboostAdController.instance.ShowRewardedVideoAds();
        }

        public void HintBtn_Onclick() //buy a word
        {

            // A hint is allowed while the balance covers its cost. It costs rewardedCoins, and it
            // is charged only when an OnHint listener exists.
            if (totalCoins >= rewardedCoins)
            {
                // The hint sound plays even when no listener is attached and nothing is charged.
                // For example, with rewardedCoins 10 and a balance of 25, a hint leaves 15.
                if (EndGame == false)
                {
                    if (OnHint != null)
                    {
                        OnHint();
                        MinusCoins(rewardedCoins);
                    }
                    if (SFXStatus == 1)
                    {
                        SoundManager.Instance.btnHint.Play();
                    }
                }

            }
        }

        /// <summary>
        /// Ignored while Finishing runs. ResetGame clears EndGame first, so the guard in
        /// BackToLevelButton_Onclick lets the return go ahead.
        /// </summary>
        public void LevelBtn_Onclick()
        {
            if (isCalculating == false)
            {
                ResetGame();
                BackToLevelButton_Onclick();
                if (SFXStatus == 1)
                {
                    SoundManager.Instance.btnClick.Play();

                }
            }
        }

        /// <summary>
        /// ResetGame runs first so EndGame is false and ResetBtn_Onclick's guard lets the level
        /// restart.
        /// </summary>
        public void ReplayBtn_Onclick()
        {
            if (isCalculating == false)
            {
                ResetGame();
                ResetBtn_Onclick();
            }
        }

        /// <summary>
        /// Clears EndGame so NextBtn_Onclick's guard passes; the full reset happens inside
        /// NextBtn_Onclick.
        /// </summary>
        public void NextBtn2_Onclick()
        {
            if (isCalculating == false)
            {
                EndGame = false;
                NextBtn_Onclick();
            }
        }

        /// <summary>
        /// Hides the result board, clears both gate flags and both counters, and drops the
        /// generator's undo history. Every restart, level change and return to the list goes
        /// through here.
        /// </summary>
        private void ResetGame()
        {
            fadeImgUI.SetActive(false);
            resultBoardUI.SetActive(false);
            isCalculating = false;
            EndGame = false;
            resultNumber = moveNumber = 0;
            levelGenerator.RemoveUndoActions();
        }
        /// <summary>
        /// True while Finishing is running; the result-board buttons check it so they cannot start
        /// a new level mid-grading.
        /// </summary>
        private bool isCalculating = false;
    }

    /// <summary>
    /// Set in the inspector. packageLabel is matched against the shown package label when a package
    /// is marked complete.
    /// </summary>
    [Serializable]
    public class Packages
    {
        public string packageLabel;
        public PackageLevels[] packageLevels;
    }

    /// <summary>
    /// name is overwritten by SetLevelsLabel when the language changes. completeStatus becomes 1
    /// when level 5 of that entry is finished.
    /// </summary>
    [Serializable]
    public class PackageLevels
    {
        public string name;
        [HideInInspector] public int completeStatus;
    }

    /// <summary>
    /// Unity's JsonUtility cannot read or write a bare top-level array, so these helpers wrap the
    /// array in an object with one Items field. For example, two entries are written as
    /// {"Items":[{...},{...}]}.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// Expects JSON in the Items wrapper form that ToJson writes; a plain JSON array does not
        /// fill Items.
        /// </summary>
        public static T[] FromJson<T>(string json)
        {
            Wrapper<T> wrapper = UnityEngine.JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(T[] array)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return UnityEngine.JsonUtility.ToJson(wrapper);
        }

        /// <summary>
        /// Same as ToJson above, with prettyPrint passed through for indented output.
        /// </summary>
        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return UnityEngine.JsonUtility.ToJson(wrapper, prettyPrint);
        }

        /// <summary>
        /// Serializable so JsonUtility can see Items; the field name Items becomes the JSON key.
        /// </summary>
        [Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }
}
