// Stand-in for Unity's UI package (not Unity): widgets that keep their values; a Button runs its
// onClick when tapped while active in the hierarchy and interactable.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>For the host: a tap on the button. Like Unity, an exception in a handler is logged.</summary>
        public bool Tap()
        {
            if (!interactable || !gameObject.activeInHierarchy)
                return false;
            try
            {
                onClick.Invoke();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + " in " + name);
            }
            return true;
        }
    }

    public class Slider : Behaviour
    {
        float value_;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A new value is passed to onValueChanged.</summary>
        public float value
        {
            get => value_;
            set
            {
                if (value_ == value)
                    return;
                value_ = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
