// Stand-in for the GameToolkit Localization asset (an outside Unity package, not served here):
// it keeps the current language, which is all the game asks of it.
using UnityEngine;

namespace GameToolkit.Localization
{
    public class Localization : ScriptableObject
    {
        public static Localization Instance { get; } = new Localization();

        public SystemLanguage CurrentLanguage { get; set; }
    }
}
