/*
 * Builds and drives a word-puzzle level in Unity: for the selected group it places letter tiles in
 * a main section and a row of answer slots in a mini section, fills both from the level's phrase,
 * and restores saved hints from PlayerPrefs. InitEssentialArrays must run first, since it sizes
 * every tile and slot array and creates the undo list. InitLevel then records the group, phrase
 * and words and runs GenerateLevel, ShowLetters and LoadHintData in that order. A group's tiles
 * and slots are instantiated only the first time that group is used and are reused afterwards.
 * GameManager events reach ShowResults, ShowHint and Undo, which act on the arrays chosen by
 * currentGroup, on thisWord's hint flags and on the undo stack that ShowResults fills and Undo
 * drains.
 */
#region Packages
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
#endregion

namespace ALSAFEN {
    public class LevelGenerator : MonoBehaviour {
        /// <summary>
        /// Each entry is picked by comparing the tag of its mainSectionTransform with a group tag
        /// such as "5 Words". The entry also supplies that group's prefabs, sprites, spacings,
        /// letter positions and word list.
        /// </summary>
        [SerializeField]
        private LetterGroups[] letterGroups;
        /// <summary>
        /// Full phrase of the current level, spaces included. SelectAlphabetForLetter uses it to
        /// pick the word entry and LoadHintData to pick the saved hint entry, and
        /// ArrangeMiniSection walks it character by character to lay out slots.
        /// </summary>
        private string currentContent;
        /// <summary>
        /// Words of the phrase. Their total length sets the number of hint flags, and a word's
        /// first slot is the sum of the lengths of the words before it, as ShowResults and ShowHint
        /// compute.
        /// </summary>
        private string[] contentParagraphs;
        /// <summary>
        /// Set by InitLevel; the event handlers read it to choose which tile and slot arrays to act
        /// on.
        /// </summary>
        private CURRENTGROUP currentGroup;
        /// <summary>
        /// Parent object of the group shown now; it is hidden before another group's parent is
        /// shown, and CloseLevel hides it.
        /// </summary>
        private GameObject lastWordsGroup;

        #region MainSection
        /// <summary>
        /// Tile arrays, one per group, and the suffix does not follow the group size. bigSizeLetter
        /// and normalSizeLetter hold 3 and 4, smallSizeLetter holds the 7-letter group,
        /// smallSizeLetter2 the 5 and smallSizeLetter3 the 6, while smallSizeLetterN for N from 4
        /// to 11 holds group N+4.
        /// </summary>
        private LetterScript[] bigSizeLetter;
        private LetterScript[] normalSizeLetter;
        private LetterScript[] smallSizeLetter;
        private LetterScript[] smallSizeLetter2;
        private LetterScript[] smallSizeLetter3;
        private LetterScript[] smallSizeLetter4;
        private LetterScript[] smallSizeLetter5;
        private LetterScript[] smallSizeLetter6;
        private LetterScript[] smallSizeLetter7;
        private LetterScript[] smallSizeLetter8;
        private LetterScript[] smallSizeLetter9;
        private LetterScript[] smallSizeLetter10;
        private LetterScript[] smallSizeLetter11;
        #endregion

        #region MiniSection
        /// <summary>
        /// Slot arrays in two parallel sets, the block renderers and the letter inside each block.
        /// They pair with groups and have sizes like the tile arrays of the same suffix, and index
        /// i in both sets refers to the same slot.
        /// </summary>
        private SpriteRenderer[] bigSizeMiniEmptyLetterBlock;
        private SpriteRenderer[] normalSizeMiniEmptyLetterBlock;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock2;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock3;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock4;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock5;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock6;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock7;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock8;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock9;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock10;
        private SpriteRenderer[] smallSizeMiniEmptyLetterBlock11;
        private MiniLetterScript[] bigSizeMiniLetter;
        private MiniLetterScript[] normalSizeMiniLetter;
        private MiniLetterScript[] smallSizeMiniLetter;
        private MiniLetterScript[] smallSizeMiniLetter2;
        private MiniLetterScript[] smallSizeMiniLetter3;
        private MiniLetterScript[] smallSizeMiniLetter4;
        private MiniLetterScript[] smallSizeMiniLetter5;
        private MiniLetterScript[] smallSizeMiniLetter6;
        private MiniLetterScript[] smallSizeMiniLetter7;
        private MiniLetterScript[] smallSizeMiniLetter8;
        private MiniLetterScript[] smallSizeMiniLetter9;
        private MiniLetterScript[] smallSizeMiniLetter10;
        private MiniLetterScript[] smallSizeMiniLetter11;
        #endregion

        #region GroupNumbers
        /// <summary>
        /// One flag per group, set by GenerateLevel after that group's tiles and slots have been
        /// instantiated, so a repeat visit only switches which group is shown.
        /// </summary>
        private bool group_3_lettersHaveAlreadyExisted;
        private bool group_4_lettersHaveAlreadyExisted;
        private bool group_5_lettersHaveAlreadyExisted;
        private bool group_6_lettersHaveAlreadyExisted;
        private bool group_7_lettersHaveAlreadyExisted;
        private bool group_8_lettersHaveAlreadyExisted;
        private bool group_9_lettersHaveAlreadyExisted;
        private bool group_10_lettersHaveAlreadyExisted;
        private bool group_11_lettersHaveAlreadyExisted;
        private bool group_12_lettersHaveAlreadyExisted;
        private bool group_13_lettersHaveAlreadyExisted;
        private bool group_14_lettersHaveAlreadyExisted;
        private bool group_15_lettersHaveAlreadyExisted;
        #endregion

