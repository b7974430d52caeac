// Stand-in for the Corgi Engine's event system (MoreMountains.Tools): MMEventManager delivers an event struct to
// every listener registered for its type, MMEventListener<T> is what a listener implements.
using System;
using System.Collections.Generic;

namespace MoreMountains.Tools
{
    public interface MMEventListener<T>
    {
        void OnMMEvent(T eventType);
    }

    public static class MMEventManager
    {
        private static Dictionary<Type, List<object>> _listeners = new Dictionary<Type, List<object>>();

        public static void AddListener<T>(MMEventListener<T> listener) where T : struct
        {
            List<object> listeners;
            if (!_listeners.TryGetValue(typeof(T), out listeners))
            {
                listeners = new List<object>();
                _listeners[typeof(T)] = listeners;
            }
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public static void RemoveListener<T>(MMEventListener<T> listener) where T : struct
        {
            List<object> listeners;
            if (_listeners.TryGetValue(typeof(T), out listeners))
            {
                listeners.Remove(listener);
            }
        }

        public static void TriggerEvent<T>(T newEvent) where T : struct
        {
            List<object> listeners;
            if (!_listeners.TryGetValue(typeof(T), out listeners))
            {
                return;
            }
            // A copy, as a listener may stop listening while the event is delivered.
            foreach (object listener in listeners.ToArray())
            {
                // A listener destroyed without stopping to listen (its world was emptied) is dropped.
                if (listener is UnityEngine.Object && (UnityEngine.Object)listener == null)
                {
                    listeners.Remove(listener);
                    continue;
                }
                ((MMEventListener<T>)listener).OnMMEvent(newEvent);
            }
        }
    }
}
