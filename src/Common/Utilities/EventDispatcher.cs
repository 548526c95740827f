/*
 * Keeps one multicast delegate per event type in a shared instance. Dispatch invokes only the
 * delegate stored under exactly typeof(T), so a listener for a base type does not hear derived
 * events.
 */
using System;
using System.Collections.Generic;

namespace Common.Utilities
{
    public class EventDispatcher
    {
        public static readonly EventDispatcher Instance = new EventDispatcher();

        private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

        public void AddListener<T>(Action<T> listener)
        {
            listeners.TryGetValue(typeof(T), out var current);
            listeners[typeof(T)] = Delegate.Combine(current, listener);
        }

        public void RemoveListener<T>(Action<T> listener)
        {
            listeners.TryGetValue(typeof(T), out var current);
            // Removing the last listener stores null under the key, and Dispatch then skips it.
            listeners[typeof(T)] = Delegate.Remove(current, listener);
        }

        public void Dispatch<T>(T gameEvent)
        {
            listeners.TryGetValue(typeof(T), out var current);
            (current as Action<T>)?.Invoke(gameEvent);
        }
    }
}
