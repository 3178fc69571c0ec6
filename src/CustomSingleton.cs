using UnityEngine;

/// <summary>
/// Instance is the scene's active T. It is looked up again once the cached one is destroyed, and
/// where the scene has none, one is made on a new object named after T.
/// </summary>
public class CustomSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}

			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}

			return instance;
		}
	}
}
