// Stand-in for the Unity engine's physics: sphere colliders and a raycast against them. Triggers
// are not detected; the host sends OnTriggerEnter/OnTriggerExit as the engine would.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        // The project's layers, by index.
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "LocalPlayer", "Enemy", "Interactable" };

        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        // The nearest enabled collider on an active object of a layer in the mask that the ray
        // meets; colliders around the origin are not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled)
                    {
                        continue;
                    }
                    Vector3 toCenter = col.transform.position - origin;
                    float along = Vector3.Dot(toCenter, dir);
                    float sqrOff = toCenter.sqrMagnitude - along * along;
                    float sqrR = col.radius * col.radius;
                    if (toCenter.sqrMagnitude <= sqrR || along < 0 || sqrOff > sqrR)
                    {
                        continue;
                    }
                    float distance = along - (float)Math.Sqrt(sqrR - sqrOff);
                    if (distance <= maxDistance && distance < best)
                    {
                        best = distance;
                        hitInfo = new RaycastHit { collider = col, point = origin + dir * distance, distance = distance };
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}
