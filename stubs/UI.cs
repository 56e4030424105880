// Stand-in for Unity's UI components (UnityEngine.UI): state only, nothing is drawn. A button's
// onClick runs its listeners only through Click, and only while the button is interactable.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        /// <summary>A listener that throws is reported and the others still run, as in Unity.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try { call(); }
                catch (System.Exception e) { System.Console.Error.WriteLine(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A press: it does nothing while the button cannot be pressed.</summary>
        public void Click()
        {
            if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
