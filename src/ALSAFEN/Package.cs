/*
 * Backs a package button from its saved progress alone, without word data. On each enable it picks
 * language-specific labels from the GameObject name, then shows the button as locked or open. When
 * open, it reads the saved progress under levelsLabel and shows the star total out of 15. Labels
 * must be set before LoadData, because levelsLabel is the key LoadData reads.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
    public class Package : MonoBehaviour
    {
        private GameManager gameManager;
        /// <summary>
        /// Save records read by LoadData. They stay null while the package remains locked.
        /// </summary>
        private LevelStatus[] levelStatus;

        /// <summary>
        /// When true, the package opens regardless of the flag saved under packageLabel.
        /// </summary>
        public bool packageIsUnlocked;

        [Header("UI")]
        public Button button;
        public GameObject scoreBg;
        public GameObject lockIcon;
        public Text scoreTxt;

        /// <summary>
        /// PlayerPrefs key of an int flag. A nonzero value opens the package when packageIsUnlocked
        /// is false, and an unset key means locked.
        /// </summary>
        public string packageLabel;
        /// <summary>
        /// PlayerPrefs key for the saved progress string. It may be replaced by
        /// SetLanguageForLevelVariables.
        /// </summary>
        public string levelsLabel;
        public string InGameLabel;

        [Header("Setup Level")]
        public LevelContent[] levelContents;

        void Start()
        {
            gameManager = GameManager.Instance;
        }

        /// <summary>
        /// Matches transform.name exactly against eight names. Language 1 sets both labels to the
        /// name itself, and language 2 sets them to a fixed alternative. Unmatched names, or a
        /// language other than 1 or 2, keep the inspector values. Because levelsLabel keys the
        /// progress save, the same package keeps separate progress in each language.
        /// </summary>
        private void SetLanguageForLevelVariables()
        {
            if (transform.name == "Animals")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Animals";
                    InGameLabel = "Animals";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Animaux";
                    InGameLabel = "Animaux";
                }
            }
            if (transform.name == "Music")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Music";
                    InGameLabel = "Music";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "La musique";
                    InGameLabel = "La musique";
                }
            }
            if (transform.name == "Red '__'")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Red '__'";
                    InGameLabel = "Red '__'";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Rouge '__'";
                    InGameLabel = "Rouge '__'";
                }
            }
            if (transform.name == "Foods")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Foods";
                    InGameLabel = "Foods";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Nourriture";
                    InGameLabel = "Nourriture";
                }
            }

            if (transform.name == "Home")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Home";
                    InGameLabel = "Home";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Accueil";
                    InGameLabel = "Accueil";
                }
            }
            if (transform.name == "Exercise")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Exercise";
                    InGameLabel = "Exercise";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Exercice";
                    InGameLabel = "Exercice";
                }
            }
            if (transform.name == "Beach")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Beach";
                    InGameLabel = "Beach";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Plage";
                    InGameLabel = "Plage";
                }
            }
            if (transform.name == "Water")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "Water";
                    InGameLabel = "Water";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "Eau";
                    InGameLabel = "Eau";
                }
            }
        }

        /// <summary>
        /// The labels are set before saved progress is read, so it uses the current language's
        /// label.
        /// </summary>
        void OnEnable()
        {
            SetLanguageForLevelVariables();

            // Open comes from the inspector flag or from a nonzero int stored under packageLabel,
            // which reads as 0 when unset.
            if (!packageIsUnlocked)
            {
                if (PlayerPrefs.GetInt(packageLabel, 0) == 0)
                {
                    // Locked case: the button is disabled, the score hidden and the lock shown,
                    // and LoadData is skipped.
                    button.interactable = false;
                    scoreBg.SetActive(false);
                    lockIcon.SetActive(true);
                }
                else
                {
                    button.interactable = true;
                    scoreBg.SetActive(true);
                    lockIcon.SetActive(false);
                    LoadData();
                }
            }
            else
            {
                button.interactable = true;
                scoreBg.SetActive(true);
                lockIcon.SetActive(false);
                LoadData();
            }
        }

        private void LoadData()
        {
            // An empty string means nothing is saved yet under the current levelsLabel.
            string data = PlayerPrefs.GetString(levelsLabel, string.Empty);
            if (data == string.Empty)
            {
                // Five levels with only the first unlocked, held in memory and not saved here.
                levelStatus = new LevelStatus[5];
                levelStatus[0] = new LevelStatus(1);
                levelStatus[1] = new LevelStatus(0);
                levelStatus[2] = new LevelStatus(0);
                levelStatus[3] = new LevelStatus(0);
                levelStatus[4] = new LevelStatus(0);
                scoreTxt.text = "0/15";
            }
            else
            {
                // The score below indexes five records, so the saved array needs at least five.
                levelStatus = JsonHelper.FromJson<LevelStatus>(data);

                // A rating of 4 counts as 3. Example: stars 4, 4, 1, 0, 0 give 3 + 3 + 1 + 0 + 0 =
                // 7, shown as "7/15".
                int score = ((levelStatus[0].starNumber == 4) ? 3 : levelStatus[0].starNumber)
                            + ((levelStatus[1].starNumber == 4) ? 3 : levelStatus[1].starNumber)
                            + ((levelStatus[2].starNumber == 4) ? 3 : levelStatus[2].starNumber)
                            + ((levelStatus[3].starNumber == 4) ? 3 : levelStatus[3].starNumber)
                            + ((levelStatus[4].starNumber == 4) ? 3 : levelStatus[4].starNumber);
                scoreTxt.text = score + "/15";
            }
        }

        public void PackageButton_Onclick()
        {
        }
    }
}
