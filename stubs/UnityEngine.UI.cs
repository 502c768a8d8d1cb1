// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and TextMesh Pro (TMPro):
// only the members that the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction listener) => listeners.Add(listener);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// verticalNormalizedPosition is a plain field in this stub, so setting it scrolls nothing,
        /// unlike Unity's ScrollRect, where it moves the content.
        /// </summary>
        public float verticalNormalizedPosition;
    }
}

namespace TMPro
{
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
        public FontStyles fontStyle;
    }
}
