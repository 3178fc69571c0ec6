/*
 * Spins its object about its own up axis, 30 degrees per second by default.
 */
using UnityEngine;

public class RotateHologram : MonoBehaviour
{
    [SerializeField] private float degreesPerSecond = 30f;

    void Update()
    {
        transform.Rotate(Vector3.up * (degreesPerSecond * Time.deltaTime));
    }
}
