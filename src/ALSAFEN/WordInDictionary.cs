/*
 * Serializable record of a word's content string and a byte array named hintList.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class WordInDictionary
    {
        public string content;
        public byte[] hintList;
    }
}