        /// <summary>
        /// Last JSON read from or written to the "DictionaryJson" PlayerPrefs key.
        /// </summary>
        private string hintDataJson = string.Empty;
        /// <summary>
        /// All saved words with their hint flags. thisWord is an element of this list, so setting a
        /// flag in thisWord.hintList changes what the next serialization of the whole list writes.
        /// </summary>
        private List<WordInDictionary> dictionary;
        private WordInDictionary thisWord;
        /// <summary>
        /// Stack of revealed results; ShowResults pushes one action per call and Undo reverts and
        /// drops the newest.
        /// </summary>
        private List<UndoAction> undoActions;
        private List<LevelContent_Json> levelContentsNew;

        /// <summary>
        /// Array lengths match each group's letter count, 3 through 15. GenerateMainSection and
        /// GenerateMiniSection write one element per entry of the group's orderOfLetters, so that
        /// count must not exceed the array length. ArrangeMiniSection indexes slots by the phrase's
        /// non-space characters, which are bound by the same limit.
        /// </summary>
        public void InitEssentialArrays() {
            bigSizeLetter = new LetterScript[3];
            bigSizeMiniEmptyLetterBlock = new SpriteRenderer[3];
            bigSizeMiniLetter = new MiniLetterScript[3];

            normalSizeLetter = new LetterScript[4];
            normalSizeMiniEmptyLetterBlock = new SpriteRenderer[4];
            normalSizeMiniLetter = new MiniLetterScript[4];

            smallSizeLetter = new LetterScript[7];
            smallSizeMiniEmptyLetterBlock = new SpriteRenderer[7];
            smallSizeMiniLetter = new MiniLetterScript[7];

            smallSizeLetter2 = new LetterScript[5];
            smallSizeMiniEmptyLetterBlock2 = new SpriteRenderer[5];
            smallSizeMiniLetter2 = new MiniLetterScript[5];

            smallSizeLetter3 = new LetterScript[6];
            smallSizeMiniEmptyLetterBlock3 = new SpriteRenderer[6];
            smallSizeMiniLetter3 = new MiniLetterScript[6];

            smallSizeLetter4 = new LetterScript[8];
            smallSizeMiniEmptyLetterBlock4 = new SpriteRenderer[8];
            smallSizeMiniLetter4 = new MiniLetterScript[8];

            smallSizeLetter5 = new LetterScript[9];
            smallSizeMiniEmptyLetterBlock5 = new SpriteRenderer[9];
            smallSizeMiniLetter5 = new MiniLetterScript[9];

            smallSizeLetter6 = new LetterScript[10];
            smallSizeMiniEmptyLetterBlock6 = new SpriteRenderer[10];
            smallSizeMiniLetter6 = new MiniLetterScript[10];

            smallSizeLetter7 = new LetterScript[11];
            smallSizeMiniEmptyLetterBlock7 = new SpriteRenderer[11];
            smallSizeMiniLetter7 = new MiniLetterScript[11];

            smallSizeLetter8 = new LetterScript[12];
            smallSizeMiniEmptyLetterBlock8 = new SpriteRenderer[12];
            smallSizeMiniLetter8 = new MiniLetterScript[12];

            smallSizeLetter9 = new LetterScript[13];
            smallSizeMiniEmptyLetterBlock9 = new SpriteRenderer[13];
            smallSizeMiniLetter9 = new MiniLetterScript[13];

            smallSizeLetter10 = new LetterScript[14];
            smallSizeMiniEmptyLetterBlock10 = new SpriteRenderer[14];
            smallSizeMiniLetter10 = new MiniLetterScript[14];

            smallSizeLetter11 = new LetterScript[15];
            smallSizeMiniEmptyLetterBlock11 = new SpriteRenderer[15];
            smallSizeMiniLetter11 = new MiniLetterScript[15];

            // ShowResults, Undo and RemoveUndoActions use this list, so they need this method to
            // have run.
            undoActions = new List<UndoAction>();
        }

