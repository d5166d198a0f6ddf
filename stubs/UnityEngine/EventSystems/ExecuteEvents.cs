// Stand-in for the Unity engine's ExecuteEvents: calls an event's handler on the active, enabled
// components of a GameObject.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static partial class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 aHandler, BaseEventData aEventData);

        public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler =
            (h, d) => h.OnPointerEnter((PointerEventData)d);

        public static readonly EventFunction<IPointerExitHandler> pointerExitHandler =
            (h, d) => h.OnPointerExit((PointerEventData)d);

        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler =
            (h, d) => h.OnPointerClick((PointerEventData)d);

        public static readonly EventFunction<IBeginDragHandler> beginDragHandler =
            (h, d) => h.OnBeginDrag((PointerEventData)d);

        public static readonly EventFunction<IDragHandler> dragHandler =
            (h, d) => h.OnDrag((PointerEventData)d);

        public static readonly EventFunction<IEndDragHandler> endDragHandler =
            (h, d) => h.OnEndDrag((PointerEventData)d);

        public static readonly EventFunction<ISubmitHandler> submitHandler =
            (h, d) => h.OnSubmit(d);

        /// <summary>Calls the handler on each of aTarget's components that takes the event; true if any did.</summary>
        public static bool Execute<T>(GameObject aTarget, BaseEventData aEventData, EventFunction<T> aFunctor)
            where T : IEventSystemHandler
        {
            List<T> lHandlers = Handlers<T>(aTarget);
            foreach (T lHandler in lHandlers)
            {
                // In this stub an exception thrown by a handler is not caught, so it ends the loop
                // and skips the remaining handlers, unlike Unity, which logs it and moves on to
                // the next handler.
                aFunctor(lHandler, aEventData);
            }
            return lHandlers.Count > 0;
        }

        private static List<T> Handlers<T>(GameObject aTarget)
        {
            List<T> lHandlers = new List<T>();
            if (aTarget == null || !aTarget.activeInHierarchy)
            {
                return lHandlers;
            }
            foreach (Component lComponent in aTarget.GetComponents<Component>())
            {
                if (lComponent is T lHandler && (!(lComponent is Behaviour lBehaviour) || lBehaviour.isActiveAndEnabled))
                {
                    lHandlers.Add(lHandler);
                }
            }
            return lHandlers;
        }
    }
}
