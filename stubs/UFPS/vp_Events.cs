// Stand-in for Ultimate FPS's event types (vp_Event, vp_Value, vp_Attempt, vp_Message, vp_Activity).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// An event on a vp_EventHandler; Register binds members named Prefix_EventName to it.
public abstract class vp_Event
{
    // Binds one member of target for the given prefix; returns false where the prefix does not apply.
    internal abstract bool Bind(string prefix, object target, MemberInfo member);

    // Drops every binding to target.
    internal abstract void Unbind(object target);

    internal static D MakeDelegate<D>(object target, MethodInfo method) where D : Delegate
    {
        return (D)Delegate.CreateDelegate(typeof(D), target, method);
    }
}

// A value owned by one component (property OnValue_X).
public class vp_Value<T> : vp_Event
{
    public delegate void Setter(T value);

    public readonly Setter Set;

    private Func<T> m_Get;
    private Action<T> m_Set;

    public vp_Value()
    {
        Set = SetBound;
    }

    public T Get()
    {
        return m_Get != null ? m_Get() : default(T);
    }

    private void SetBound(T value)
    {
        if (m_Set != null)
        {
            m_Set(value);
        }
    }

    internal override bool Bind(string prefix, object target, MemberInfo member)
    {
        PropertyInfo property = member as PropertyInfo;
        if (prefix != "OnValue" || property == null)
        {
            return false;
        }
        MethodInfo getter = property.GetGetMethod(true);
        MethodInfo setter = property.GetSetMethod(true);
        m_Get = getter != null ? MakeDelegate<Func<T>>(target, getter) : null;
        m_Set = setter != null ? MakeDelegate<Action<T>>(target, setter) : null;
        return true;
    }

    internal override void Unbind(object target)
    {
        if (m_Get != null && ReferenceEquals(m_Get.Target, target))
        {
            m_Get = null;
        }
        if (m_Set != null && ReferenceEquals(m_Set.Target, target))
        {
            m_Set = null;
        }
    }
}

// An attempt answered by one component (method OnAttempt_X returning bool).
public class vp_Attempt : vp_Event
{
    private Func<bool> m_Try;

    public bool Try()
    {
        return m_Try != null && m_Try();
    }

    internal override bool Bind(string prefix, object target, MemberInfo member)
    {
        MethodInfo method = member as MethodInfo;
        if (prefix != "OnAttempt" || method == null)
        {
            return false;
        }
        m_Try = MakeDelegate<Func<bool>>(target, method);
        return true;
    }

    internal override void Unbind(object target)
    {
        if (m_Try != null && ReferenceEquals(m_Try.Target, target))
        {
            m_Try = null;
        }
    }
}

// An attempt with an argument (method OnAttempt_X(T) returning bool).
public class vp_Attempt<T> : vp_Event
{
    private Func<T, bool> m_Try;

    public bool Try(T arg)
    {
        return m_Try != null && m_Try(arg);
    }

    internal override bool Bind(string prefix, object target, MemberInfo member)
    {
        MethodInfo method = member as MethodInfo;
        if (prefix != "OnAttempt" || method == null)
        {
            return false;
        }
        m_Try = MakeDelegate<Func<T, bool>>(target, method);
        return true;
    }

    internal override void Unbind(object target)
    {
        if (m_Try != null && ReferenceEquals(m_Try.Target, target))
        {
            m_Try = null;
        }
    }
}

// A message heard by every bound component (method OnMessage_X).
public class vp_Message : vp_Event
{
    private readonly List<Action> m_Receivers = new List<Action>();

    public void Send()
    {
        foreach (Action receiver in m_Receivers.ToArray())
        {
            receiver();
        }
    }

    internal override bool Bind(string prefix, object target, MemberInfo member)
    {
        MethodInfo method = member as MethodInfo;
        if (prefix != "OnMessage" || method == null)
        {
            return false;
        }
        m_Receivers.Add(MakeDelegate<Action>(target, method));
        return true;
    }

