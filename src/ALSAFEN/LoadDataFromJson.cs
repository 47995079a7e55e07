/*
 * Backs one package button. Each time the object is enabled, it rebuilds this package's word list
 * from the word data held by SetUpSameCategoryWords and picks language-specific labels. If the
 * package is open, it also reads saved level progress and shows the star total. The word group is
 * chosen by matching this GameObject's tag against SetUpSameCategoryWords.Instance.Levels, and the
 * language comes from the PlayerPrefs int "LannguageSelected". A click passes the labels, the save
 * records and the two parallel word lists to GameManager, so it always sees whatever the latest
 * enable built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
    public class LoadDataFromJson : MonoBehaviour
    {
        /// <summary>
        /// Set in Start only while it is empty, so it keeps the first object whose Start runs.
        /// Later objects leave it unchanged and are not destroyed.
        /// </summary>
        public static LoadDataFromJson Instance { get; private set; }

        private static GameManager gameManager = null;
        private static SetUpSameCategoryWords setUpSameCategory;

        /// <summary>
        /// When true, the package is open regardless of the flag stored in PlayerPrefs under
        /// packageLabel.
        /// </summary>
        public bool packageIsUnlocked;

        [Header("UI")]
        public Button button;
        public GameObject scoreBg;
        public GameObject lockIcon;
        public Text scoreTxt;

        /// <summary>
        /// PlayerPrefs key of an int flag. A nonzero value opens the package when packageIsUnlocked
        /// is false, and an unset key reads as 0, which means locked.
        /// </summary>
        public string packageLabel;
        /// <summary>
        /// PlayerPrefs key for this package's saved level progress. SetLanguageForLevelVariables
        /// may replace the inspector value before LoadData reads it.
        /// </summary>
        public string levelsLabel;
        public string InGameLabel;

        /// <summary>
        /// Per-level save records filled by LoadData. LoadData runs only for an open package, so
        /// this stays null until the package has been open on some enable.
        /// </summary>
        private LevelStatus_Json[] levelStatusNew;

        public List<string> Levels = new List<string>();

        /// <summary>
        /// Appended to by ConstructWordsDatabase. ClearAllLists does not empty it.
        /// </summary>
        private List<WordsInfo> wordsData = new List<WordsInfo>();
        public GameObject levelGenerator;

        /// <summary>
        /// Scratch values reused for each word entry inside LoadLevelData's loops.
        /// </summary>
        private string content_Find;
        private int contentLength_Find;

        private string content_Translation;
        private int contentLength_Translation;

        /// <summary>
        /// Parallel lists: entry i of levelTranslationNew belongs to entry i of levelContentsNew,
        /// because LoadLevelData adds exactly one to each per word.
        /// </summary>
        [Header("Setup Level")]
        public List<LevelContent_Json> levelContentsNew = new List<LevelContent_Json>();

        public List<LevelTranslation_Json> levelTranslationNew = new List<LevelTranslation_Json>();

        /// <summary>
        /// Inspector-visible lists that none of the methods shown here read or fill.
        /// </summary>
        public List<string> JsonFilePath = new List<string>();
        public List<LevelDataJson> Level_Data = new List<LevelDataJson>();

        public static bool initScript;

        /// <summary>
        /// On the first activation this runs after OnEnable, so OnEnable reads
        /// SetUpSameCategoryWords.Instance directly rather than these static fields. The
        /// gameManager field must be set here before OnLevelButtonClicked can work.
        /// </summary>
        void Start()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            gameManager = GameManager.Instance;
            setUpSameCategory = SetUpSameCategoryWords.Instance;
        }

        /// <summary>
        /// Runs on every enable, so the word lists and labels are rebuilt each time the object
        /// becomes active and pick up a language change made in between.
        /// </summary>
        void OnEnable()
        {
            ReadJsonData();
            // Runs before LoadData, so the saved progress is read under the current language's
            // levelsLabel.
            SetLanguageForLevelVariables();

            if (!packageIsUnlocked)
            {
                // Locked case: the button is disabled, the score is hidden and LoadData is
                // skipped, so levelStatusNew keeps whatever it held before.
                if (PlayerPrefs.GetInt(packageLabel, 0) == 0)
                {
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

        /// <summary>
        /// Entry point for rebuilding the word lists; it only forwards to SetData.
        /// </summary>
        public void ReadJsonData()
        {
            SetData();
        }

        public void SetData()
        {
            // The two level lists are cleared first so a repeated enable does not append a second
            // copy of the words. ConstructWordsDatabase and LoadLevelData then fill separate
            // lists, so their relative order does not matter.
            ClearAllLists();
            ConstructWordsDatabase();
            LoadLevelData();
        }

        /// <summary>
        /// Clears all notables variables prepared to holds Json elements from ConstructWordsDatabase()
        /// </summary>
        public void ClearAllLists()
        {
            levelContentsNew.Clear();
            levelTranslationNew.Clear();
        }

        /// <summary>
        /// Appends each key of the word data's top-level object to Levels. Levels is not cleared
        /// first, so a second call adds the same keys again.
        /// </summary>
        public void GetLevelsInfo()
        {
            foreach (string keys in SetUpSameCategoryWords.Instance.DataFromJsonFile.Keys)
            {
                Levels.Add(keys);
            }
        }

        /// <summary>
        /// Creates and stores all words collections by level in the json file in a list
        /// </summary>
        public void ConstructWordsDatabase()
        {
            // The language is read on each call. An unset key gives 0, which matches neither
            // branch, so nothing is added.
            if (PlayerPrefs.GetInt("LannguageSelected") == 1)
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.Levels.Count; i++)
                {
                    for (var e = 0; e < SetUpSameCategoryWords.Instance.DataFromJsonFile[i].Count; e++)
                    {
                    }
                }
            }
            else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
            {
                // Walks the top-level entries of DataFromJsonFile by position, one for each name
                // in SetUpSameCategoryWords.Instance.Levels, and every word entry inside each of
                // them. The word data therefore needs at least as many top-level entries as Levels
                // has names.
                for (var i = 0; i < SetUpSameCategoryWords.Instance.Levels.Count; i++)
                {
                    for (var e = 0; e < SetUpSameCategoryWords.Instance.DataFromJsonFile[i].Count; e++)
                    {
                        // SpanishWord is taken as text, and SpanishWord_Length goes through
                        // LitJson's explicit int conversion, so that field must hold a JSON
                        // integer. The length is stored as given, not measured from the word.
                        wordsData.Add(new WordsInfo(
                        SetUpSameCategoryWords.Instance.DataFromJsonFile[i][e]["SpanishWord"].ToString(),
                        (int)SetUpSameCategoryWords.Instance.DataFromJsonFile[i][e]["SpanishWord_Length"]));
                    }
                }
            }
        }

        /// <summary>
        /// Creates Levels and populates with appropriate LevelData from json when tag(CurrentLevelTag) from button matches any category (i.e Level1, Level2, etc)
        /// </summary>
        public void LoadLevelData()
        {
            // The tag is compared with Levels[0], Levels[1] and so on in turn, and the first match
            // reads a fixed key: Level1 for position 0 up to Level7 for position 6. Example: a tag
            // equal to Levels[2] reads DataFromJsonFile["Level3"]. A tag that matches none of the
            // seven leaves both lists empty. Each comparison needs Levels to reach that position.
            if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[0])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level1"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        // Each word adds one content entry and one empty translation entry, which
                        // keeps the two lists the same length and aligned by index.
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level1"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level1"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[1])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level2"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level2"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level2"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[2])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level3"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level3"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level3"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[3])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level4"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level4"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level4"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[4])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level5"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level5"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level5"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[5])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level6"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level6"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level6"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
            else if (this.gameObject.tag == SetUpSameCategoryWords.Instance.Levels[6])
            {
                for (var i = 0; i < SetUpSameCategoryWords.Instance.DataFromJsonFile["Level7"].Count; i++)
                {
                    if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                    {
                    }
                    else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                    {
                        content_Find = SetUpSameCategoryWords.Instance.DataFromJsonFile["Level7"][i]["SpanishWord"].ToString();
                        contentLength_Find = (int)SetUpSameCategoryWords.Instance.DataFromJsonFile["Level7"][i]["SpanishWord_Length"];
                        levelContentsNew.Add(new LevelContent_Json(content_Find, contentLength_Find));
                        levelTranslationNew.Add(new LevelTranslation_Json(string.Empty, 0));
                    }
                }
            }
        }
        /// <summary>
        /// Passes the data built by the latest OnEnable and LoadData. It relies on gameManager,
        /// which is set in Start.
        /// </summary>
        public void OnLevelButtonClicked()
        {
            gameManager.OnPackageButtonClicked(packageLabel, levelsLabel, levelsLabel, levelStatusNew, levelContentsNew, levelTranslationNew);
        }

        /// <summary>
        /// Matches transform.name exactly, case included, against eight names. Language 1 sets both
        /// labels to the name itself, and language 2 sets them to a fixed alternative. A name
        /// outside the list, or a language other than 1 or 2, keeps the inspector values. Because
        /// levelsLabel keys the saved progress, each language keeps its own progress record for the
        /// same package.
        /// </summary>
        private void SetLanguageForLevelVariables()
        {
            if (transform.name == "ANIMALS")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "ANIMALS";
                    InGameLabel = "ANIMALS";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "ANIMALES";
                    InGameLabel = "ANIMALES";
                }
            }
            if (transform.name == "FRUITS AND VEGETABLES")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "FRUITS AND VEGETABLES";
                    InGameLabel = "FRUITS AND VEGETABLES";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "FRUTAS Y VERDURAS";
                    InGameLabel = "FRUTAS Y VERDURAS";
                }
            }
            if (transform.name == "BODY")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "BODY";
                    InGameLabel = "BODY";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "CUERPO HUMANO";
                    InGameLabel = "CUERPO HUMANO";
                }
            }
            if (transform.name == "FACE")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "FACE";
                    InGameLabel = "FACE";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "PLAYA";
                    InGameLabel = "PLAYA";
                }
            }

            if (transform.name == "ORGANS")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "ORGANS";
                    InGameLabel = "ORGANS";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "DEPORTES";
                    InGameLabel = "DEPORTES";
                }
            }
            if (transform.name == "COLORS")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "COLORS";
                    InGameLabel = "COLORS";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "MUSICA";
                    InGameLabel = "MUSICA";
                }
            }
            if (transform.name == "KITCHEN")
            {
                if (PlayerPrefs.GetInt("LannguageSelected") == 1)
                {
                    levelsLabel = "KITCHEN";
                    InGameLabel = "KITCHEN";
                }
                else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
                {
                    levelsLabel = "LITERATURA";
                    InGameLabel = "LITERATURA";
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
        private void LoadData()
        {
            // An empty result means no progress is saved under the current levelsLabel, which
            // includes the first enable in a newly chosen language.
            string data = PlayerPrefs.GetString(levelsLabel, string.Empty);
            if (data == string.Empty)
            {
                // Default layout of five levels with only the first unlocked. It is kept in memory
                // and not written back to PlayerPrefs here.
                levelStatusNew = new LevelStatus_Json[5];
                levelStatusNew[0] = new LevelStatus_Json(1);
                levelStatusNew[1] = new LevelStatus_Json(0);
                levelStatusNew[2] = new LevelStatus_Json(0);
                levelStatusNew[3] = new LevelStatus_Json(0);
                levelStatusNew[4] = new LevelStatus_Json(0);
                scoreTxt.text = "0/15";
            }
            else
            {
                // The score below indexes five records, so the saved array needs at least five.
                levelStatusNew = JsonHelper.FromJson<LevelStatus_Json>(data);

                // A rating of 4 counts as 3, so five levels rated 0 to 4 total at most 15.
                // Example: stars 3, 4, 2, 0, 0 give 3 + 3 + 2 + 0 + 0 = 8, shown as "8/15".
                int score = ((levelStatusNew[0].starNumber == 4) ? 3 : levelStatusNew[0].starNumber)
                            + ((levelStatusNew[1].starNumber == 4) ? 3 : levelStatusNew[1].starNumber)
                            + ((levelStatusNew[2].starNumber == 4) ? 3 : levelStatusNew[2].starNumber)
                            + ((levelStatusNew[3].starNumber == 4) ? 3 : levelStatusNew[3].starNumber)
                            + ((levelStatusNew[4].starNumber == 4) ? 3 : levelStatusNew[4].starNumber);
                scoreTxt.text = score + "/15";
            }
        }
    }
}
