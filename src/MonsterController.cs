/*
 * Base class for monsters: kill them, and ask whether they sleep or are materializing.
 */
using UnityEngine;

public abstract class MonsterController : MonoBehaviour
{
	public abstract void Die();

	public abstract bool IsSleeping();

	public abstract bool IsMaterializing();
}