        /// <summary>
        /// Fields are stored before the switch because GenerateLevel, LoadHintData and
        /// CreateNewWordInDictionary read them. For each group the order is fixed: GenerateLevel
        /// fills the arrays, ShowLetters turns every tile on, and LoadHintData hides the slot
        /// letters and brings back saved hints. A group value outside G_3 to G_15 leaves the level
        /// untouched.
        /// </summary>
        public void InitLevel(CURRENTGROUP group, string content, string[] contentParagraphs) {
            currentGroup = group;
            currentContent = content;
            this.contentParagraphs = contentParagraphs;

            // The tag is the group size followed by " Words". For example, G_5 passes "5 Words"
            // with the 5-slot arrays, which are the ones with suffix 2.
            switch(currentGroup) {
                case CURRENTGROUP.G_3:
                    GenerateLevel(currentGroup, ref group_3_lettersHaveAlreadyExisted, "3 Words", bigSizeMiniEmptyLetterBlock, bigSizeMiniLetter);
                    ShowLetters(bigSizeLetter);
                    LoadHintData(bigSizeMiniLetter);
                    break;
                case CURRENTGROUP.G_4:
                    GenerateLevel(currentGroup, ref group_4_lettersHaveAlreadyExisted, "4 Words", normalSizeMiniEmptyLetterBlock, normalSizeMiniLetter);
                    ShowLetters(normalSizeLetter);
                    LoadHintData(normalSizeMiniLetter);
                    break;
                case CURRENTGROUP.G_5:
                    GenerateLevel(currentGroup, ref group_5_lettersHaveAlreadyExisted, "5 Words", smallSizeMiniEmptyLetterBlock2, smallSizeMiniLetter2);
                    ShowLetters(smallSizeLetter2);
                    LoadHintData(smallSizeMiniLetter2);
                    break;
                case CURRENTGROUP.G_6:
                    GenerateLevel(currentGroup, ref group_6_lettersHaveAlreadyExisted, "6 Words", smallSizeMiniEmptyLetterBlock3, smallSizeMiniLetter3);
                    ShowLetters(smallSizeLetter3);
                    LoadHintData(smallSizeMiniLetter3);
                    break;
                case CURRENTGROUP.G_7:
                    GenerateLevel(currentGroup, ref group_7_lettersHaveAlreadyExisted, "7 Words", smallSizeMiniEmptyLetterBlock, smallSizeMiniLetter);
                    ShowLetters(smallSizeLetter);
                    LoadHintData(smallSizeMiniLetter);
                    break;
                case CURRENTGROUP.G_8:
                    GenerateLevel(currentGroup, ref group_8_lettersHaveAlreadyExisted, "8 Words", smallSizeMiniEmptyLetterBlock4, smallSizeMiniLetter4);
                    ShowLetters(smallSizeLetter4);
                    LoadHintData(smallSizeMiniLetter4);
                    break;
                case CURRENTGROUP.G_9:
                    GenerateLevel(currentGroup, ref group_9_lettersHaveAlreadyExisted, "9 Words", smallSizeMiniEmptyLetterBlock5, smallSizeMiniLetter5);
                    ShowLetters(smallSizeLetter5);
                    LoadHintData(smallSizeMiniLetter5);
                    break;
                case CURRENTGROUP.G_10:
                    GenerateLevel(currentGroup, ref group_10_lettersHaveAlreadyExisted, "10 Words", smallSizeMiniEmptyLetterBlock6, smallSizeMiniLetter6);
                    ShowLetters(smallSizeLetter6);
                    LoadHintData(smallSizeMiniLetter6);
                    break;
                case CURRENTGROUP.G_11:
                    GenerateLevel(currentGroup, ref group_11_lettersHaveAlreadyExisted, "11 Words", smallSizeMiniEmptyLetterBlock7, smallSizeMiniLetter7);
                    ShowLetters(smallSizeLetter7);
                    LoadHintData(smallSizeMiniLetter7);
                    break;
                case CURRENTGROUP.G_12:
                    GenerateLevel(currentGroup, ref group_12_lettersHaveAlreadyExisted, "12 Words", smallSizeMiniEmptyLetterBlock8, smallSizeMiniLetter8);
                    ShowLetters(smallSizeLetter8);
                    LoadHintData(smallSizeMiniLetter8);
                    break;
                case CURRENTGROUP.G_13:
                    GenerateLevel(currentGroup, ref group_13_lettersHaveAlreadyExisted, "13 Words", smallSizeMiniEmptyLetterBlock9, smallSizeMiniLetter9);
                    ShowLetters(smallSizeLetter9);
                    LoadHintData(smallSizeMiniLetter9);
                    break;
                case CURRENTGROUP.G_14:
                    GenerateLevel(currentGroup, ref group_14_lettersHaveAlreadyExisted, "14 Words", smallSizeMiniEmptyLetterBlock10, smallSizeMiniLetter10);
                    ShowLetters(smallSizeLetter10);
                    LoadHintData(smallSizeMiniLetter10);
                    break;
                case CURRENTGROUP.G_15:
                    GenerateLevel(currentGroup, ref group_15_lettersHaveAlreadyExisted, "15 Words", smallSizeMiniEmptyLetterBlock11, smallSizeMiniLetter11);
                    ShowLetters(smallSizeLetter11);
                    LoadHintData(smallSizeMiniLetter11);
                    break;
            }
        }

        /// <summary>
        /// Every visible slot letter is hidden first, so the row starts empty and only saved hints
        /// show. The entry whose content equals the phrase is searched from the end, so the last
        /// duplicate wins, and each of its flags equal to 1 shows that slot as a hint before
        /// returning. With no saved JSON or no matching entry, a fresh entry is appended. Nothing
        /// is written back here; ShowHint does the saving.
        /// </summary>
        private void LoadHintData(MiniLetterScript[] miniLetters) {
            int length = miniLetters.Length;
            for(int i = length - 1; i >= 0; i--) {
                if(miniLetters[i].gameObject.activeInHierarchy) {
                    miniLetters[i].gameObject.SetActive(false);
                }
            }

            hintDataJson = PlayerPrefs.GetString("DictionaryJson", string.Empty);

            // An empty string means nothing has been saved under the key yet, so a new empty
            // dictionary is started.
            if (hintDataJson == string.Empty) {
                dictionary = new List<WordInDictionary>();
                CreateNewWordInDictionary();
            } else {
                WordInDictionary[] array = JsonHelper.FromJson<WordInDictionary>(hintDataJson);
                // OfType drops any null elements from the parsed array.
                dictionary = array.OfType<WordInDictionary>().ToList();

                int dictionaryLength = dictionary.Count;
                for (int i = dictionaryLength - 1; i >= 0; i--) {
                    if (dictionary[i].content == currentContent) {
                        thisWord = dictionary[i];
                        int hintListLength = thisWord.hintList.Length;
                        for(int j = hintListLength - 1; j >= 0; j--) {
                            // Flag index j is slot index j, so hintList must not be longer than
                            // the slot array.
                            if(thisWord.hintList[j] == 1) {
                                miniLetters[j].gameObject.SetActive(true);
                                miniLetters[j].IsHint = true;
                                miniLetters[j].PlayHintAnimation();
                            }
                        }
                        return;
                    }
                }

                CreateNewWordInDictionary();
            }
        }

