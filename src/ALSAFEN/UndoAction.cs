/*
 * Record holding a list of LetterScript and a list of MiniLetterScript objects. Both lists start
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    public class UndoAction
    {
        public List<LetterScript> letters;
        public List<MiniLetterScript> miniLetters;
    }
}
