/*
 * Inspector-wired UI references for a level entry: its button, a fakeStars object array and an
 * array of star sprites.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALSAFEN
{
	public class LevelInfo : MonoBehaviour
	{
		[Header("UI")]
		public Button button;
		public GameObject[] fakeStars;
		public Sprite[] star;
	}
}
