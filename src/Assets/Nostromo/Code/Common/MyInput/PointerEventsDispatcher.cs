/*
 * Turns pointer enter and exit callbacks into two UnityEvents, exposed as OnEnter and OnExit, and
 * ignores the event data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Nostromo.Code.Common.MyInput
{
    internal class PointerEventsDispatcher : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Created by the initialisers, so both events are never null, and Scene's Fill leaves them
        /// as they are.
        /// </summary>
        [SerializeField] private UnityEvent onEnter = new UnityEvent();
        [SerializeField] private UnityEvent onExit = new UnityEvent();

        internal UnityEvent OnEnter => onEnter;
        internal UnityEvent OnExit => onExit;

        public void OnPointerEnter(PointerEventData eventData) => onEnter.Invoke();

        public void OnPointerExit(PointerEventData eventData) => onExit.Invoke();
    }
}
