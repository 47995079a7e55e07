/*
 * Serializable record of an English word to find and a French word to translate. Each word has a
 * length that is stored as passed to the constructor and is not measured from its string, so the
 * two can disagree if the caller passes mismatched values.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelDataJson
    {

        public string EnglishWord_ToFind;
        public int EnglishWord_Length;

		public string FrenchWord_ToTranslate;
		public int FrenchWord_Length;

        public LevelDataJson(string _EnglishWordToFind, int _EnglishWordLength, string _FrenchWordToTranslate, int _FrenchWordLength)
        {
            EnglishWord_ToFind = _EnglishWordToFind;
            EnglishWord_Length = _EnglishWordLength;

            FrenchWord_ToTranslate = _FrenchWordToTranslate;
            FrenchWord_Length = _FrenchWordLength;
        }
    }
}
