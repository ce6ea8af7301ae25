using UnityEngine;

/// <summary>
/// Base of the game's managers: one live instance per type, reached through Instance. The instance of the scene
/// registers itself in Awake; when there is none, Instance makes one on a new GameObject named after T.
/// </summary>
public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// When false, Instance keeps pointing at this object after it is destroyed (Destroyed tells it).
	/// </summary>
	protected bool setToNullAfterDestroy = true;

	private bool destroyed;

	/// <summary>
	/// True once OnDestroy has run.
	/// </summary>
	protected bool Destroyed
	{
		get { return destroyed; }
	}

	/// <summary>
	/// The live instance: the registered one, else one found in the scene, else a new one. A destroyed instance
	/// counts as none (the engine's null).
	/// </summary>
	public static T Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType<T>();
				if( instance == null )
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Whether a live instance exists; never makes one.
	/// </summary>
	public static bool IsAvailable()
	{
		if( instance == null )
		{
			instance = FindObjectOfType<T>();
		}
		return instance != null;
	}

	private void Awake()
	{
		if( instance == null )
		{
			instance = this as T;
		}
		Initialize();
	}

	private void OnDestroy()
	{
		Destroy();
		destroyed = true;
		if( setToNullAfterDestroy && ReferenceEquals(instance, this) )
		{
			instance = null;
		}
	}

	/// <summary>
	/// Set-up of the manager, run from Awake.
	/// </summary>
	protected virtual void Initialize()
	{
	}

	/// <summary>
	/// Clean-up of the manager, run from OnDestroy.
	/// </summary>
	protected virtual void Destroy()
	{
	}
}
