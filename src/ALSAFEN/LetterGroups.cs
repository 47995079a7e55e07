/*
 * Serializable holder that pairs a WordsNumberInLevel value with two transforms, a main section
 * and a mini section.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LetterGroups
    {
        public WordsNumberInLevel wordsNumberInLevel;

        public Transform mainSectionTransform;
        public Transform miniSectionTransform;
    }

}
