/*
 * Pressing or dragging moves the knob along x, one unit inside minSound and maxSound. The knob's
 * fraction along that track becomes the music volume, saved as "AudioLevel". Start fills
 * unassigned sources from AudioPlayer.instance and places the knob from the saved level, default
 * 1.
 */
using UnityEngine;

[RequireComponent(typeof(Touch2))]
public class VolumeSlider : MonoBehaviour, TouchableInterface {
	public GameObject minSound;
	public GameObject maxSound;
	
	public AudioSource musicAudioSource;
	public AudioSource sfxAudioSource;
	public AudioSource sfxLoopAudioSource;
	public AudioSource voiceAudioSource;
	public AudioSource sfx2AudioSource;
	
	#region TouchableInterface
	public void MouseOver(Vector3 InputPosition)
	{
	}
	public void MouseExit(Vector3 InputPosition)
	{
	}
	#endregion
	
	// Use this for initialization
	void Start () {
		if (GetComponent<Touch2>() == null) print("TOUCHABLEINTERFACE: " + gameObject.name);		
		if (gameObject.layer != LayerMask.NameToLayer("Touch")) print("LAYER NOT \"TOUCH\": " + gameObject.name);
		if (musicAudioSource == null) musicAudioSource = AudioPlayer.instance.musicPlayer;
		if (sfxAudioSource == null) sfxAudioSource = AudioPlayer.instance.sfxPlayer;
		if (sfxLoopAudioSource == null) sfxLoopAudioSource = AudioPlayer.instance.sfxLoopingPlayer;
		if (voiceAudioSource == null) voiceAudioSource = AudioPlayer.instance.voicePlayer;
		if (sfx2AudioSource == null) sfx2AudioSource = AudioPlayer.instance.sfxLoopingPlayer2;
		float savedLevel = PlayerPrefs.GetFloat("AudioLevel",1.0f);
		Vector3 tempPosition = transform.position;
		// With minSound at x=0 and maxSound at x=10 the track is 1 to 9, so level 0.5 puts the
		// knob at 1 + 0.5*8 = 5.
		tempPosition.x =  minSound.transform.position.x + 1 + savedLevel * (maxSound.transform.position.x - 1 - (minSound.transform.position.x + 1));
		SetPosition(tempPosition);
	}
	
	#region TouchableInterface
	public void MouseDown(Vector3 inputPosition){
		PositionChange(inputPosition);
	}
	
	public void MouseDrag(Vector3 inputPosition){
		PositionChange(inputPosition);
	}
	
	public void MouseUp(Vector3 inputPosition){
	}	
	#endregion

	public void PositionChange(Vector3 inputPosition){
		Vector3 targetPosition = Camera.main.ScreenToWorldPoint(inputPosition);
		SetPosition(targetPosition);
		// Reverses the Start mapping: a knob at 5 gives (9-5)/8 = 0.5, then 1 - 0.5 = 0.5. The
		// clamping in SetPosition keeps the result between 0 and 1.
		float newVolume = (maxSound.transform.position.x - 1 - transform.position.x) / (maxSound.transform.position.x - 1 - (minSound.transform.position.x + 1));
		newVolume = 1.0f - newVolume;
		SetVolume(newVolume);
	}

	void SetPosition(Vector3 newPosition){
		if (newPosition.x < minSound.transform.position.x + 1)
			newPosition.x = minSound.transform.position.x + 1;
		else if (newPosition.x > maxSound.transform.position.x - 1)
			newPosition.x = maxSound.transform.position.x - 1;
		// Only x follows input; keeping y and z also discards the depth returned by
		// ScreenToWorldPoint.
		newPosition.y = transform.position.y;
		newPosition.z = transform.position.z;
		transform.position = newPosition;

	}


	/// <summary>
	/// Only the music source's volume changes here; the other sources are not adjusted.
	/// </summary>
	void SetVolume(float newVolume)
	{
		musicAudioSource.volume = newVolume;
		PlayerPrefs.SetFloat("AudioLevel", newVolume);
	}
}
