// Stand-in for Unity's UI package (UnityEngine.UI): plain components holding the values the
// game's scripts read and set. It is not Unity.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
    public class Toggle : Selectable { public bool isOn; }
    public class InputField : Selectable { public string text = ""; }
    public class GridLayoutGroup : Behaviour { public Vector2 cellSize; }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public override string ToString() => text;
        }

        public List<OptionData> options = new List<OptionData>();
        int selected;

        // As in Unity, the value is clamped to the options.
        public int value { get => selected; set => selected = Mathf.Clamp(value, 0, options.Count - 1); }
    }
}
