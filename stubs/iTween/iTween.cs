// Stand-in for iTween: RotateAdd turns an object's local rotation linearly over time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 m_Amount;
    private float m_Time;
    private float m_Elapsed;

    // Prepares iTween on target ahead of its first tween; nothing needs preparing here.
    public static void Init(GameObject target)
    {
    }

    // Pairs of key and value.
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Turns target by "x", "y" and "z" degrees in its own space, evenly over "time" seconds
    // (1 if not given).
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        tween.m_Time = Number(args, "time", 1f);
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    // The part of the turn done so far, 0 to 1.
    private float Progress()
    {
        return m_Time > 0f ? Mathf.Clamp01(m_Elapsed / m_Time) : 1f;
    }

    private void Update()
    {
        float done = Progress();
        m_Elapsed += Time.deltaTime;
        float now = Progress();
        transform.Rotate(m_Amount * (now - done));
        if (now >= 1f)
        {
            Destroy(this);
        }
    }
}
