/*
 * Controls one small letter tile. SetLetterSprite puts a sprite on the letter renderer, and
 * PlayHintAnimation plays "hint_appear". PlayResultAnimation hides a non-hint tile, then after a
 * delay shows it again and plays "result_appear". Both renderers are looked up lazily on first
 * use. IsHint is reset to false on every enable, so it must be set after enabling for a hint tile
 * to stay visible during the delay.
 */
using UnityEngine;

namespace ALSAFEN
{
    public class MiniLetterScript : MonoBehaviour
    {
        [SerializeField]
        private Animation anim;
        private SpriteRenderer letterBlockSprite;
        private SpriteRenderer letterSprite;

        public char Alphabet { get; set; }
        public bool IsHint { get; set; }

        private void OnEnable()
        {
            IsHint = false;
        }

        private void FindSpritesIfMissing()
        {
            if (letterSprite == null)
            {
                // GetComponentsInChildren returns this object's own renderer first, so index 1 is
                // the next SpriteRenderer found beneath it. The tile needs at least two renderers.
                letterSprite = transform.GetComponentsInChildren<SpriteRenderer>()[1];
            }

            if (letterBlockSprite == null)
            {
                letterBlockSprite = transform.GetComponent<SpriteRenderer>();
            }
        }

        public void SetLetterSprite(Sprite sprite)
        {
            FindSpritesIfMissing();
            letterSprite.sprite = sprite;
        }

        public void PlayHintAnimation()
        {
            anim.Play("hint_appear");
        }

        public void PlayResultAnimation(float delayTime)
        {
            // Hint tiles skip the hiding step and stay visible until the result animation plays.
            if (!IsHint)
            {
                FindSpritesIfMissing();
                letterBlockSprite.enabled = false;
                letterSprite.enabled = false;
            }

            // Invoke finds PlayResult by its name, so renaming that method breaks the delayed call
            // without a compile error.
            Invoke("PlayResult", delayTime);
        }

        private void PlayResult()
        {
            // The renderers used here were found in PlayResultAnimation. IsHint is read again, so
            // changing it during the delay changes which branch runs.
            if (!IsHint)
            {
                letterBlockSprite.enabled = true;
                letterSprite.enabled = true;
            }

            anim.Play("result_appear");
        }
    }
}
