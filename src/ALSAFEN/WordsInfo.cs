using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// A word and its length, as LoadDataFromJson reads them from the word file.
    /// </summary>
    public class WordsInfo
    {

        public WordsInfo(string _Word, int _WordLength)
        {
            Word = _Word;
            WordLength = _WordLength;
        }

        public string Word
        {
            get; set;
        }

        public int WordLength
        {
            get; set;
        }
    }

}