    internal override void Unbind(object target)
    {
        m_Receivers.RemoveAll(d => ReferenceEquals(d.Target, target));
    }
}

// Something the player does for a while (CanStart_X, CanStop_X, OnStart_X, OnStop_X).
public class vp_Activity : vp_Event
{
    public float MinDuration;
    public float MinPause;

    private readonly List<Func<bool>> m_StartConditions = new List<Func<bool>>();
    private readonly List<Func<bool>> m_StopConditions = new List<Func<bool>>();
    private readonly List<Action> m_StartCallbacks = new List<Action>();
    private readonly List<Action> m_StopCallbacks = new List<Action>();
    private float m_StartTime = float.NegativeInfinity;
    private float m_StopTime = float.NegativeInfinity;

    public bool Active { get; private set; }

    // Starts if not active, the minimum pause since the last stop has passed and every CanStart
    // condition passes; with startIfAllowed false it only says whether it could.
    public bool TryStart(bool startIfAllowed = true)
    {
        if (Active || Time.time < m_StopTime + MinPause)
        {
            return false;
        }
        foreach (Func<bool> condition in m_StartConditions.ToArray())
        {
            if (!condition())
            {
                return false;
            }
        }
        if (startIfAllowed)
        {
            SetActive(true);
        }
        return true;
    }

    // Stops if active, the minimum duration since the start has passed and every CanStop
    // condition passes.
    public bool TryStop(bool stopIfAllowed = true)
    {
        if (!Active || Time.time < m_StartTime + MinDuration)
        {
            return false;
        }
        foreach (Func<bool> condition in m_StopConditions.ToArray())
        {
            if (!condition())
            {
                return false;
            }
        }
        if (stopIfAllowed)
        {
            SetActive(false);
        }
        return true;
    }

    // Starts regardless of the conditions, after delay seconds when delay > 0.
    public void Start(float delay = 0f)
    {
        if (delay > 0f)
        {
            vp_Timer.In(delay, delegate { Start(0f); });
            return;
        }
        SetActive(true);
    }

    // Stops regardless of the conditions, after delay seconds when delay > 0.
    public void Stop(float delay = 0f)
    {
        if (delay > 0f)
        {
            vp_Timer.In(delay, delegate { Stop(0f); });
            return;
        }
        SetActive(false);
    }

    private void SetActive(bool value)
    {
        if (Active == value)
        {
            return;
        }
        Active = value;
        if (value)
        {
            m_StartTime = Time.time;
        }
        else
        {
            m_StopTime = Time.time;
        }
        foreach (Action callback in (value ? m_StartCallbacks : m_StopCallbacks).ToArray())
        {
            callback();
        }
    }

    internal override bool Bind(string prefix, object target, MemberInfo member)
    {
        MethodInfo method = member as MethodInfo;
        if (method == null)
        {
            return false;
        }
        switch (prefix)
        {
            case "CanStart":
                m_StartConditions.Add(MakeDelegate<Func<bool>>(target, method));
                return true;
            case "CanStop":
                m_StopConditions.Add(MakeDelegate<Func<bool>>(target, method));
                return true;
            case "OnStart":
                m_StartCallbacks.Add(MakeDelegate<Action>(target, method));
                return true;
            case "OnStop":
                m_StopCallbacks.Add(MakeDelegate<Action>(target, method));
                return true;
        }
        return false;
    }

    internal override void Unbind(object target)
    {
        m_StartConditions.RemoveAll(d => ReferenceEquals(d.Target, target));
        m_StopConditions.RemoveAll(d => ReferenceEquals(d.Target, target));
        m_StartCallbacks.RemoveAll(d => ReferenceEquals(d.Target, target));
        m_StopCallbacks.RemoveAll(d => ReferenceEquals(d.Target, target));
    }
}

// An activity carrying an argument set before it starts.
public class vp_Activity<T> : vp_Activity
{
    public T Argument;
}
