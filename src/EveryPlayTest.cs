/*
 * Holds recording callbacks, a button handler and lifecycle methods, all with empty bodies.
 */
using UnityEngine;

public class EveryPlayTest : MonoBehaviour
{
	bool started = false;

    void Start() 
    {
	}

	void OnDestroy()
	{
    }

	public void RecordingStartedDelegate()
	{
	}
	
	public void RecordingStoppedDelegate()
	{
	}

    void Button_OnRelease(TouchInfo touchInfo)
    {
    }

    void Update() 
    {
    }
}
