// Stand-in for Ultimate FPS's vp_Timer: callbacks after a delay in scaled game time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    private static readonly List<Handle> s_Pending = new List<Handle>();
    private static vp_Timer s_Runner;

    public class Handle
    {
        internal Action m_Callback;
        internal float m_StartTime;
        internal float m_DueTime;

        public bool Active
        {
            get { return s_Pending.Contains(this); }
        }

        // Seconds of game time since the timer started.
        public float Duration
        {
            get { return Active ? Time.time - m_StartTime : 0f; }
        }

        public float DurationLeft
        {
            get { return Active ? Mathf.Max(0f, m_DueTime - Time.time) : 0f; }
        }

        public void Cancel()
        {
            s_Pending.Remove(this);
        }
    }

    // Calls callback after delay seconds; a handle already in use is cancelled first.
    public static void In(float delay, Action callback, Handle handle = null)
    {
        if (handle == null)
        {
            handle = new Handle();
        }
        handle.Cancel();
        handle.m_Callback = callback;
        handle.m_StartTime = Time.time;
        handle.m_DueTime = Time.time + delay;
        s_Pending.Add(handle);
        if (s_Runner == null)
        {
            s_Runner = new GameObject("vp_Timers").AddComponent<vp_Timer>();
        }
    }

    internal static void Clear()
    {
        s_Pending.Clear();
        if (s_Runner != null)
        {
            Destroy(s_Runner.gameObject);
        }
        s_Runner = null;
    }

    private void Update()
    {
        foreach (Handle handle in s_Pending.ToArray())
        {
            if (s_Pending.Contains(handle) && Time.time >= handle.m_DueTime)
            {
                s_Pending.Remove(handle);
                if (handle.m_Callback != null)
                {
                    handle.m_Callback();
                }
            }
        }
    }
}
