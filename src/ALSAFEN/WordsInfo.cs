using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// A word and its length; despite the names, LoadDataFromJson fills it with Spanish words.
    /// </summary>
    public class WordsInfo
    {

        public WordsInfo(string _FrenchWordToTranslate, int _FrenchWordLength)
        {
            FrenchWord_ToTranslate = _FrenchWordToTranslate;
            FrenchWord_Length = _FrenchWordLength;
        }

        public string FrenchWord_ToTranslate   
        {
            get; set;
        }

        public int FrenchWord_Length
        {
            get; set;
        }
    }

}
