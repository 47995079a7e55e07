// Stand-in for Unity's UI package (UnityEngine.UI): Button, Image and Text, with the members
// that the game calls. The host taps a button through onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            /// <summary>A handler that throws is logged and the game goes on.</summary>
            public void Invoke()
            {
                foreach (Action listener in listeners.ToArray())
                {
                    try
                    {
                        listener();
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        public Transform rectTransform => transform;

        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }
}
