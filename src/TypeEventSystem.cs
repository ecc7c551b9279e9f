/*
 * Static publish-subscribe hub keyed by the exact compile-time type T; handlers registered for a
 * base type don't receive derived events.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按事件类型注册和发送；监听者的物体销毁后不再收到事件
/// </summary>
public class TypeEventSystem
{
    static Dictionary<Type, List<Delegate>> events = new Dictionary<Type, List<Delegate>>();

    public static void Register<T>(Action<T> onEvent)
    {
        if (!events.TryGetValue(typeof(T), out List<Delegate> list))
        {
            list = new List<Delegate>();
            events.Add(typeof(T), list);
        }
        list.Add(onEvent);
    }

    public static void SendEvent<T>() where T : new()
    {
        SendEvent(new T());
    }

    public static void SendEvent<T>(T e)
    {
        if (!events.TryGetValue(typeof(T), out List<Delegate> list)) return;
        // Only handlers whose target is a destroyed Unity object are pruned; lambdas with no such
        // target stay registered, and a handler added twice runs twice.
        list.RemoveAll(d => d.Target is UnityEngine.Object o && o == null);
        foreach (Action<T> onEvent in list.ToArray())
        {
            onEvent(e);
        }
    }
}
