/*
 * Defines the data behind a words group asset: a ScriptableObject holding block prefabs, spacing
 * values, sprites, letter coordinates and a list of words. Each word keeps its text and an array
 * of letters, and each letter has an enum value and a sprite. SetUpSameCategoryWords writes into
 * listOfWords, setting each word's content and each letter's alphabet and sprite.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class OrderOfLetters
    {
        public float coordinate_X;
        public float coordinate_Y;
    }

    [CreateAssetMenu(fileName = "New Words Group", menuName = "Words Group")]
    public class WordsNumberInLevel : ScriptableObject
    {
        public GameObject emptyBlockLetterPrefab;
        public GameObject letterBlockPrefab;
        public GameObject miniEmptyBlockPrefab;
        public float verticalAxisDistance = 1.54f;
        public float horizontalAxisDistance = 1.42f;
        public float miniEmptyBlockDistance = 0.58f;
        public Sprite miniOutsideSprite;
        public Sprite miniInsideSprite;
        public OrderOfLetters[] orderOfLetters;        

        public List<Words> listOfWords;
    }

    [System.Serializable]
    public class Words
    {
        public string content;        
        /// <summary>
        /// Must have at least as many entries as the longest word stored in this slot, spaces
        /// excluded, since letters are written by position.
        /// </summary>
        public Letter[] letters;        
    }

    [System.Serializable]
    public class Letter
    {
        public LETTER alphabet;
        public Sprite sprite;

        /// <summary>
        /// Returns the enum name, so LETTER.Q gives "Q".
        /// </summary>
        public string Alphabet
        {
            get { return alphabet + string.Empty; }
        }
    }

    public enum CURRENTGROUP
    {
        G_0,
        G_1,
        G_2,
        G_3,
        G_4,
        G_5,
        G_6,
        G_7,
        G_8,
        G_9,
        G_10,
        G_11,
        G_12,
        G_13,
        G_14,
        G_15,
        G_16,
        G_17
    }

    /// <summary>
    /// Declared in alphabetical order, so each member's integer value, 0 for A up to 25 for Z,
    /// matches the sprite index SetAlphabet uses for it.
    /// </summary>
    public enum LETTER
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z
    }
}
