/*
 * Creates one T with its parameterless constructor on the first Instance read and returns that
 * same object afterwards.
 */
using UnityEngine;



public abstract class SA_NonMonoSingleton<T> where T : SA_NonMonoSingleton<T>, new()
	
{
	
	private static T _Instance;
	
	public static T Instance {
		
		get {
			
			if (_Instance == null) {
				
				
				_Instance = new T ();
				
				
				
			}
			
			
			return _Instance;
		}
		
	}
	
	
	
}
