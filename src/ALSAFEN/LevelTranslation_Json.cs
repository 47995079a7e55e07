/*
 * Serializable translation entry holding text and a length, kept index-aligned with
 * LevelContent_Json. LoadDataFromJson adds one empty entry with length 0 for each word.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelTranslation_Json
    {
        public string content;
		public int Length;

		public LevelTranslation_Json(string _Content, int _Length)
        {
            content = _Content;
            Length = _Length;
        }
    }
}
