using UnityEngine;

/// <summary>
/// A security camera's laser. TurnOnWhenBlackout switches it on by enabling this component.
/// </summary>
public class LaserCamera : MonoBehaviour
{
}
