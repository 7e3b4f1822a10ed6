/*
 * Touch target that only logs a message when pressed. At Start it prints the object's name if no
 * Touch2 component is attached or its layer is not "Touch".
 */
using UnityEngine;

[RequireComponent(typeof(Touch))]
public class GrownUpsStuff : MonoBehaviour ,TouchableInterface{

	#region TouchableInterface
	public void MouseOver(Vector3 InputPosition){}
	public void MouseExit(Vector3 InputPosition){}
	#endregion
	
	// Use this for initialization
	void Start () {
		if (GetComponent<Touch2>() == null) print("TOUCHABLEINTERFACE: " + gameObject.name);		
		if (gameObject.layer != LayerMask.NameToLayer("Touch")) print("LAYER NOT \"TOUCH\": " + gameObject.name);
	}
	
	#region TouchableInterface
	public void MouseDown(Vector3 inputPosition){
		Debug.Log("GROWN-UPS STUFF");
	}
	
	public void MouseDrag(Vector3 inputPosition){
	}
	
	public void MouseUp(Vector3 inputPosition){
	}	
	#endregion
}
