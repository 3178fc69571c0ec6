/*
 * Toggles this object's MeshRenderer on and off every half second, forever, from a coroutine
 * started in Start.
 */
using System.Collections;
using UnityEngine;

public class Blink : MonoBehaviour
{
    private MeshRenderer renderer;

    void Start()
    {
        renderer = GetComponent<MeshRenderer>();
        StartCoroutine("BlinkButton");
    }

    private IEnumerator BlinkButton()
    {
        while (true)
        {
            yield return Utils.GetDelay(0.5f);
            renderer.enabled = !renderer.enabled;
        }
    }
}
