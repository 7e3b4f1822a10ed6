using UnityEngine;

public class Volume : MonoBehaviour {

	public AudioSource musicAudioSource;
	public AudioSource sfxAudioSource;
	public AudioSource sfxLoopAudioSource;
	public AudioSource voiceAudioSource;
	public AudioSource sfx2AudioSource;

	private UnityEngine.UI.Scrollbar scrollbar;


	// Use this for initialization
	void Start () {
		scrollbar = gameObject.GetComponent<UnityEngine.UI.Scrollbar>();
		// Starts at 1, as VolumeSlider does, when no level has been saved.
		scrollbar.value = PlayerPrefs.GetFloat("AudioLevel",1.0f);
	}

	public void SetVolume(float newVolume)
	{

		// Stores the level so it is read back at the next start.
		PlayerPrefs.SetFloat("AudioLevel", newVolume);
	}
}
