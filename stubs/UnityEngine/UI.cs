// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour). Nothing is drawn: text is
// measured by one fixed rule, each character half the font size wide and a line one font size high.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of the UI components; an object holding one has a RectTransform.</summary>
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    /// <summary>What Text and InputField share: their text and its measured size.</summary>
    public abstract class TextElement : UIBehaviour
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;

        /// <summary>The widest line.</summary>
        public float preferredWidth => text.Split('\n').Max(line => line.Length) * fontSize / 2f;

        /// <summary>The lines after wrapping at the RectTransform's width, times the line height.</summary>
        public float preferredHeight
        {
            get
            {
                var perLine = Math.Max(1, (int)(((RectTransform)transform).sizeDelta.x / (fontSize / 2f)));
                return text.Split('\n').Sum(line => Math.Max(1, (line.Length + perLine - 1) / perLine)) * fontSize;
            }
        }
    }

    public class Text : TextElement
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class InputField : TextElement
    {
    }

    /// <summary>Stacks its active children vertically.</summary>
    public class LayoutGroup : UIBehaviour
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>Rebuilds the layouts below first, then sets the layout's height to the sum of its active children's.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            float height = 0;
            for (var i = 0; i < layoutRoot.childCount; i++)
            {
                var child = layoutRoot.GetChild(i);
                if (!child.gameObject.activeSelf) continue;
                if (child.GetComponent<LayoutGroup>() != null) ForceRebuildLayoutImmediate((RectTransform)child);
                if (child is RectTransform rect) height += rect.sizeDelta.y;
            }
            layoutRoot.sizeDelta = new Vector2(layoutRoot.sizeDelta.x, height);
        }
    }
}
