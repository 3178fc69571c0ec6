// Stand-in for Ultimate FPS's vp_TimeUtility and vp_Utility helpers.
using UnityEngine;

public static class vp_TimeUtility
{
    // One step of Time.timeScale toward targetTimeScale, by at most fadeSpeed.
    public static void FadeTimeScale(float targetTimeScale, float fadeSpeed)
    {
        Time.timeScale = Mathf.MoveTowards(Time.timeScale, targetTimeScale, fadeSpeed);
    }
}

public static class vp_Utility
{
    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
