// Stand-in for OTween: ValueTo sends a tweened value to an object's methods by name each frame.
using UnityEngine;

public class OTween : MonoBehaviour
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad
    }

    private float m_From;
    private float m_To;
    private float m_Time;
    private float m_Delay;
    private string m_StartMethod;
    private string m_UpdateMethod;
    private string m_EndMethod;
    private float m_Elapsed;
    private bool m_Started;

    // After delay seconds sends startMethod, then each frame updateMethod with the value going
    // linearly from from to to over time seconds, and at the end updateMethod with to and endMethod.
    public static void ValueTo(GameObject target, OTween.EaseType ease, float from, float to, float time, float delay, string startMethod, string updateMethod, string endMethod)
    {
        OTween tween = target.AddComponent<OTween>();
        tween.m_From = from;
        tween.m_To = to;
        tween.m_Time = time;
        tween.m_Delay = delay;
        tween.m_StartMethod = startMethod;
        tween.m_UpdateMethod = updateMethod;
        tween.m_EndMethod = endMethod;
    }

    private void Update()
    {
        m_Elapsed += Time.deltaTime;
        if (m_Elapsed < m_Delay)
        {
            return;
        }
        if (!m_Started)
        {
            m_Started = true;
            gameObject.SendMessage(m_StartMethod);
        }
        float t = m_Time > 0f ? (m_Elapsed - m_Delay) / m_Time : 1f;
        if (t < 1f)
        {
            gameObject.SendMessage(m_UpdateMethod, Mathf.Lerp(m_From, m_To, t));
            return;
        }
        Destroy(this);
        gameObject.SendMessage(m_UpdateMethod, m_To);
        gameObject.SendMessage(m_EndMethod);
    }
}
