// A stand-in for the Unity engine's event system, not Unity: just what UGUIExt and its example
// call. There is no EventSystem; a host delivers pointer events with ExecuteEvents.Execute.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (handler, eventData) => handler.OnPointerEnter((PointerEventData)eventData);

        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (handler, eventData) => handler.OnPointerExit((PointerEventData)eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (handler, eventData) => handler.OnPointerDown((PointerEventData)eventData);

        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (handler, eventData) => handler.OnPointerUp((PointerEventData)eventData);

        /// <summary>
        /// Calls functor on each component of target that is a T; true when there was one.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (Component component in target.components.ToArray())
            {
                if (component is T handler)
                {
                    functor(handler, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}
