/*
 * Provides one scene instance of T. It first searches the scene, otherwise it creates a GameObject
 * named after the type. After OnApplicationQuit, Instance returns null, so no object is created
 * during shutdown. OnDestroy clears the cache, so the next access searches again.
 */
using UnityEngine;



public abstract class SA_Singleton<T> : MonoBehaviour where T: MonoBehaviour {

	private static T _instance;

	private static bool applicationIsQuitting = false;



	[System.Obsolete("instance is deprectaed, plase use Instance instaed")]
	public static T instance {
		get  {
			return Instance;
		}
	}


	public static T Instance {
			get  {
				
				if(applicationIsQuitting) {		
					return null;
				}
			
			
			
				if(_instance == null) {
					_instance = GameObject.FindObjectOfType(typeof(T)) as T;
				
					if (_instance == null) {			
						_instance = new GameObject().AddComponent<T>();	
						_instance.gameObject.name = _instance.GetType().Name;

					}		
				}

				return _instance; 
			}
	}

	/// <summary>
	/// Reports only whether an instance is cached; unlike Instance, it never searches or creates
	/// one.
	/// </summary>
	public static bool HasInstance {
		get  {
			return !IsDestroyed;
		}
	}


	public static bool IsDestroyed {
		get  {				
			if(_instance == null) {
				return true;
			} 

			return false;
		}
	}


	protected virtual void OnDestroy() {
		_instance = null;
	}


	protected virtual void OnApplicationQuit() {
		_instance = null;
		applicationIsQuitting = true;
	}

	
}
