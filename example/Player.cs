/*
 * Plays the game from outside: every lookup goes through Visible, which walks the engine's root
 * objects, so only what sits under active panels can be clicked, dragged or listed. Click fires a
 * button's listeners directly, Drag replays a trace as the mouse messages a tile would receive,
 * and Screen turns the current panels, tiles and answer slots into text lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAFEN;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The player's side: taps buttons, traces letter tiles, and reads what the screen shows.
    /// </summary>
    public static class Player
    {
        /// <summary>Taps the visible button of that name; a locked one does nothing.</summary>
        public static bool Click(string name)
        {
            // Names are matched exactly and the first hit wins; several panels have a Back button,
            // so this relies on only one of those panels being active.
            Button button = Visible<Button>().FirstOrDefault(b => b.name == name);
            if (button == null)
            {
                Console.WriteLine("no button " + name + " on the screen");
                return false;
            }
            // A locked button still returns true, so false always means that no button of that
            // name was found.
            if (button.interactable)
                button.onClick.Invoke();
            return true;
        }

        /// <summary>Presses tile numbers[0] (counted from 1), slides over the others in order and releases.</summary>
        public static void Drag(params int[] numbers)
        {
            List<LetterScript> tiles = Tiles();
            // Numbers count from 1, and one bad number cancels the whole drag before any message
            // is sent; with no tiles on screen the message reads 1 to 0.
            if (numbers.Length == 0 || numbers.Any(n => n < 1 || n > tiles.Count))
            {
                Console.WriteLine("tiles are numbered 1 to " + tiles.Count);
                return;
            }
            GameObject first = tiles[numbers[0] - 1].gameObject;
            Engine.SendMessage(first, "OnMouseDown");
            foreach (int n in numbers.Skip(1))
                Engine.SendMessage(tiles[n - 1].gameObject, "OnMouseEnter");
            // The release goes to the pressed tile, as Unity sends OnMouseUp to the object that
            // received OnMouseDown.
            Engine.SendMessage(first, "OnMouseUp");
        }

        public static List<LetterScript> Tiles() => Visible<LetterScript>().ToList();

        /// <summary>The answer slots of the level on the board, in phrase order.</summary>
        public static List<MiniLetterScript> Slots() =>
            Visible<SpriteRenderer>().Where(s => s.name == "Slot(Clone)").Select(s => s.GetComponentInChildren<MiniLetterScript>(true)).ToList();

        public static string Screen()
        {
            var lines = new List<string>
            {
                "buttons: " + string.Join(" ", Visible<Button>().Select(b => "[" + b.name + (b.interactable ? "" : " (locked)") + "]")),
                "images: " + string.Join(" | ", Visible<Image>().Where(i => i.sprite != null).Select(i => i.name + "=" + i.sprite.name)),
                "texts: " + string.Join(" | ", Visible<Text>().Where(t => t.text != string.Empty).Select(t => t.name + "=" + t.text)),
            };
            List<LetterScript> tiles = Tiles();
            if (tiles.Count > 0)
            {
                // For example, a second tile holding B that is already used prints 2:B(used).
                lines.Add("tiles: " + string.Join(" ", tiles.Select((t, i) => (i + 1) + ":" + t.Alphabet + (t.IsSelected ? "(used)" : ""))));
                Queue<MiniLetterScript> slots = new Queue<MiniLetterScript>(Slots());
                string content = GameManager.Instance.currentContent;
                // Each non-space character of the phrase takes the next slot, so the slots must
                // come in phrase order and match those characters in number; too few makes Dequeue
                // throw on the empty queue.
                lines.Add("slots: " + string.Join(" ", content.Select(c => c == ' ' ? " " : Shown(slots.Dequeue()))));
            }
            // Drops the lines with nothing after the colon, such as texts: when no label has text.
            return string.Join(Environment.NewLine, lines.Where(l => !l.EndsWith(": ")));
        }

        /// <summary>
        /// A hidden slot letter prints as an underscore.
        /// </summary>
        private static string Shown(MiniLetterScript slot) => slot.gameObject.activeInHierarchy ? slot.Alphabet.ToString() : "_";

        private static IEnumerable<T> Visible<T>() =>
            Engine.Roots.Where(root => root.activeSelf).SelectMany(root => root.GetComponentsInChildren<T>());
    }
}
