/*
 * Serializable level entry holding a word's text and a length, which LoadDataFromJson builds from
 * the word data. The length is stored as given and is not measured from the text.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelContent_Json
    {
        public string content;
        public int Length;

        public LevelContent_Json (string _Content, int _Length)
        {
            content = _Content;
            Length = _Length;
        }
    }
}
