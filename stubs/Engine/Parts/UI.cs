// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): UI data and the EventSystem. Nothing is drawn; clicks come from the host.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get => _alpha; set => _alpha = Mathf.Clamp01(value); }
        float _alpha = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> _systems = new List<EventSystem>();
        static EventSystem() { EngineHost.AfterReset += () => _systems.Clear(); }

        /// The first enabled EventSystem (one enabled earlier wins), or null.
        public static EventSystem current { get { _systems.RemoveAll(e => e == null); return _systems.Count > 0 ? _systems[0] : null; } }

        void OnEnable() { if (!_systems.Contains(this)) _systems.Add(this); }
        void OnDisable() => _systems.Remove(this);

        /// The host says whether the pointer is over UI (EngineHost.PointerOverUI).
        public bool IsPointerOverGameObject() => EngineHost.PointerOverUI;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        /// Clicks on pixels with alpha below this fall through (0: the whole rectangle takes clicks).
        public float alphaHitTestMinimumThreshold { get; set; }
    }

    public class Text : MonoBehaviour
    {
        public string text { get => _text; set => _text = value ?? ""; }
        string _text = "";
    }

    /// The host's click invokes onClick of an active, interactable Button.
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        /// The visible area; without one, the ScrollRect's own rectangle, as in Unity.
        public RectTransform viewport { get; set; }

        /// No inertia runs here, so there is no movement to stop.
        public void StopMovement() { }

        /// 1 with the content at the top (anchoredPosition.y 0), 0 once scrolled to the bottom (y ≥ content height −
        /// viewport height), and 0 when the content is not taller than the viewport.
        public float verticalNormalizedPosition
        {
            get
            {
                RectTransform view = viewport != null ? viewport : transform as RectTransform;
                float range = content == null ? 0f : content.sizeDelta.y - (view != null ? view.sizeDelta.y : 0f);
                return range <= 0f ? 0f : 1f - Mathf.Clamp01(content.anchoredPosition.y / range);
            }
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }
}
