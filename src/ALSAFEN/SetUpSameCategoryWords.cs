/*
 * Reads a JSON word file from the app's persistent data folder, sorts its Spanish words by letter
 * count and writes each word, letter by letter, into the word slots of a set of letter groups.
 * LoadSavedDataFromPersistentPath runs on every enable. It reads the file, parses it with LitJson
 * and calls SetData. SetData clears the per-length lists, records the top-level keys, fills the
 * lists while copying each word into its group slot, and then gives every slot its letter enum
 * values and sprites. The per-length lists and the assigned letter groups are shared state that is
 * rewritten on each load, and a static Instance points at the first component to wake.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using LitJson;
using System;

namespace ALSAFEN
{
    /// <summary>
    /// Holds one list per word length, 3 through 15 letters with spaces not counted.
    /// SetUpWordsSameCategoryData adds each word to the list that matches its count, so a word of 2
    /// or of 16 letters lands in none of them.
    /// </summary>
    [Serializable]
    public class WordsCategoryList_Json
    {
        public List<string> _3Words = new List<string>();
        public List<string> _4Words = new List<string>();
        public List<string> _7Words = new List<string>();
        public List<string> _5Words = new List<string>();
        public List<string> _6Words = new List<string>();
        public List<string> _8Words = new List<string>();
        public List<string> _9Words = new List<string>();
        public List<string> _10Words = new List<string>();
        public List<string> _11Words = new List<string>();
        public List<string> _12Words = new List<string>();
        public List<string> _13Words = new List<string>();
        public List<string> _14Words = new List<string>();
        public List<string> _15Words = new List<string>();
    }

    /// <summary>
    /// Wraps one word string; ConstructWordsDatabase creates one for each word read and appends it
    /// to wordsData.
    /// </summary>
    internal class WordsDataInfo
    {
        public WordsDataInfo(string wordToFind)
        {
            WordToFind = wordToFind;
        }

        public string WordToFind { get; set; }
    }

    public class SetUpSameCategoryWords : MonoBehaviour
    {
        /// <summary>
        /// Root parsed from the file. ConstructWordsDatabase treats it as an object whose values
        /// are arrays of entries, each carrying a "SpanishWord" field.
        /// </summary>
        public JsonData DataFromJsonFile;
        private string readDataFromJsonFile;
        /// <summary>
        /// One group per word length, reached by fixed indexes: 0 for 3 letters, 1 for 4, 2 for 7,
        /// 3 for 5, 4 for 6, then 5 to 12 for 8 to 15 letters. All 13 entries must be assigned
        /// before SetData runs, or indexing them throws.
        /// </summary>
        [SerializeField] private List<LetterGroups> letterGroupsNew;
        public List<string> JsonFilePath = new List<string>();
        private string content_Find;        
        /// <summary>
        /// Per-length word lists, emptied by ClearAllLists and refilled on every load.
        /// </summary>
        public WordsCategoryList_Json wordsCategoryList_Json = new WordsCategoryList_Json();
        /// <summary>
        /// Set by the first instance to wake; later instances leave it unchanged and stay alive.
        /// </summary>
        public static SetUpSameCategoryWords Instance { get; private set; }
        /// <summary>
        /// Top-level keys of the parsed file, in file order. Only its count is read when words are
        /// collected.
        /// </summary>
        public List<string> Levels = new List<string>();
        private List<WordsDataInfo> wordsData = new List<WordsDataInfo>();
        public List<string> Server_WordsData = new List<string>();
        [SerializeField] private LETTER alphabet;
        /// <summary>
        /// Indexed by alphabet position, 0 for A up to 25 for Z, so SetAlphabet needs all 26
        /// entries for any word that contains Z.
        /// </summary>
        public List<Sprite> alphabetsSprites;
        public List<int> Server_WordsLengthData = new List<int>();
        private string serverWord;
        private int serverWordLength;
        private string jsonFilePersistentPath;
        private string loadSaveData;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        /// <summary>
        /// Runs after Awake on the same object, and again each time the component is re-enabled, so
        /// the file is read and all slots are rewritten on every enable.
        /// </summary>
        private void OnEnable()
        {
            LoadSavedDataFromPersistentPath();
        }

        public void LoadSavedDataFromPersistentPath()
        {
            Debug.Log("jsonFilePersistentPath  ***** dev:" + jsonFilePersistentPath);
            // Reads a fixed file name under Application.persistentDataPath; the text comes back
            // with its line breaks removed.
            loadSaveData = LoadJsonFromFile(Application.persistentDataPath + "/SpanishWords.json");
            Debug.Log("loadSaveData  ***** dev:" + loadSaveData);
            // With no file there are no words to set up, and nothing is handed to the parser.
            if (loadSaveData == null)
            {
                return;
            }
            // JsonMapper.ToObject builds the JsonData tree that SetData reads through
            // DataFromJsonFile, so this assignment must come first.
            DataFromJsonFile = JsonMapper.ToObject(loadSaveData);            
            SetData();
        }

        /// <summary>
        /// Only forwards to LoadJsonAsExternalResource and returns its text or null.
        /// </summary>
        public string LoadJsonFromFile(string path)
        {
            Debug.Log("path LoadJsonFromFile  ***** dev:" + path);
            return LoadJsonAsExternalResource(path);
        }

        /// <summary>
        /// Returns null when no file exists at path, and otherwise the file's lines joined with
        /// nothing between them. JSON still parses after this, because line breaks only separate
        /// its tokens.
        /// </summary>
        public string LoadJsonAsExternalResource(string path)
        {
            Debug.Log("path LoadJsonAsExternalResource  ***** dev:" + path);
            if (!File.Exists(path))
            {
                return null;
            }

            using StreamReader sReader = new StreamReader(path);
            string response = string.Empty;
            while (!sReader.EndOfStream)
            {
                response += sReader.ReadLine();
            }
            Debug.Log(" response  ***** dev:" + response);
            return response;
        }

        /// <summary>
        /// The order matters. The lists are cleared so that a repeated load does not add each word
        /// twice. Levels is filled before ConstructWordsDatabase because that loop is bounded by
        /// Levels.Count. Letters are written last because they read the filled per-length lists.
        /// </summary>
        public void SetData()
        {
            ClearAllLists();            
            GetLevelsInfo();
            ConstructWordsDatabase();
            SetContentForEachCategory();
        }

        /// <summary>
        /// Empties Levels and the 13 per-length lists. The word slots in letterGroupsNew keep their
        /// old content and letters until later steps overwrite them, so slots beyond the new word
        /// count keep values from an earlier load.
        /// </summary>
        public void ClearAllLists()
        {
            Levels.Clear();
            wordsCategoryList_Json._3Words.Clear();
            wordsCategoryList_Json._4Words.Clear();
            wordsCategoryList_Json._5Words.Clear();
            wordsCategoryList_Json._6Words.Clear();
            wordsCategoryList_Json._7Words.Clear();
            wordsCategoryList_Json._8Words.Clear();
            wordsCategoryList_Json._9Words.Clear();
            wordsCategoryList_Json._10Words.Clear();
            wordsCategoryList_Json._11Words.Clear();
            wordsCategoryList_Json._12Words.Clear();
            wordsCategoryList_Json._13Words.Clear();
            wordsCategoryList_Json._14Words.Clear();
            wordsCategoryList_Json._15Words.Clear();
        }

        /// <summary>
        /// Appends every top-level key of the parsed object in order, so Levels.Count equals the
        /// number of levels in the file.
        /// </summary>
        public void GetLevelsInfo()
        {
            foreach (string key in DataFromJsonFile.Keys)
            {
                Levels.Add(key);
            }
        }

        /// <summary>
        /// Reads words only when the PlayerPrefs int stored under "LannguageSelected" is 2. With
        /// any other value, including the default 0 returned when the key is unset, the per-length
        /// lists stay empty.
        /// </summary>
        public void ConstructWordsDatabase()
        {
            if (PlayerPrefs.GetInt("LannguageSelected") == 1)
            {
            }
            else if (PlayerPrefs.GetInt("LannguageSelected") == 2)
            {
                string content;
                for (int i = 0; i < Levels.Count; i++)
                {
                    // DataFromJsonFile[i] reads the value of the i-th key by position, the same
                    // order recorded in Levels. Each value must be an array, and its Count gives
                    // the number of entries. Example: {"L1":[{"SpanishWord":"GATO"}]} gives Levels
                    // ["L1"] and one word, GATO.
                    for (int j = 0; j < DataFromJsonFile[i].Count; j++)
                    {                        
                        // ToString on a JsonData string returns its text, so the plain word is
                        // stored in wordsData and then sorted by length.
                        wordsData.Add(new WordsDataInfo(DataFromJsonFile[i][j]["SpanishWord"].ToString()));
                        content = DataFromJsonFile[i][j]["SpanishWord"].ToString();
                        SetUpWordsSameCategoryData(content);
                    }
                }
            }
        }

        /// <summary>
        /// Appends content to the list for its letter count, then recopies that whole list into the
        /// matching group's listOfWords, so slot i of a group holds the i-th word of that length
        /// found so far. Example: GATO counts 4, goes to _4Words and fills slot 0 of
        /// letterGroupsNew[1]. The group's listOfWords must have at least as many entries as there
        /// are words of that length, or the copy throws. A count outside 3 to 15 matches no branch,
        /// so the word stays only in wordsData.
        /// </summary>
        public void SetUpWordsSameCategoryData(string content)
        {
            int charsCount_inTheWord = CountCharsOfTheString(content);

            if (charsCount_inTheWord == 3)
            {
                wordsCategoryList_Json._3Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._3Words.Count; i++)
                {
                    letterGroupsNew[0].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._3Words[i];
                }
            }
            if (charsCount_inTheWord == 4)
            {
                wordsCategoryList_Json._4Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._4Words.Count; i++)
                {
                    letterGroupsNew[1].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._4Words[i];
                }
            }
            // Seven-letter words use group index 2, between the 4- and 5-letter groups, and
            // SetContentForEachCategory uses the same index for them.
            if (charsCount_inTheWord == 7)
            {
                wordsCategoryList_Json._7Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._7Words.Count; i++)
                {
                    letterGroupsNew[2].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._7Words[i];
                }
            }
            if (charsCount_inTheWord == 5)
            {
                wordsCategoryList_Json._5Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._5Words.Count; i++)
                {
                    letterGroupsNew[3].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._5Words[i];
                }
            }
            if (charsCount_inTheWord == 6)
            {
                wordsCategoryList_Json._6Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._6Words.Count; i++)
                {
                    letterGroupsNew[4].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._6Words[i];
                }
            }
            if (charsCount_inTheWord == 8)
            {
                wordsCategoryList_Json._8Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._8Words.Count; i++)
                {
                    letterGroupsNew[5].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._8Words[i];
                }
            }
            if (charsCount_inTheWord == 9)
            {
                wordsCategoryList_Json._9Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._9Words.Count; i++)
                {
                    letterGroupsNew[6].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._9Words[i];
                }
            }
            if (charsCount_inTheWord == 10)
            {
                wordsCategoryList_Json._10Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._10Words.Count; i++)
                {
                    letterGroupsNew[7].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._10Words[i];
                }
            }
            if (charsCount_inTheWord == 11)
            {
                wordsCategoryList_Json._11Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._11Words.Count; i++)
                {
                    letterGroupsNew[8].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._11Words[i];
                }
            }
            if (charsCount_inTheWord == 12)
            {
                wordsCategoryList_Json._12Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._12Words.Count; i++)
                {
                    letterGroupsNew[9].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._12Words[i];
                }
            }
            if (charsCount_inTheWord == 13)
            {
                wordsCategoryList_Json._13Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._13Words.Count; i++)
                {
                    letterGroupsNew[10].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._13Words[i];
                }
            }
            if (charsCount_inTheWord == 14)
            {
                wordsCategoryList_Json._14Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._14Words.Count; i++)
                {
                    letterGroupsNew[11].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._14Words[i];
                }
            }
            if (charsCount_inTheWord == 15)
            {
                wordsCategoryList_Json._15Words.Add(content);
                for (int i = 0; i < wordsCategoryList_Json._15Words.Count; i++)
                {
                    letterGroupsNew[12].wordsNumberInLevel.listOfWords[i].content = wordsCategoryList_Json._15Words[i];
                }
            }
        }

        /// <summary>
        /// Counts characters after removing plain spaces only, so "LA CASA" gives 6. Other
        /// whitespace and punctuation are still counted.
        /// </summary>
        private int CountCharsOfTheString(string content)
        {
            return content.Replace(" ", String.Empty).Length;
        }

        /// <summary>
        /// Walks each per-length list and passes the word, its slot index and the group index used
        /// when it was stored. The letters therefore go into the same slot that
        /// SetUpWordsSameCategoryData filled with the word's text.
        /// </summary>
        public void SetContentForEachCategory()
        {
            for (int i = 0; i < wordsCategoryList_Json._3Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._3Words[i], i, 0);
            }
            for (int i = 0; i < wordsCategoryList_Json._4Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._4Words[i], i, 1);
            }
            for (int i = 0; i < wordsCategoryList_Json._7Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._7Words[i], i, 2);
            }
            for (int i = 0; i < wordsCategoryList_Json._5Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._5Words[i], i, 3);
            }
            for (int i = 0; i < wordsCategoryList_Json._6Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._6Words[i], i, 4);
            }
            for (int i = 0; i < wordsCategoryList_Json._8Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._8Words[i], i, 5);
            }
            for (int i = 0; i < wordsCategoryList_Json._9Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._9Words[i], i, 6);
            }
            for (int i = 0; i < wordsCategoryList_Json._10Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._10Words[i], i, 7);
            }
            for (int i = 0; i < wordsCategoryList_Json._11Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._11Words[i], i, 8);
            }
            for (int i = 0; i < wordsCategoryList_Json._12Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._12Words[i], i, 9);
            }
            for (int i = 0; i < wordsCategoryList_Json._13Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._13Words[i], i, 10);
            }
            for (int i = 0; i < wordsCategoryList_Json._14Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._14Words[i], i, 11);
            }
            for (int i = 0; i < wordsCategoryList_Json._15Words.Count; i++)
            {                
                SetAlphabetsOfWord(wordsCategoryList_Json._15Words[i], i, 12);
            }
        }

        /// <summary>
        /// Removes spaces, then writes the word's letters into slot mainIndex of group
        /// categoryIndex, either in reading order or reversed, chosen at random for each word.
        /// Example: GATO gives G, A, T, O for 0 and O, T, A, G for 1, written to positions 0 to 3.
        /// The slot's letters array must be at least as long as the word without spaces.
        /// </summary>
        void SetAlphabetsOfWord(string content, int mainIndex, int categoryIndex)
        {
            content = content.Replace(" ", String.Empty);
            // The int overload of Random.Range excludes its upper bound, so random is 0 or 1 and
            // one of the two cases always runs.
            int random = UnityEngine.Random.Range(0, 2);
            Debug.Log("combo ***** dev" + random);            
            int charsCount = content.Length;
            // j starts one past the last character and is decremented before use, so case 1 reads
            // indexes charsCount-1 down to 0 while i still counts up from 0.
            int j = charsCount;

            switch (random)
            {
                
                case 0:
                    {
                        for (int i = 0; i < charsCount; i++)
                        {                            
                            char ch = content[i];
                            SetAlphabet(ch, categoryIndex, mainIndex, i);
                        }
                        break;
                    }
                case 1:
                    {
                        for (int i = 0; i < charsCount; i++)
                        {
                            j--;
                            char ch = content[j];
                            SetAlphabet(ch, categoryIndex, mainIndex, i);
                        }
                        break;
                    }                
            }
        }

        /// <summary>
        /// Sets the letter at position index of the given slot to the LETTER value of ch and to the
        /// sprite at that letter's alphabet position. Only uppercase A to Z match. A lowercase
        /// letter, an accented letter such as Ñ or any other character matches no case, and that
        /// position keeps whatever alphabet and sprite it had before.
        /// </summary>
        void SetAlphabet(char ch, int categoryIndex, int mainIndex, int index)
        {
            switch (ch)
            {
                case ('A'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.A;
                        // The sprite index equals the LETTER value, since (int)LETTER.A is 0 and
                        // matches alphabetsSprites[0]; every case below keeps this pairing up to Z
                        // at 25.
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[0];
                        break;
                    }
                case ('B'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.B;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[1];
                        break;
                    }
                case ('C'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.C;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[2];
                        break;
                    }
                case ('D'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.D;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[3];
                        break;
                    }
                case ('E'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.E;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[4];
                        break;
                    }
                case ('F'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.F;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[5];
                        break;
                    }
                case ('G'):
                    {
                        // Logs the three indexes before writing; the write itself follows the same
                        // pattern as the other cases.
                        Debug.Log("categoryIndex ***** dev :" + categoryIndex);
                        Debug.Log("mainIndex ***** dev :" + mainIndex);
                        Debug.Log("index ***** dev :" + index);

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.G;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[6];
                        break;
                    }
                case ('H'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.H;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[7];
                        break;
                    }
                case ('I'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.I;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[8];
                        break;
                    }
                case ('J'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.J;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[9];
                        break;
                    }
                case ('K'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.K;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[10];
                        break;
                    }
                case ('L'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.L;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[11];
                        break;
                    }
                case ('M'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.M;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[12];
                        break;
                    }
                case ('N'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.N;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[13];
                        break;
                    }
                case ('O'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.O;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[14];
                        break;
                    }
                case ('P'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.P;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[15];
                        break;
                    }
                case ('Q'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.Q;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[16];
                        break;
                    }
                case ('R'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.R;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[17];
                        break;
                    }
                case ('S'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.S;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[18];
                        break;
                    }
                case ('T'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.T;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[19];
                        break;
                    }
                case ('U'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.U;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[20];
                        break;
                    }
                case ('V'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.V;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[21];
                        break;
                    }
                case ('W'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.W;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[22];
                        break;
                    }
                case ('X'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.X;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[23];
                        break;
                    }
                case ('Y'):
                    {

                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.Y;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[24];
                        break;
                    }
                case ('Z'):
                    {
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].alphabet = LETTER.Z;
                        letterGroupsNew[categoryIndex].wordsNumberInLevel.listOfWords[mainIndex].letters[index].sprite = alphabetsSprites[25];
                        break;
                    }
                // A space leaves the position unchanged, the same outcome as an unmatched
                // character.
                case (' '):
                    {
                        break;
                    }
            }
        }
    }
}
