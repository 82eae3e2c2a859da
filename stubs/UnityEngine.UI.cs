// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): the widgets keep their values and draw nothing; the
// host prints them. A Button's click reaches its listeners only where a player could click it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in _listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// A click: it reaches the listeners only while the button is active and no CanvasGroup on it or above it
        /// turns off interaction or raycasts.
        /// </summary>
        public bool Press()
        {
            if (!isActiveAndEnabled) return false;
            for (Transform t = transform; t is object; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || !group.blocksRaycasts)) return false;
            }
            onClick.Invoke();
            return true;
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
