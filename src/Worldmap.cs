/*
 * Spins the object about its local up axis at 3 degrees per second.
 */
using UnityEngine;

public class Worldmap : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up*3f * Time.deltaTime);
    }
}
