using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALSAFEN
{
    /// <summary>
    /// A letter tile that the player traces. A press on a tile starts a drawing, sliding onto other
    /// tiles adds them, and the release checks the drawing against the phrase.
    /// </summary>
    public class LetterScript : MonoBehaviour
    {
        /// <summary>
        /// The tiles of the drawing in progress, in the order they were added.
        /// </summary>
        private static readonly List<LetterScript> drawing = new List<LetterScript>();

        [SerializeField]
        private Animation anim;
        private SpriteRenderer letterSprite;

        public string Alphabet { get; set; }
        public bool IsSelected { get; set; }
        public bool IsPicking { get; set; }
        public bool Undo { get; set; }
        public Vector3 Destination { get; set; }
        public float OffsetDistanceOnAxis_X { get; set; }

        /// <summary>
        /// LevelGenerator.Undo switches the tile off and on with Undo set, which frees it again.
        /// </summary>
        private void OnEnable()
        {
            if (Undo)
            {
                IsSelected = false;
                IsPicking = false;
                Undo = false;
                anim.Play("letter_idle");
            }
        }

        /// <summary>
        /// Shows the letter on the tile and makes it a fresh, unused tile. The letter renderer is
        /// the second SpriteRenderer found, the first being the tile's own block.
        /// </summary>
        public void Set(Letter letter)
        {
            if (letterSprite == null)
            {
                letterSprite = transform.GetComponentsInChildren<SpriteRenderer>()[1];
            }

            Alphabet = letter.Alphabet;
            letterSprite.sprite = letter.sprite;
            IsSelected = false;
            IsPicking = false;
        }

        /// <summary>
        /// Slides the tile from its spread-out start, OffsetDistanceOnAxis_X to the right, onto
        /// Destination.
        /// </summary>
        public void Appear()
        {
            StartCoroutine(MoveToDestination(new Vector3(Destination.x + OffsetDistanceOnAxis_X, Destination.y, Destination.z)));
        }

        private IEnumerator MoveToDestination(Vector3 start)
        {
            for (float t = 0; t < 1; t += Time.deltaTime * 2)
            {
                transform.localPosition = Vector3.Lerp(start, Destination, t);
                yield return null;
            }

            transform.localPosition = Destination;
        }

        /// <summary>
        /// Marks the tile as used by a found word.
        /// </summary>
        public void Bound()
        {
            anim.Play("letter_bound");
        }

        private void OnMouseDown()
        {
            if (!GameManager.Instance.EndGame && !IsSelected)
            {
                drawing.Clear();
                GameManager.Instance.drawingStringTxt.text = string.Empty;
                Pick();
            }
        }

        private void OnMouseEnter()
        {
            if (drawing.Count > 0 && !IsSelected && !IsPicking)
            {
                Pick();
            }
        }

        /// <summary>
        /// The tiles are still picking while the drawing is checked, so that ShowResults can find
        /// the ones that spelled the word.
        /// </summary>
        private void OnMouseUp()
        {
            if (drawing.Count == 0)
            {
                return;
            }

            string drawingString = string.Empty;
            foreach (LetterScript letter in drawing)
            {
                drawingString += letter.Alphabet;
            }

            GameManager.Instance.CheckResults(drawingString);

            foreach (LetterScript letter in drawing)
            {
                letter.IsPicking = false;
            }
            drawing.Clear();
            GameManager.Instance.drawingStringTxt.text = string.Empty;
        }

        private void Pick()
        {
            IsPicking = true;
            drawing.Add(this);
            if (GameManager.Instance.SFXStatus == 1)
            {
                SoundManager.Instance.sfxBlockDrag.Play();
            }
            GameManager.Instance.drawingStringTxt.text += Alphabet;
        }
    }
}
