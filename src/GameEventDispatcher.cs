/*
 * Keeps one multicast OnGameEvent delegate per event name in a static dictionary. AddListener
 * combines listeners into that delegate, and RemoveListener takes them out and drops the entry
 * once it is empty. Dispatch looks up the event's runtime class name and invokes every listener
 * under it in the order they were added.
 */
using System.Collections.Generic;

/// <summary>
/// Sends game events to the listeners registered under the event's class name.
/// </summary>
public static class GameEventDispatcher
{
    private static Dictionary<string, OnGameEvent> listeners = new Dictionary<string, OnGameEvent>();

    public static void AddListener(string eventName, OnGameEvent listener)
    {
        OnGameEvent current;
        // A missing key leaves current null, and null plus a listener is just that listener, so
        // the first AddListener needs no special case.
        listeners.TryGetValue(eventName, out current);
        listeners[eventName] = current + listener;
    }

    public static void RemoveListener(string eventName, OnGameEvent listener)
    {
        OnGameEvent current;
        if (listeners.TryGetValue(eventName, out current))
        {
            current -= listener;
            if (current == null)
                listeners.Remove(eventName);
            else
                listeners[eventName] = current;
        }
    }

    public static void Dispatch(object sender, GameEvent evt)
    {
        OnGameEvent current;
        if (listeners.TryGetValue(evt.GetType().Name, out current))
            current(sender, evt);
    }
}
