// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): the widgets' values,
// with nothing drawn. Button.Click is the host's tap on a button.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        /// <summary>The player's tap: only an active, interactable button reacts.</summary>
        public void Click()
        {
            if (gameObject.activeInHierarchy && interactable)
                onClick.Invoke();
        }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// A plain field, not clamped to a range as Unity's Slider value is.
        /// </summary>
        public float value;
    }

    public class Dropdown : MonoBehaviour
    {
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        /// <summary>
        /// Setting value does nothing else here; Unity would refresh captionText and raise
        /// onValueChanged.
        /// </summary>
        public int value;

        public class OptionData
        {
            public string text;
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution;
    }
}
