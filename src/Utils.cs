using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public static class Utils {
    public static bool Approximately(float a, float b, float tolerance = 0.0001f) {
        return Mathf.Abs(a - b) < tolerance;
    }

    /// <summary>
    /// Results are clamped to the output range. For example, Map(5, 0, 10, 0, 100) gives 50, and
    /// Map(12, 0, 10, 0, 100) gives 100. If low1 equals high1 and value equals both, 0 is divided
    /// by 0 and the result is NaN.
    /// </summary>
    public static float Map(float value, float low1, float high1, float low2, float high2) {
        if (value > high1) {
            return high2;
        }
        if (value < low1) {
            return low2;
        }
        return (value - low1) / (high1 - low1) * (high2 - low2) + low2;
    }

    /// <summary>
    /// Unscaled time keeps this running while Time.timeScale is 0. It checks once per frame, so the
    /// wait can overshoot by up to one frame.
    /// </summary>
    public static IEnumerator WaitForRealSeconds(float t) {
        while (t > 0.0f)
        {
            t -= Time.unscaledDeltaTime;
            yield return null;
        }
    }

    // eliminate garbage collection while we wait
    public static WaitForEndOfFrame WaitForEndOfFrame = new WaitForEndOfFrame();

    // however, WaitForSeconds does cause garbage, so we'll store these values
    static Dictionary<float, WaitForSeconds> dict = new Dictionary<float, WaitForSeconds>();

    /// <summary>
    /// Lookups use the exact float key, so 1f and 1.0001f get separate instances. The cache only
    /// ever grows.
    /// </summary>
    public static WaitForSeconds GetDelay(float time) {
        WaitForSeconds wait;
        // lookup in the dictionary first
        if (!dict.TryGetValue(time, out wait))
        {
            // if it's not there, create a new one and save it for future use
            dict.Add(time, wait = new WaitForSeconds(time));
        }

        return wait;
    }
}
