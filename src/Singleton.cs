using UnityEngine;

/// <summary>
/// Base of the persistent singletons (Gracz). There is one instance per type, kept on the root
/// object named "Singletons", which survives scene loads. The other managers that follow scene
/// loads (AchievementsManager, DailyTasksManager, SoundManager) are placed on the same object.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public const string HOLDER_NAME = "Singletons";

	private static T instance;

	/// <summary>
	/// The existing instance, found in the scene on first use, or created on the "Singletons"
	/// object when there is none. While the application quits nothing is created: a destroyed or
	/// missing instance then reads as null.
	/// </summary>
	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so it is looked up again.
			if (instance != null)
			{
				return instance;
			}

			if (Game.Quitting)
			{
				return null;
			}

			instance = FindObjectOfType<T>();

			if (instance == null)
			{
				GameObject holder = GameObject.Find(HOLDER_NAME);
				if (holder == null)
				{
					holder = new GameObject(HOLDER_NAME);
				}
				// Awake of the new component registers it and keeps the holder.
				instance = holder.AddComponent<T>();
			}

			Keep(instance.gameObject);

			return instance;
		}
	}

	/// <summary>
	/// A singleton placed in a scene registers itself and keeps its root across loads. A second
	/// copy (the first scene loaded again) removes its whole object, so the kept managers on it
	/// stay single too.
	/// </summary>
	protected virtual void Awake()
	{
		if (instance == null)
		{
			instance = this as T;
			Keep(gameObject);
		}
		else if (instance != this as T)
		{
			// Switched off first, so the copy's managers never start and take over.
			gameObject.SetActive(false);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Keeps the root of the object across scene loads and makes sure it carries the Game
	/// component that follows the application's quit.
	/// </summary>
	private static void Keep(GameObject go)
	{
		GameObject root = go.transform.root.gameObject;
		DontDestroyOnLoad(root);

		if (root.GetComponent<Game>() == null)
		{
			root.AddComponent<Game>();
		}
	}
}
