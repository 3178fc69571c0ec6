// Stand-in for Ultimate FPS's vp_EventHandler: binds components' members to its events by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class vp_EventHandler : MonoBehaviour
{
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // Binds each member of component named Prefix_X (OnValue, OnAttempt, OnMessage, CanStart,
    // CanStop, OnStart, OnStop), private ones and those of base classes included, to event field X.
    public void Register(object component)
    {
        if (component == null)
        {
            return;
        }
        Unregister(component);
        Dictionary<string, vp_Event> events = Events();
        var seen = new HashSet<string>();
        for (Type t = component.GetType(); t != null; t = t.BaseType)
        {
            foreach (MemberInfo member in t.GetMembers(Members))
            {
                if (!(member is MethodInfo) && !(member is PropertyInfo))
                {
                    continue;
                }
                int cut = member.Name.IndexOf('_');
                vp_Event ev;
                if (cut <= 0 || !events.TryGetValue(member.Name.Substring(cut + 1), out ev) || !seen.Add(member.Name))
                {
                    continue;
                }
                ev.Bind(member.Name.Substring(0, cut), component, member);
            }
        }
    }

    public void Unregister(object component)
    {
        if (component == null)
        {
            return;
        }
        foreach (vp_Event ev in Events().Values)
        {
            ev.Unbind(component);
        }
    }

    // The handler's event fields by name.
    private Dictionary<string, vp_Event> Events()
    {
        var events = new Dictionary<string, vp_Event>();
        for (Type t = GetType(); t != typeof(vp_EventHandler); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(Members))
            {
                vp_Event ev = field.GetValue(this) as vp_Event;
                if (ev != null && !events.ContainsKey(field.Name))
                {
                    events.Add(field.Name, ev);
                }
            }
        }
        return events;
    }
}
