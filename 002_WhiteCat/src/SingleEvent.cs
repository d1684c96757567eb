/*
 * An event bus keyed by T. Each key maps to one multicast EventHandler. Subscribe combines a
 * handler into it, Unsubscribe removes one, and Notify synchronously invokes every handler for the
 * key with the key and an untyped payload. Notifying a key with no subscribers does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 单个事件空间
/// </summary>
public class SingleEvent<T>
{
    //============================================================
    /// <summary>
    /// 事件回调
    /// </summary>
    /// <param name="eventId">事件类型</param>
    /// <param name="para">回调参数</param>
    public delegate void EventHandler(T eventId, object para);

    //============================================================
    private Dictionary<T, EventHandler> _EventHandlers;

    //============================================================
    public SingleEvent()
    {
        _EventHandlers = new Dictionary<T, EventHandler>();
    }

    //============================================================
    public void Subscribe(T eventId, EventHandler handler)
    {
        if (_EventHandlers == null)
            return;

        // Subscribing the same handler twice makes it run twice and need two Unsubscribe calls.
        if (_EventHandlers.ContainsKey(eventId))
            _EventHandlers[eventId] += handler;
        else
            _EventHandlers.Add(eventId, handler);
    }

    public void Unsubscribe(T eventId, EventHandler handler)
    {
        if (_EventHandlers == null)
            return;

        // Removing the last handler leaves the key mapped to null, which Notify checks for.
        if (_EventHandlers.ContainsKey(eventId))
            _EventHandlers[eventId] -= handler;
    }

    public void Notify(T eventId, object para)
	{
		if (_EventHandlers == null || !_EventHandlers.ContainsKey(eventId) || _EventHandlers[eventId] == null)
			return;
		// Handlers run in subscription order, and an exception in one stops the rest.
		_EventHandlers[eventId](eventId, para);
	}
}
