/*
 * Drives one level button. SetUp stores the level's word, its length and its translation, then
 * redraws the lock and star display. PrepareToPlay later hands those stored values, with the level
 * number, to GameManager.LevelStart. The GameManager reference is taken in Start, so PrepareToPlay
 * works only after Start has run. UpdateInformation can also be called alone to refresh the
 * display without touching the stored word.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace ALSAFEN
{
    public class LevelScript : MonoBehaviour
    {
        private GameManager gameManager;
        public Button button;
        public Image[] stars;
        public Transform CheckBox;
        public GameObject Check3;
        public GameObject lockIcon;

        private int length;
        private string content;

        private int translationLength;
        private string translationContent;

        public Sprite emptyStar;
        public Sprite normalStar;
        public Sprite bigStar;

        private CURRENTGROUP group;

        void Start()
        {
            gameManager = GameManager.Instance;
        }

        public void SetUp(int isUnlocked, int starNumber, int length, string content, int translationLength, string translationContent)
        {
            UpdateInformation(isUnlocked, starNumber);

            this.length = length;
            this.content = content;
            this.translationLength = translationLength;
            this.translationContent = translationContent;
        }

        /// <summary>
        /// Arguments reach LevelStart in a different order than SetUp received them: length,
        /// content, level, then translation content before translation length.
        /// </summary>
        public void PrepareToPlay(int level)
        {
            gameManager.LevelStart(length, content, level, translationContent, translationLength);
        }

        /// <summary>
        /// An isUnlocked of 0 means locked, and any other value unlocks. A starNumber from 1 to 3
        /// fills that many stars from the left, and 4 or more switches to a layout with an enlarged
        /// middle star.
        /// </summary>
        public void UpdateInformation(int isUnlocked, int starNumber)
        {
            // Every star is reset to an empty sprite at native size and scale 0.4, and the check
            // box is hidden, so the branches below only need to turn things on.
            for (var i = stars.Length - 1; i >= 0; i--)
            {
                stars[i].sprite = emptyStar;
                stars[i].SetNativeSize();
                stars[i].rectTransform.localScale = new Vector3(.4f, .4f, .4f);
                CheckBox.gameObject.SetActive(false);
                Debug.Log("unlocked1");
			}

            if (isUnlocked == 0)
            {
                button.interactable = false;
                // Hiding the first star's parent hides the whole star row, so stars needs at least
                // one element.
                stars[0].transform.parent.gameObject.SetActive(false);
                lockIcon.SetActive(true);
                Debug.Log("unlocked2");
			}
            else
            {
                button.interactable = true;
                stars[0].transform.parent.gameObject.SetActive(true);
                lockIcon.SetActive(false);
                Debug.Log("unlocked3");

                if (starNumber < 4)
                {
                    // Example: a starNumber of 2 sets stars[0] and stars[1] to normalStar and
                    // leaves stars[2] empty. A starNumber of 0 leaves every star empty and the
                    // check box hidden.
                    for (var i = 0; i < starNumber; i++)
                    {
                        stars[i].sprite = normalStar;
                        Debug.Log("unlocked4");
                        CheckBox.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Here the outer stars are normal and the middle one becomes bigStar at its
                    // own native size, scaled to 0.35 instead of 0.4. This branch needs at least
                    // three stars.
                    stars[2].sprite = stars[0].sprite = normalStar;
                    stars[1].sprite = bigStar;
                    stars[1].SetNativeSize();
                    stars[1].rectTransform.localScale = new Vector3(.35f, .35f, .35f);
                    Debug.Log("unlocked5");
                    CheckBox.gameObject.SetActive(true);
                }
            }
        }
    }
}
