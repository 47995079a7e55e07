/*
 * Holds inspector-assigned AudioSource references for menu and in-game background music and for
 * button and gameplay sound effects, reached through a static Instance. Awake keeps the first
 * instance and destroys the GameObject of any later one, so one set remains.
 */
using UnityEngine;

namespace ALSAFEN
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }

        //BACKGROUND_MUSICS
        public AudioSource menuBG;
        public AudioSource ingameBG;
        //SOUND_INTERACTIONS
        public AudioSource btnClick;
        public AudioSource btnPlay;
        public AudioSource btnHint;
        public AudioSource sfxBlockDrag;
        public AudioSource sfxWrongAnswer;
        public AudioSource sfxWordlistComplete;
        public AudioSource sfxFontDown;
        public AudioSource sfxGradeStar;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }        
    }
}