        /// <summary>
        /// Creates the hint entry for the current phrase with one flag per letter across all words.
        /// For words "AB" and "CDE" the list has 2 + 3 = 5 flags. The entry is only added to the
        /// in-memory dictionary and is first saved when ShowHint writes PlayerPrefs.
        /// </summary>
        private void CreateNewWordInDictionary() {
            thisWord = new WordInDictionary();
            thisWord.content = currentContent;

            int hintListLength = 0;
            int contentParagraphsLength = contentParagraphs.Length;
            for (int i = contentParagraphsLength - 1; i >= 0; i--) {
                hintListLength += contentParagraphs[i].Length;
            }

            thisWord.hintList = new byte[hintListLength];

            // Each flag set to 0 means that slot has not been given as a hint.
            for (int i = hintListLength - 1; i >= 0; i--) {
                thisWord.hintList[i] = 0;
            }

            dictionary.Add(thisWord);
        }

        /// <summary>
        /// Turns on any inactive tile in the array and leaves active ones alone. Every element must
        /// already have been filled by GenerateMainSection, or a null reference follows.
        /// </summary>
        private void ShowLetters(LetterScript[] letters) {
            int length = letters.Length;
            for(int i = length - 1; i >= 0; i--) {
                if(!letters[i].gameObject.activeInHierarchy) {
                    letters[i].gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shows the group entry whose tag matches _tag and, on that group's first use, builds its
        /// tiles and slots. Then, on every call, it gives the tiles their letters and lays out the
        /// slots for the current phrase. The search runs from the end of letterGroups, so the last
        /// entry with the tag is used; if none matches, index stays 0 and entry 0 is read below.
        /// </summary>
        private void GenerateLevel(CURRENTGROUP group, ref bool groupHaveAlreadyExisted, string _tag, SpriteRenderer[] miniEmptyLetterBlockList, MiniLetterScript[] miniLetterList) {
            int index = 0;

            if (!groupHaveAlreadyExisted) {
                int letterGroupsLength = letterGroups.Length;
                for (int i = letterGroupsLength - 1; i >= 0; i--) {
                    Debug.Log("GenerateLevel *** dev **** _tag : " + _tag);
                    if (letterGroups[i].mainSectionTransform.CompareTag(_tag)) {
                        index = i;
                        // Null only before any group has been shown.
                        if(lastWordsGroup != null) {
                            lastWordsGroup.SetActive(false);
                        }
                        lastWordsGroup = letterGroups[index].mainSectionTransform.parent.gameObject;
                        lastWordsGroup.SetActive(true);

                        // One tile and one slot per entry of orderOfLetters.
                        // offsetDistanceOnAxis_X is shared across the loop, so the tiles get 0,
                        // 1.5, 3.0 and so on. The slots get firstIndex 0 and lastIndex length - 1
                        // to mark the row ends.
                        int length = letterGroups[index].wordsNumberInLevel.orderOfLetters.Length;
                        float offsetDistanceOnAxis_X = 0;
                        for (int j = 0; j < length; j++) {
                            GenerateMainSection(index, group, j, ref offsetDistanceOnAxis_X);
                            GenerateMiniSection(miniEmptyLetterBlockList, miniLetterList, j, length - 1, 0, index);
                        }
                        // Set only after the loop, so the else branch below always finds
                        // lastWordsGroup assigned.
                        groupHaveAlreadyExisted = true;
                        break;
                    }
                }
            } else {
                int letterGroupsLength = letterGroups.Length;
                for (int i = letterGroupsLength - 1; i >= 0; i--) {
                    if (letterGroups[i].mainSectionTransform.CompareTag(_tag)) {
                        index = i;

                        // The flag is only true after the first branch assigned lastWordsGroup, so
                        // it is not null here.
                        lastWordsGroup.SetActive(false);
                        lastWordsGroup = letterGroups[index].mainSectionTransform.parent.gameObject;
                        lastWordsGroup.SetActive(true);
                        break;
                    }
                }
            }

            // Runs on both paths because a group's tiles and slots are reused across phrases, and
            // each call reassigns the tile letters and slot sprites for currentContent.
            switch (group) {
                case CURRENTGROUP.G_3:
                    Letter[] lettersList1 = SelectAlphabetForLetter(index, ref bigSizeLetter);
                    ArrangeMiniSection(lettersList1, miniEmptyLetterBlockList, bigSizeMiniLetter, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_4:
                    Letter[] lettersList2 = SelectAlphabetForLetter(index, ref normalSizeLetter);
                    ArrangeMiniSection(lettersList2, miniEmptyLetterBlockList, normalSizeMiniLetter, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_5:
                    Letter[] lettersList3 = SelectAlphabetForLetter(index, ref smallSizeLetter2);
                    ArrangeMiniSection(lettersList3, miniEmptyLetterBlockList, smallSizeMiniLetter2, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_6:
                    Letter[] lettersList4 = SelectAlphabetForLetter(index, ref smallSizeLetter3);
                    ArrangeMiniSection(lettersList4, miniEmptyLetterBlockList, smallSizeMiniLetter3, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_7:
                    Letter[] lettersList5 = SelectAlphabetForLetter(index, ref smallSizeLetter);
                    ArrangeMiniSection(lettersList5, miniEmptyLetterBlockList, smallSizeMiniLetter, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_8:
                    Letter[] lettersList6 = SelectAlphabetForLetter(index, ref smallSizeLetter4);
                    ArrangeMiniSection(lettersList6, miniEmptyLetterBlockList, smallSizeMiniLetter4, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_9:
                    Letter[] lettersList7 = SelectAlphabetForLetter(index, ref smallSizeLetter5);
                    ArrangeMiniSection(lettersList7, miniEmptyLetterBlockList, smallSizeMiniLetter5, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_10:
                    Letter[] lettersList8 = SelectAlphabetForLetter(index, ref smallSizeLetter6);
                    ArrangeMiniSection(lettersList8, miniEmptyLetterBlockList, smallSizeMiniLetter6, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_11:
                    Letter[] lettersList9 = SelectAlphabetForLetter(index, ref smallSizeLetter7);
                    ArrangeMiniSection(lettersList9, miniEmptyLetterBlockList, smallSizeMiniLetter7, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_12:
                    Letter[] lettersList10 = SelectAlphabetForLetter(index, ref smallSizeLetter8);
                    ArrangeMiniSection(lettersList10, miniEmptyLetterBlockList, smallSizeMiniLetter8, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_13:
                    Letter[] lettersList11 = SelectAlphabetForLetter(index, ref smallSizeLetter9);
                    ArrangeMiniSection(lettersList11, miniEmptyLetterBlockList, smallSizeMiniLetter9, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_14:
                    Letter[] lettersList12 = SelectAlphabetForLetter(index, ref smallSizeLetter10);
                    ArrangeMiniSection(lettersList12, miniEmptyLetterBlockList, smallSizeMiniLetter10, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
                case CURRENTGROUP.G_15:
                    Letter[] lettersList13 = SelectAlphabetForLetter(index, ref smallSizeLetter11);
                    ArrangeMiniSection(lettersList13, miniEmptyLetterBlockList, smallSizeMiniLetter11, letterGroups[index].wordsNumberInLevel.miniOutsideSprite, letterGroups[index].wordsNumberInLevel.miniInsideSprite, letterGroups[index].wordsNumberInLevel.miniEmptyBlockDistance, letterGroups[index].miniSectionTransform);
                    break;
            }

        }

        /// <summary>
        /// Places an empty block under the main section at the letterIndex position from
        /// orderOfLetters, scaled by the group's spacings: coordinates (2, -1) with horizontal 1.2
        /// and vertical 0.8 give (2.4, -0.8, 0). A letter tile is then created under the same
        /// parent with a destination 0.05 above that block and the running x offset. It is told to
        /// appear and stored at letterIndex in the group's tile array.
        /// </summary>
        private void GenerateMainSection(int index, CURRENTGROUP group, int letterIndex, ref float offsetDistanceOnAxis_X) {
            GameObject emptyBlockLetter = Instantiate(letterGroups[index].wordsNumberInLevel.emptyBlockLetterPrefab, letterGroups[index].mainSectionTransform);
            emptyBlockLetter.transform.localPosition =
                new Vector3(
                            letterGroups[index].wordsNumberInLevel.orderOfLetters[letterIndex].coordinate_X * letterGroups[index].wordsNumberInLevel.horizontalAxisDistance,
                            letterGroups[index].wordsNumberInLevel.orderOfLetters[letterIndex].coordinate_Y * letterGroups[index].wordsNumberInLevel.verticalAxisDistance,
                            0
                            );


            LetterScript letter = Instantiate(letterGroups[index].wordsNumberInLevel.letterBlockPrefab, letterGroups[index].mainSectionTransform).GetComponent<LetterScript>();
            letter.Destination = new Vector3(emptyBlockLetter.transform.localPosition.x, emptyBlockLetter.transform.localPosition.y + 0.05f, emptyBlockLetter.transform.localPosition.z);
            letter.OffsetDistanceOnAxis_X = offsetDistanceOnAxis_X;
            letter.Appear();

            switch(group) {
                case CURRENTGROUP.G_3:
                    bigSizeLetter[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_4:
                    normalSizeLetter[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_5:
                    smallSizeLetter2[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_6:
                    smallSizeLetter3[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_7:
                    smallSizeLetter[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_8:
                    smallSizeLetter4[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_9:
                    smallSizeLetter5[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_10:
                    smallSizeLetter6[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_11:
                    smallSizeLetter7[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_12:
                    smallSizeLetter8[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_13:
                    smallSizeLetter9[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_14:
                    smallSizeLetter10[letterIndex] = letter;
                    break;
                case CURRENTGROUP.G_15:
                    smallSizeLetter11[letterIndex] = letter;
                    break;
            }

            // Each following tile's offset is 1.5 larger than the previous one's.
            offsetDistanceOnAxis_X += 1.5f;
        }

        /// <summary>
        /// Finds the group's word whose content equals the phrase, searching from the end, and sets
        /// tile j from letters[j] for every tile, so that word needs at least as many letters as
        /// the group has tiles. It returns that word's letters. When no word matches it returns
        /// null, the tiles keep their letters, and ArrangeMiniSection leaves slot letters
        /// unchanged.
        /// </summary>
        private Letter[] SelectAlphabetForLetter(int index, ref LetterScript[] letterArray) {
            int listOfWordsLength = letterGroups[index].wordsNumberInLevel.listOfWords.Count;
            for (int i = listOfWordsLength - 1; i >= 0; i--) {
                if (letterGroups[index].wordsNumberInLevel.listOfWords[i].content == currentContent) {
                    int length = letterArray.Length;
                    for (int j = length - 1; j >= 0; j--) {
                        Debug.Log("length:" + length);
                        Debug.Log("j:" + j);
                        Debug.Log("letterArray[j]:" + letterArray[j]);
                        letterArray[j].Set(letterGroups[index].wordsNumberInLevel.listOfWords[i].letters[j]);
                    }
                    return letterGroups[index].wordsNumberInLevel.listOfWords[i].letters;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes one answer slot. Slots at either end of the row get the outer sprite, and the one
        /// at firstIndex is flipped vertically. The slot's letter starts hidden.
        /// </summary>
        private void GenerateMiniSection(SpriteRenderer[] emptyLetterBlockList, MiniLetterScript[] letterList, int letterIndex, int lastIndex, int firstIndex, int index) {
            if (letterIndex == lastIndex || letterIndex == firstIndex) {
                SpriteRenderer emptyLetterBlock = Instantiate(letterGroups[index].wordsNumberInLevel.miniEmptyBlockPrefab, letterGroups[index].miniSectionTransform).GetComponent<SpriteRenderer>();
                emptyLetterBlockList[letterIndex] = emptyLetterBlock;
                emptyLetterBlockList[letterIndex].sprite = letterGroups[index].wordsNumberInLevel.miniOutsideSprite;
                // The true argument includes inactive children, so the letter is found even when
                // it starts disabled in the prefab.
                letterList[letterIndex] = emptyLetterBlock.GetComponentInChildren<MiniLetterScript>(true);
                letterList[letterIndex].gameObject.SetActive(false);
                if (letterIndex == firstIndex)
                    emptyLetterBlock.flipY = true;
            } else {
                // Middle slots get the inner sprite. ArrangeMiniSection later reassigns sprites
                // and flips for most of the phrase's letters. The values set here remain for slots
                // it does not reassign, such as the one holding the phrase's last letter.
                SpriteRenderer emptyLetterBlock = Instantiate(letterGroups[index].wordsNumberInLevel.miniEmptyBlockPrefab, letterGroups[index].miniSectionTransform).GetComponent<SpriteRenderer>();
                emptyLetterBlockList[letterIndex] = emptyLetterBlock;
                emptyLetterBlockList[letterIndex].sprite = letterGroups[index].wordsNumberInLevel.miniInsideSprite;
                letterList[letterIndex] = emptyLetterBlock.GetComponentInChildren<MiniLetterScript>(true);
                letterList[letterIndex].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Walks the phrase once: a space widens the gap by 0.15 and takes no slot, and each other
        /// character takes the next slot at nextPosition_X, after which x grows by width. For "AB
        /// C" with width 0.3, A sits at 0 and B at 0.3, the space moves x from 0.6 to 0.75, and C
        /// sits at 0.75. The parent's x is then set to minus half the last slot's x, here -0.375,
        /// which centres the row. With no non-space character the counter stays -1 and that last
        /// step throws.
        /// </summary>
        private void ArrangeMiniSection(Letter[] lettersList, SpriteRenderer[] emptyLetterBlockList, MiniLetterScript[] miniLetters, Sprite outside, Sprite inside, float width, Transform parent) {
            float nextPosition_X = 0;
            int countHorizontalAxisDistance = -1;
            int miniLetterBlockLength = currentContent.Length;

            for (int i = 0; i < miniLetterBlockLength; i++) {
                if (currentContent[i] == ' ') {
                    nextPosition_X += 0.15f;
                    continue;
                } else {
                    countHorizontalAxisDistance++;
                    emptyLetterBlockList[countHorizontalAxisDistance].transform.localPosition = new Vector3(nextPosition_X, 0, 0);
                    nextPosition_X += width;

                    if (i + 1 < miniLetterBlockLength) {
                        // The first letter and any letter just before a space close a word, so
                        // they get the outer sprite, flipped only at the very start. The letter
                        // inside is nudged 0.013 down at the very start and up at a word end.
                        if (i == 0 || currentContent[i + 1] == ' ') {
                            emptyLetterBlockList[countHorizontalAxisDistance].sprite = outside;
                            emptyLetterBlockList[countHorizontalAxisDistance].flipY = i == 0;
                            if (i == 0)
                                miniLetters[countHorizontalAxisDistance].transform.localPosition = new Vector3(0, -0.013f, 0);
                            else
                                miniLetters[countHorizontalAxisDistance].transform.localPosition = new Vector3(0, 0.013f, 0);
                        } else {
                            // Reached only for i above 0, so i - 1 is in range. A letter right
                            // after a space starts a later word and gets the flipped outer sprite,
                            // with its letter nudged down.
                            if (currentContent[i - 1] == ' ') {
                                emptyLetterBlockList[countHorizontalAxisDistance].sprite = outside;
                                emptyLetterBlockList[countHorizontalAxisDistance].flipY = true;
                                miniLetters[countHorizontalAxisDistance].transform.localPosition = new Vector3(0, -0.013f, 0);
                            } else {
                                // Letters inside a word get the inner sprite unflipped, and their
                                // letter's position is left unchanged.
                                emptyLetterBlockList[countHorizontalAxisDistance].sprite = inside;
                                emptyLetterBlockList[countHorizontalAxisDistance].flipY = false;
                            }
                        }
                    } else {
                        // The phrase's last character keeps the sprite set in GenerateMiniSection;
                        // only its letter is nudged up.
                        miniLetters[countHorizontalAxisDistance].transform.localPosition = new Vector3(0, 0.013f, 0);
                    }

                    // Searching from the end, the slot takes the sprite and character of the first
                    // Letter whose Alphabet string equals this character. A slot with no match
                    // keeps its earlier sprite and Alphabet.
                    if (lettersList != null) {
                        int lettersListLength = lettersList.Length;
                        for (int j = lettersListLength - 1; j >= 0; j--) {
                            if (lettersList[j].Alphabet == currentContent[i] + string.Empty) {
                                miniLetters[countHorizontalAxisDistance].SetLetterSprite(lettersList[j].sprite);
                                miniLetters[countHorizontalAxisDistance].Alphabet = currentContent[i];
                                break;
                            }
                        }
                    }
                }
            }
            parent.localPosition = new Vector3(emptyLetterBlockList[countHorizontalAxisDistance].transform.localPosition.x / -2, parent.localPosition.y, parent.localPosition.z);
        }

        /// <summary>
        /// Handlers are added on enable and removed on disable in matching pairs, so re-enabling
        /// the object does not register them twice. GameManager.Instance must exist at both times.
        /// </summary>
        private void OnEnable() {
            GameManager.Instance.OnShowResults += ShowResults;
            GameManager.Instance.OnHint += ShowHint;
            GameManager.Instance.OnUndo += Undo;
        }

        private void OnDisable() {
            GameManager.Instance.OnShowResults -= ShowResults;
            GameManager.Instance.OnHint -= ShowHint;
            GameManager.Instance.OnUndo -= Undo;
        }

        /// <summary>
        /// Handles a found word: picks the current group's tiles and slots, reveals the slots of
        /// that word, marks one tile per letter of result as used, and records both on the undo
        /// stack.
        /// </summary>
        private void ShowResults(string result) {
            LetterScript[] letters = null;
            MiniLetterScript[] miniLetters = null;

            switch(currentGroup) {
                case CURRENTGROUP.G_3:
                    letters = bigSizeLetter;
                    miniLetters = bigSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_4:
                    letters = normalSizeLetter;
                    miniLetters = normalSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_5:
                    letters = smallSizeLetter2;
                    miniLetters = smallSizeMiniLetter2;
                    break;
                case CURRENTGROUP.G_6:
                    letters = smallSizeLetter3;
                    miniLetters = smallSizeMiniLetter3;
                    break;
                case CURRENTGROUP.G_7:
                    letters = smallSizeLetter;
                    miniLetters = smallSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_8:
                    letters = smallSizeLetter4;
                    miniLetters = smallSizeMiniLetter4;
                    break;
                case CURRENTGROUP.G_9:
                    letters = smallSizeLetter5;
                    miniLetters = smallSizeMiniLetter5;
                    break;
                case CURRENTGROUP.G_10:
                    letters = smallSizeLetter6;
                    miniLetters = smallSizeMiniLetter6;
                    break;
                case CURRENTGROUP.G_11:
                    letters = smallSizeLetter7;
                    miniLetters = smallSizeMiniLetter7;
                    break;
                case CURRENTGROUP.G_12:
                    letters = smallSizeLetter8;
                    miniLetters = smallSizeMiniLetter8;
                    break;
                case CURRENTGROUP.G_13:
                    letters = smallSizeLetter9;
                    miniLetters = smallSizeMiniLetter9;
                    break;
                case CURRENTGROUP.G_14:
                    letters = smallSizeLetter10;
                    miniLetters = smallSizeMiniLetter10;
                    break;
                case CURRENTGROUP.G_15:
                    letters = smallSizeLetter11;
                    miniLetters = smallSizeMiniLetter11;
                    break;
            }

            // An action is pushed on every call, even when no slot or tile matched, so Undo may
            // pop an empty action.
            UndoAction undoAction = new UndoAction();
            undoAction.miniLetters = new List<MiniLetterScript>();
            undoAction.letters = new List<LetterScript>();

            // Each revealed slot starts its animation 0.1 s after the previous one: 0, 0.1 and 0.2
            // for a three-letter word.
            float delayTime = 0;
            int resultLength = result.Length;
            int miniLettersLength = miniLetters.Length;
            for (int i = 0; i < miniLettersLength; i++) {
                // The first slot where a word of the phrase equal to the result begins, and that is
                // a hint or not yet visible, is taken as the word's start. The next result.Length
                // slots are then revealed. An empty result throws here.
                if (miniLetters[i].Alphabet == result[0] && contentParagraphs.Where((word, p) => word == result && contentParagraphs.Take(p).Sum(w => w.Length) == i).Any()) {//some letters are just decorations and do not have alphabet
                    // A start already shown as a result, and not a hint, is skipped and the search
                    // goes on, so a word that appears twice in the phrase is revealed at its next
                    // start.
                    if (miniLetters[i].IsHint || !miniLetters[i].gameObject.activeInHierarchy) {
                        // These are the word's own slots, since the word starts at i and the words
                        // of the phrase lie back to back in the slot array.
                        for (int k = i; k < i + resultLength; k++) {
                            miniLetters[k].gameObject.SetActive(true);
                            miniLetters[k].PlayResultAnimation(delayTime);
                            delayTime += 0.1f;
                            undoAction.miniLetters.Add(miniLetters[k]);
                        }
                        break;
                    }
                }
            }


            // For each character of result, one tile is taken: searching from the end, the first
            // whose Alphabet matches, that is being picked and that is not yet selected. Marking
            // it selected stops a repeated letter from taking the same tile, so "AA" marks two
            // different tiles. A character with no such tile is skipped.
            for (int i = 0; i < resultLength; i++) {
                int lettersLength = letters.Length;
                for (int k = lettersLength - 1; k >= 0; k--) {
                    if (letters[k].Alphabet == result[i] + string.Empty) { //some letters are just decorations and do not have alphabet
                        if (!letters[k].IsSelected && letters[k].IsPicking) {
                            letters[k].IsSelected = true;
                            letters[k].Bound();
                            undoAction.letters.Add(letters[k]);
                            break;
                        }
                    }
                }
            }

            undoActions.Add(undoAction);
        }

        /// <summary>
        /// Reveals one more slot as a hint and saves all hint flags to PlayerPrefs. Slot 0 goes
        /// first, without checking whether it is already shown. After that the search visits the
        /// letters column by column: offset j in each word in turn, then j + 1.
        /// </summary>
        private void ShowHint() {
            MiniLetterScript[] miniLetters = null;

            switch (currentGroup) {
                case CURRENTGROUP.G_3:
                    miniLetters = bigSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_4:
                    miniLetters = normalSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_5:
                    miniLetters = smallSizeMiniLetter2;
                    break;
                case CURRENTGROUP.G_6:
                    miniLetters = smallSizeMiniLetter3;
                    break;
                case CURRENTGROUP.G_7:
                    miniLetters = smallSizeMiniLetter;
                    break;
                case CURRENTGROUP.G_8:
                    miniLetters = smallSizeMiniLetter4;
                    break;
                case CURRENTGROUP.G_9:
                    miniLetters = smallSizeMiniLetter5;
                    break;
                case CURRENTGROUP.G_10:
                    miniLetters = smallSizeMiniLetter6;
                    break;
                case CURRENTGROUP.G_11:
                    miniLetters = smallSizeMiniLetter7;
                    break;
                case CURRENTGROUP.G_12:
                    miniLetters = smallSizeMiniLetter8;
                    break;
                case CURRENTGROUP.G_13:
                    miniLetters = smallSizeMiniLetter9;
                    break;
                case CURRENTGROUP.G_14:
                    miniLetters = smallSizeMiniLetter10;
                    break;
                case CURRENTGROUP.G_15:
                    miniLetters = smallSizeMiniLetter11;
                    break;
            }

            if (thisWord.hintList[0] == 0) {
                thisWord.hintList[0] = 1;
                miniLetters[0].gameObject.SetActive(true);
                miniLetters[0].IsHint = true;
                miniLetters[0].PlayHintAnimation();
                hintDataJson = JsonHelper.ToJson<WordInDictionary>(dictionary.ToArray());
                PlayerPrefs.SetString("DictionaryJson", hintDataJson);
            } else {
                // For words "ABC" and "DE" the visit order is slots 0, 3, 1, 4, 2, and the first
                // one whose flag is 0 and whose letter is hidden is hinted. The loop stops without
                // hinting when j reaches the flag count, which happens once every slot is hinted
                // or shown.
                int j = 0;
                int hintIndex = 0;

                while (true) {
                    int contentParagraphsLength = contentParagraphs.Length;
                    for (int i = 0; i < contentParagraphsLength; i++) {
                        // A word shorter than j + 1 has no letter at this offset and is passed
                        // over, though its length still advances hintIndex.
                        if (j < contentParagraphs[i].Length) {
                            if (thisWord.hintList[hintIndex] == 0 && !(miniLetters[hintIndex].gameObject.activeInHierarchy)) {
                                thisWord.hintList[hintIndex] = 1;
                                miniLetters[hintIndex].gameObject.SetActive(true);
                                miniLetters[hintIndex].IsHint = true;
                                miniLetters[hintIndex].PlayHintAnimation();
                                // The whole dictionary is written. An entry made by
                                // CreateNewWordInDictionary is first saved at this point.
                                hintDataJson = JsonHelper.ToJson<WordInDictionary>(dictionary.ToArray());
                                PlayerPrefs.SetString("DictionaryJson", hintDataJson);
                                return;
                            }
                        }
                        // The next paragraph's slot is j plus the lengths of all paragraphs so far.
                        hintIndex += contentParagraphs[i].Length;
                    }

                    j++;
                    hintIndex = j;
                    if (hintIndex == thisWord.hintList.Length) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reverts the newest result and returns true, or returns false when there is nothing to
        /// undo.
        /// </summary>
        private bool Undo() {
            if (undoActions.Count > 0) {
                UndoAction undoAction = undoActions[undoActions.Count - 1];

                // Each tile is switched off if active and then on again with Undo set, so it goes
                // through a full disable and enable with that flag.
                int undoActionLettersLength = undoAction.letters.Count;
                for (int i = undoActionLettersLength - 1; i >= 0; i--) {
                    if (undoAction.letters[i].gameObject.activeInHierarchy) {
                        undoAction.letters[i].gameObject.SetActive(false);
                    }
                    undoAction.letters[i].Undo = true;
                    undoAction.letters[i].gameObject.SetActive(true);
                }

                // Slots that were hints replay the hint animation and stay visible; the others are
                // hidden again.
                int undoActionMiniLettersLength = undoAction.miniLetters.Count;
                for(int i = undoActionMiniLettersLength - 1; i >= 0; i--) {
                    if (undoAction.miniLetters[i].IsHint) {
                        undoAction.miniLetters[i].PlayHintAnimation();
                    } else {
                        undoAction.miniLetters[i].gameObject.SetActive(false);
                    }
                }

                undoActions.Remove(undoAction);
                
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Empties the undo history, so results recorded so far can no longer be undone.
        /// </summary>
        public void RemoveUndoActions() {
            undoActions.Clear();
        }

        /// <summary>
        /// lastWordsGroup is only assigned once a group has been shown, so this needs InitLevel to
        /// have run for some group first.
        /// </summary>
        public void CloseLevel() {
            lastWordsGroup.SetActive(false);
        }
    }
}
