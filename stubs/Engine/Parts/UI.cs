// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): Graphic, Image, Text, Selectable, Button,
// ScrollRect, Canvas, CanvasScaler, CanvasGroup, EventSystem. Nothing is drawn; clicks come from the host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        float _alpha = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; } = InputButton.Left;
        public Vector2 position { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> _systems = new List<EventSystem>();
        static EventSystem() { EngineHost.AfterReset += () => _systems.Clear(); }

        /// The first enabled EventSystem (one enabled earlier wins), or null.
        public static EventSystem current
        {
            get { _systems.RemoveAll(e => e == null); return _systems.Count > 0 ? _systems[0] : null; }
            set { _systems.Remove(value); if (value != null) _systems.Insert(0, value); }
        }

        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        protected virtual void OnEnable() { if (!_systems.Contains(this)) _systems.Add(this); }
        protected virtual void OnDisable() => _systems.Remove(this);

        /// Whether the pointer is over UI: the host says (EngineHost.PointerOverUI).
        public bool IsPointerOverGameObject() => EngineHost.PointerOverUI;
        public bool IsPointerOverGameObject(int pointerId) => EngineHost.PointerOverUI;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => _override ?? sprite; set => _override = value; }
        Sprite _override;
        public Type type { get; set; } = Type.Simple;
        public bool preserveAspect { get; set; }
        public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
        float _fill = 1f;
        /// Clicks on pixels with alpha below this fall through (0: the whole rectangle takes clicks).
        public float alphaHitTestMinimumThreshold { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get => _text; set => _text = value ?? ""; }
        string _text = "";
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// interactable, and no CanvasGroup above says otherwise (a group ignoring its parents stops the walk).
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled)
                {
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) break;
                }
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get => _onClick; set => _onClick = value; }
        [SerializeField] ButtonClickedEvent _onClick = new ButtonClickedEvent();

        /// What the EventSystem calls on a left click: onClick runs if the button is active and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        /// The visible area; without one, the ScrollRect's own rectangle, as in Unity.
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        public void StopMovement() => velocity = Vector2.zero;

        RectTransform View => viewport != null ? viewport : transform as RectTransform;
        float Overflow => content == null ? 0f : content.rect.height - (View != null ? View.rect.height : 0f);

        /// 1 with the content at the top (anchoredPosition.y 0), 0 once scrolled to the bottom (y ≥ content height −
        /// viewport height); 0 when the content is not taller than the viewport. Setting it moves the content.
        public float verticalNormalizedPosition
        {
            get
            {
                float range = Overflow;
                if (content == null || range <= 0f) return 0f;
                return 1f - Mathf.Clamp01(content.anchoredPosition.y / range);
            }
            set
            {
                float range = Overflow;
                if (content == null || range <= 0f) return;
                var p = content.anchoredPosition;
                content.anchoredPosition = new Vector2(p.x, (1f - Mathf.Clamp01(value)) * range);
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }

        public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; } = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }
}
