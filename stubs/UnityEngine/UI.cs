// Stand-in for Unity's UI components: the state that the game's scripts set and the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    /// <summary>
    /// Nothing in this stub calls onClick on a click, unlike Unity's Button, which does.
    /// </summary>
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> _calls = new List<Action>();

            public void AddListener(Action call)
            {
                _calls.Add(call);
            }

            public void Invoke()
            {
                foreach (var call in _calls.ToArray())
                    call();
            }
        }
    }
}
