/*
 * Turns Unity messages on one GameObject into C# events. The pointer enter and exit handlers raise
 * onRollover and onRollout with the object and the event data. OnDisable and OnDestroy raise
 * onDisable and onDestroy with the object. Get returns the component already on the object or adds
 * one, so callers subscribing through Get share one instance per object.
 */
using Libs.Core;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Libs.Managers
{
    /// <summary>
    /// Raises a GameObject's pointer enter and exit, and its OnDisable and OnDestroy messages, as
    /// events.
    /// </summary>
    public class EventCallBack : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public event Listener<GameObject, BaseEventData> onRollover;

        public event Listener<GameObject, BaseEventData> onRollout;

        public event Listener<GameObject> onDisable;

        public event Listener<GameObject> onDestroy;

        /// <summary>
        /// The EventCallBack on go, added the first time.
        /// </summary>
        public static EventCallBack Get(GameObject go)
        {
            // GetComponent returns the first EventCallBack on go, so a second one is never added
            // through Get.
            EventCallBack callBack = go.GetComponent<EventCallBack>();
            if (callBack == null)
            {
                callBack = go.AddComponent<EventCallBack>();
            }
            return callBack;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Each raise checks for null first, so an event with no listeners does nothing.
            if (onRollover != null)
            {
                onRollover(gameObject, eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onRollout != null)
            {
                onRollout(gameObject, eventData);
            }
        }

        private void OnDisable()
        {
            if (onDisable != null)
            {
                onDisable(gameObject);
            }
        }

        private void OnDestroy()
        {
            if (onDestroy != null)
            {
                onDestroy(gameObject);
            }
        }
    }
}
