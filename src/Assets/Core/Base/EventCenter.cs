/*
 * Keeps one combined delegate per EventDef and dispatches events to it. AddListener checks through
 * OnListenerAdding and then chains the handler onto the entry. RemoveListener checks through
 * OnListenerRemoving and unchains the handler, and OnListenerRemoved drops the entry once it is
 * empty. Each event is meant to carry one signature: BroadCast calls the stored delegate only when
 * it is exactly the Callback type matching its own argument types, and otherwise does nothing. All
 * state lives in one static dictionary, which RemoveAll clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EventCenter {

    /// <summary>
    /// Maps each event to a multicast delegate whose runtime type fixes that event's signature; a
    /// null value marks a key with no listeners.
    /// </summary>
    private static Dictionary<EventDef, Delegate> eventDic = new Dictionary<EventDef, Delegate>();


    /// <summary>
    /// 广播事件
    /// </summary>
    /// <param name="eventType"></param>
    public static void BroadCast(EventDef eventType)
    {
        Delegate d;
        if (eventDic.TryGetValue(eventType,out d))
        {
            // A missing key, or a delegate registered with a different signature, ends here with
            // no call and no error, so a broadcast with the wrong argument types is silently lost.
            var callback = d as Callback;
            if(callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// 广播1个参数
    /// </summary>
    public static void BroadCast<T>(EventDef eventType, T p1)
    {
        Delegate d;
        if (eventDic.TryGetValue(eventType, out d))
        {
            // Argument types come from the call site's generic arguments, so BroadCast(e, 5) looks
            // for Callback<int>, and a listener added as Callback<long> is not called.
            var callback = d as Callback<T>;
            if (callback != null)
            {
                callback(p1);
            }
        }
    }

    /// <summary>
    /// 广播2个参数
    /// </summary>
    public static void BroadCast<T, U>(EventDef eventType, T p1, U p2)
    {
        Delegate d;
        if (eventDic.TryGetValue(eventType, out d))
        {
            var callback = d as Callback<T,U>;
            if (callback != null)
            {
                callback(p1, p2);
            }
        }
    }

    /// <summary>
    /// 广播三个参数
    /// </summary>
    public static void BroadCast<T, U, V>(EventDef eventType, T p1, U p2, V p3)
    {
        Delegate d;
        if (eventDic.TryGetValue(eventType, out d))
        {
            var callback = d as Callback<T,U,V>;
            if (callback != null)
            {
                callback(p1, p2, p3);
            }
        }
    }
    /// <summary>
    /// 广播四个参数
    /// </summary>
    public static void BroadCast<T, U, V, X>(EventDef eventType, T p1, U p2, V p3, X p4)
    {
        Delegate d;
        if (eventDic.TryGetValue(eventType, out d))
        {
            var callback = d as Callback<T, U, V, X>;
            if (callback != null)
            {
                callback(p1, p2, p3, p4);
            }
        }
    }

    //###################BroadCast End########################


    private static void OnListenerAdding(EventDef eventType, Delegate listenerDelegate)
    {
        // Adding a null placeholder first lets the caller read eventDic[eventType] without a
        // KeyNotFoundException, and combining null with a handler yields the handler itself.
        if (!eventDic.ContainsKey(eventType))
        {
            eventDic.Add(eventType, null);
        }
        //如果校验出现问题，就表示 委托类型不统一，开发者没有正确使用
        Delegate d = eventDic[eventType];
        // A signature clash is only logged here; the caller's cast of the stored delegate then
        // throws InvalidCastException before anything is assigned, so the existing listeners stay
        // untouched.
        if (d != null && d.GetType() != listenerDelegate.GetType())
        {
            Debug.LogError("[EventCenter]错误的回调");
        }
    }

    private static void OnListenerRemoving(EventDef eventType, Delegate listenerDelegate)
    {
        // Unlike adding, a null entry or a signature clash throws. An unknown event instead gets a
        // null entry, which the subtraction keeps null and OnListenerRemoved then deletes, so the
        // whole removal ends as a no-op.
        if (eventDic.ContainsKey(eventType))
        {
            Delegate d = eventDic[eventType];
            if (d == null)
            {
                throw new Exception(string.Format("[EventCenter]找不到需要移除的回调 type = {0}", eventType));

            }
            else if (d.GetType() != listenerDelegate.GetType())
            {
                throw new Exception(string.Format("[EventCenter] 事件类型错误 type = {0}",  eventType));

            }
        }
        else { eventDic.Add(eventType, null); }
    }

    private static void OnListenerRemoved(EventDef eventType)
    {

        // Deleting empty entries keeps ContainsKey meaning the event has listeners, and lets the
        // next AddListener start again from a fresh null.
        if (eventDic[eventType] == null)
        {
            eventDic.Remove(eventType);
        }
    }

    //##################### Add_Listener ########################

    /// <summary>
    /// 添加事件处理
    /// </summary>
    /// <param name="eventType">Event type.</param>
    /// <param name="handler">Handler.</param>
    public static void AddListener(EventDef eventType, Callback handler)
    {
        OnListenerAdding(eventType, handler);
        // Delegate + appends to the invocation list, so adding the same handler twice makes every
        // broadcast call it twice.
        eventDic[eventType] = (Callback)eventDic[eventType] + handler;
    }
    /// <summary>
    /// 添加事件处理，带有一个参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener<T>(EventDef eventType, Callback<T> handler)
    {
        OnListenerAdding(eventType, handler);
        eventDic[eventType] = (Callback<T>)eventDic[eventType] + handler;
    }

    /// <summary>
    /// 添加事件处理，带有2个参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="U"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener<T, U>(EventDef eventType, Callback<T, U> handler)
    {
        OnListenerAdding(eventType, handler);
        eventDic[eventType] = (Callback<T, U>)eventDic[eventType] + handler;
    }

    /// <summary>
    /// 添加事件处理，带有3个参数
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="U"></typeparam>
    /// <typeparam name="V"></typeparam>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void AddListener<T, U, V>(EventDef eventType, Callback<T, U, V> handler)
    {
        OnListenerAdding(eventType, handler);
        eventDic[eventType] = (Callback<T, U, V>)eventDic[eventType] + handler;
    }

    /// <summary>
    /// 添加事件处理,带有4个参数
    /// </summary>
    public static void AddListener<T, U, V, X>(EventDef eventType, Callback<T, U, V, X> handler)
    {
        OnListenerAdding(eventType, handler);
        eventDic[eventType] = (Callback<T, U, V, X>)eventDic[eventType] + handler;
    }


    //#####################  Remove_Listener ########################

    /// <summary>
    /// 移除事件处理
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="handler"></param>
    public static void RemoveListener(EventDef eventType, Callback handler)
    {
        OnListenerRemoving(eventType, handler);
        // Delegate - removes one occurrence of handler (the last one added) and leaves the chain
        // unchanged if handler is absent; removing the only handler yields null.
        eventDic[eventType] = (Callback)eventDic[eventType] - handler;
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除相关事件处理,带有一个参数
    /// </summary>
    public static void RemoveListener<T>(EventDef eventType, Callback<T> handler)
    {
        OnListenerRemoving(eventType, handler);
        eventDic[eventType] = (Callback<T>)eventDic[eventType] - handler;
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除相关事件处理,带有2个参数
    /// </summary>
    public static void RemoveListener<T, U>(EventDef eventType, Callback<T, U> handler)
    {
        OnListenerRemoving(eventType, handler);
        eventDic[eventType] = (Callback<T, U>)eventDic[eventType] - handler;
        OnListenerRemoved(eventType);
    }

    /// <summary>
    /// 移除相关事件处理,带有3个参数
    /// </summary>
    public static void RemoveListener<T, U, V>(EventDef eventType, Callback<T, U, V> handler)
    {
        OnListenerRemoving(eventType, handler);
        eventDic[eventType] = (Callback<T, U, V>)eventDic[eventType] - handler;
        OnListenerRemoved(eventType);
    }
    /// <summary>
    /// 移除相关事件处理,带有4个参数
    /// </summary>
    public static void RemoveListener<T, U, V, X>(EventDef eventType, Callback<T, U, V, X> handler)
    {
        OnListenerRemoving(eventType, handler);
        eventDic[eventType] = (Callback<T, U, V, X>)eventDic[eventType] - handler;
        OnListenerRemoved(eventType);
    }


    //############################# RemoveAll ########################
    public static void RemoveAll()
    {
        // Drops every listener of every event at once, including listeners added by unrelated
        // code.
        eventDic.Clear();
    }
}
