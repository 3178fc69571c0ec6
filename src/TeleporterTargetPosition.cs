/*
 * Draws a translucent blue sphere of radius 0.3 here as a Scene gizmo.
 */
using UnityEngine;

public class TeleporterTargetPosition : MonoBehaviour {

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.5f, 0.5f, 1.0f, 0.5f);
        Gizmos.DrawSphere(transform.position, 0.3f);
    }
}
