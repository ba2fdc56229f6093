// Stand-in for Unity's UI module (UGUI) and UnityEvents: the UI components without drawing or layout, plus host helpers to click and scroll.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        /// <summary>Listeners are called on a copy, so a listener may add or remove listeners.</summary>
        protected static void Call<TDelegate>(List<TDelegate> listeners, Action<TDelegate> call)
        {
            foreach (TDelegate listener in listeners.ToArray())
            {
                call(listener);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke()
        {
            Call(m_Listeners, listener => listener());
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>
        /// Host helper, not Unity API: a click on this button. When the button's object is active
        /// it becomes the current event system's selection (an event system is made if the scene
        /// has none), and onClick runs when the component is enabled and interactable. A
        /// listener's exception is logged, as Unity's event system does.
        /// </summary>
        public void HostClick()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (EventSystem.current == null)
            {
                new GameObject("EventSystem", typeof(EventSystem));
            }
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            try
            {
                m_OnClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class Slider : Selectable
    {
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    /// <summary>
    /// Scroll view without inertia or clamping: content moves only by drags.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;

        /// <summary>
        /// Host helper, not Unity API: a one-finger drag by deltaPixels over the scroll view. When
        /// this ScrollRect is active and enabled, the content's anchoredPosition moves by the delta
        /// along the enabled axes.
        /// </summary>
        public void HostScroll(Vector2 deltaPixels)
        {
            if (IsActive() && content != null)
            {
                Vector2 p = content.anchoredPosition;
                if (horizontal)
                {
                    p.x += deltaPixels.x;
                }
                if (vertical)
                {
                    p.y += deltaPixels.y;
                }
                content.anchoredPosition = p;
            }
        }
    }
}
