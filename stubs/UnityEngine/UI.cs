// Stand-in for Unity's UI module (UGUI) and UnityEvents: the UI components without drawing or layout, plus host helpers to click and scroll.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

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

        public void RemoveListener(UnityAction call)
        {
            m_Listeners.Remove(call);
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

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_Listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            m_Listeners.Clear();
        }

        public void Invoke(T0 arg0)
        {
            Call(m_Listeners, listener => listener(arg0));
        }
    }
}

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public float planeDistance { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }

    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public void SetNativeSize()
        {
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
            ConstantPhysicalSize = 2
        }

        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic { get; set; }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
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

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Press();
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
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
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue;
        private float m_MaxValue = 1f;
        private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public bool wholeNumbers { get; set; }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value, false);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value, false);
            }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value); }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (wholeNumbers)
            {
                v = Mathf.Round(v);
            }
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            if (notify)
            {
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>
    /// Scroll view without inertia or clamping: content moves only by drags. Normalized
    /// positions take the content's size (sizeDelta) against the viewport's (rect).
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public Vector2 velocity { get; set; }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                horizontalNormalizedPosition = value.x;
                verticalNormalizedPosition = value.y;
            }
        }

        public float horizontalNormalizedPosition
        {
            get
            {
                float range = ScrollRange().x;
                return range > 0f ? -content.anchoredPosition.x / range : 0f;
            }
            set
            {
                Vector2 p = content.anchoredPosition;
                p.x = -value * ScrollRange().x;
                SetContentPosition(p);
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                float range = ScrollRange().y;
                return range > 0f ? 1f - content.anchoredPosition.y / range : 0f;
            }
            set
            {
                Vector2 p = content.anchoredPosition;
                p.y = (1f - value) * ScrollRange().y;
                SetContentPosition(p);
            }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }

        /// <summary>
        /// Host helper, not Unity API: a one-finger drag by deltaPixels over the scroll view.
        /// Sends begin-drag, drag and end-drag to the active drag handlers on this object and on
        /// the content; when this ScrollRect is active and enabled, the content's anchoredPosition
        /// moves by the delta along the enabled axes.
        /// </summary>
        public void HostScroll(Vector2 deltaPixels)
        {
            List<Component> handlers = new List<Component>();
            CollectHandlers(gameObject, handlers);
            if (content != null && content.gameObject != gameObject)
            {
                CollectHandlers(content.gameObject, handlers);
            }

            Vector2 start = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.button = PointerEventData.InputButton.Left;
            data.pressPosition = start;
            data.position = start;
            data.pointerDrag = gameObject;

            foreach (Component handler in handlers)
            {
                IBeginDragHandler begin = handler as IBeginDragHandler;
                if (begin != null && handler != null)
                {
                    begin.OnBeginDrag(data);
                }
            }
            data.dragging = true;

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
                SetContentPosition(p);
            }

            data.delta = deltaPixels;
            data.position = start + deltaPixels;
            foreach (Component handler in handlers)
            {
                IDragHandler drag = handler as IDragHandler;
                if (drag != null && handler != null)
                {
                    drag.OnDrag(data);
                }
            }

            data.dragging = false;
            data.delta = Vector2.zero;
            foreach (Component handler in handlers)
            {
                IEndDragHandler end = handler as IEndDragHandler;
                if (end != null && handler != null)
                {
                    end.OnEndDrag(data);
                }
            }
        }

        private static void CollectHandlers(GameObject target, List<Component> handlers)
        {
            foreach (Component component in target.GetComponents<Component>())
            {
                Behaviour behaviour = component as Behaviour;
                if (component is IEventSystemHandler && (behaviour == null || behaviour.isActiveAndEnabled))
                {
                    handlers.Add(component);
                }
            }
        }

        private void SetContentPosition(Vector2 position)
        {
            if (content.anchoredPosition == position)
            {
                return;
            }
            content.anchoredPosition = position;
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        private Vector2 ScrollRange()
        {
            RectTransform view = viewport != null ? viewport : transform as RectTransform;
            Vector2 viewSize = view != null ? view.rect.size : Vector2.zero;
            Vector2 contentSize = content != null ? content.sizeDelta : Vector2.zero;
            return new Vector2(Mathf.Max(contentSize.x - viewSize.x, 0f), Mathf.Max(contentSize.y - viewSize.y, 0f));
        }
    }
}
