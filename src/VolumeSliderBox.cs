/*
 * A larger touch area for the volume slider. Presses and drags on it are forwarded to the
 * VolumeSlider on slider, which moves its knob and sets the volume. Start warns when Touch2 or the
 * "Touch" layer is missing.
 */
using UnityEngine;

[RequireComponent(typeof(Touch2))]
public class VolumeSliderBox : MonoBehaviour, TouchableInterface {
	public GameObject slider;
	VolumeSlider volumeSlider;
	public GameObject minSound;
	public GameObject maxSound;
	
	#region TouchableInterface
	public void MouseOver(Vector3 InputPosition)
	{
	}
	public void MouseExit(Vector3 InputPosition)
	{
	}
	#endregion
	
	void Start()
	{
		if (GetComponent<Touch2>() == null) print("TOUCHABLEINTERFACE: " + gameObject.name);		
		if (gameObject.layer != LayerMask.NameToLayer("Touch")) print("LAYER NOT \"TOUCH\": " + gameObject.name);
		volumeSlider = slider.GetComponent<VolumeSlider>();
	}
	
	#region TouchableInterface
	public void MouseDown(Vector3 inputPosition){
		volumeSlider.PositionChange(inputPosition);
	}
	
	public void MouseDrag(Vector3 inputPosition){
		volumeSlider.PositionChange(inputPosition);
	}
	#endregion
	public void MouseUp(Vector3 inputPosition){
	}	
	
}
