/*
 * Routes all game audio through six AudioSources assigned in the inspector: one for music, one for
 * voice, two for looping effects and two for one-shot effects. Callers reach it through the static
 * instance. Each channel has its own play, stop and pitch helpers. Play methods replace the
 * source's clip, while the PlayOneShot variants run a coroutine that waits out the delay and then
 * layers the clip over whatever the source is already playing. Stop helpers also clear the clip,
 * and StopAllSounds silences every channel except music and the second one-shot source.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Audio player.
/// </summary>
public class AudioPlayer : MonoBehaviour 
{
	public AudioSource musicPlayer;
	public AudioSource voicePlayer;
	public AudioSource sfxLoopingPlayer;
	public AudioSource sfxLoopingPlayer2;
	public AudioSource sfxPlayer;
	public AudioSource sfxPlayer2;

	/// <summary>
	/// Points at the first AudioPlayer to run Awake; later copies leave it unchanged, and it
	/// returns to null only when that same object is destroyed.
	/// </summary>
	public static AudioPlayer instance = null;

	[SerializeField] private AudioClip defaultMusic;
	/// <summary>
	/// Level restored by ResetMusicVolume; nothing here changes it from 1.
	/// </summary>
	private float primaryMusicVolume = 1f;

	public bool needToAutoPlayMusic = true;

	void Awake()
	{
		if (instance == null)
			instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	void Start()
	{
	}

	/// <summary>
	/// Silences everything through the global listener volume and also mutes the two one-shot
	/// sources, so those stay quiet even if the listener volume is raised elsewhere; music muting
	/// is handled separately by TurnOnBackgroundMusic.
	/// </summary>
	public void TurnOnAllSound(bool on)
	{
		if(on)
		{
			AudioListener.volume = 1f;
			sfxPlayer.mute = false;
			sfxPlayer2.mute = false;
		}
		else
		{
			AudioListener.volume = 0f;
			sfxPlayer.mute = true;
			sfxPlayer2.mute = true;
		}
	}

	/// <summary>
	/// PlaySfx and PlaySfxLoop never reset the loop flag, so clearing it here keeps a later PlaySfx
	/// from repeating a clip left looping by StartPlayingSfx.
	/// </summary>
	public void StopAllSounds()
	{
		StopPlayingSfx();
		sfxPlayer.loop = false;
		StopPlayingSfxLoop();
		sfxLoopingPlayer.loop = false;
		StopPlayingSfxLoop2();
		sfxLoopingPlayer2.loop = false;
		StopPlayingVoice();
		voicePlayer.loop = false;
	}

	#region Looping Spe facts player

	public bool IsPlayingSfxLoop()
	{
		return sfxLoopingPlayer.isPlaying;
	}

	/// <summary>
	/// Plays the sfx loop.
	/// </summary>
	/// <param name="audioClip">Audio clip.</param>
	public void PlaySfxLoop(AudioClip audioClip, float delay = 0f)
	{
		// Repeats or plays once depending on the loop flag the source already has; only
		// StartPlayingSfxLoop and StopAllSounds change it.
		sfxLoopingPlayer.clip = audioClip;
		sfxLoopingPlayer.PlayDelayed(delay);
	}

	public void PlayOneShotLoop(AudioClip audioClip, float delay = 0f)
	{
		// PlayOneShot ignores the source's clip and loop flag, so this layers the clip over any
		// loop already running on the same source.
		StartCoroutine(PlayOneShotLoopDelayed(audioClip, delay));
	}

	IEnumerator PlayOneShotLoopDelayed(AudioClip audioClip, float delay = 0f)
	{
		yield return new WaitForSeconds(delay);
		sfxLoopingPlayer.PlayOneShot(audioClip);
	}

	public void StartPlayingSfxLoop(AudioClip audioClip, float delay = 0f)
	{
		sfxLoopingPlayer.clip = audioClip;
		sfxLoopingPlayer.loop = true;
		sfxLoopingPlayer.PlayDelayed(delay);
	}

	public void StopPlayingSfxLoop()
	{
		// Clearing the clip after stopping makes IsPlayingSfxLoop report false until a new clip is
		// started.
		sfxLoopingPlayer.Stop();
		sfxLoopingPlayer.clip = null;
	}

	/// <summary>
	/// The pitch stays on the source and affects the loop and later one-shots on it, because no
	/// method here resets it.
	/// </summary>
	public void SetPitchSfxLoop(float pitch)
	{
		sfxLoopingPlayer.pitch = pitch;
	}

	#endregion

	#region Looping Spe facts player2

	public void PlaySfxLoop2(AudioClip audioClip, float delay = 0f)
	{
		sfxLoopingPlayer2.clip = audioClip;
		// Unlike PlaySfxLoop, this always turns looping on, so the clip repeats until
		// StopPlayingSfxLoop2 or StopAllSounds.
		sfxLoopingPlayer2.loop= true;
		sfxLoopingPlayer2.PlayDelayed(delay);
	}

	public void StopPlayingSfxLoop2()
	{
		sfxLoopingPlayer2.Stop();
		sfxLoopingPlayer2.clip = null;
	}

	public bool IsPlayingSfxLoop2()
	{
		return sfxLoopingPlayer2.isPlaying;
	}

	#endregion

	#region Sound effects player

	/// <summary>
	/// Determines whether this instance is playing sfx.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing sfx; otherwise, <c>false</c>.</returns>
	public bool IsPlayingSfx()
	{
		return sfxPlayer.isPlaying;
	}

	/// <summary>
	/// Plays the sfx.
	/// </summary>
	/// <param name="audioClip">Audio clip.</param>
	public void PlaySfx(AudioClip audioClip, float delay = 0f)
	{
		// Pitch is reset to 1 first because the randomised one-shot path leaves its last random
		// pitch on the source.
		SetPitchSfx(1f);
		sfxPlayer.clip = audioClip;
		sfxPlayer.PlayDelayed(delay);
	}

	public void PlayOneShot(AudioClip audioClip, float delay = 0f)
	{
		StartCoroutine(PlayOneShotDelayed(audioClip, delay));
	}

	public void PlayOneShot(AudioClip audioClip, float delay, float pitch)
	{
		StartCoroutine(PlayOneShotDelayed(audioClip, delay, pitch));
	}

	/// <summary>
	/// A pitch of 0 means none was given and plays at 1; any other value is jittered by up to 5%
	/// either way, so 1.2 gives a random pitch between 1.14 and 1.26. Pitch is set on the whole
	/// source, so clips already sounding on it are retuned too.
	/// </summary>
	IEnumerator PlayOneShotDelayed(AudioClip audioClip, float delay = 0f, float pitch = 0f)
	{
		yield return new WaitForSeconds(delay);
		if (pitch == 0f)
		{
			SetPitchSfx(1f);
		}
		else
		{
			float rndPitch = UnityEngine.Random.Range(pitch * 0.95f, pitch * 1.05f);
			SetPitchSfx(rndPitch);
		}
		sfxPlayer.PlayOneShot(audioClip);
	}

	public void StartPlayingSfx(AudioClip audioClip, float delay = 0f)
	{
		SetPitchSfx(1f);
		sfxPlayer.clip = audioClip;
		sfxPlayer.loop = true;
		sfxPlayer.PlayDelayed(delay);
	}

	public void StopPlayingSfx()
	{
		sfxPlayer.Stop();
		sfxPlayer.clip = null;
	}

	public void SetPitchSfx(float pitch)
	{
		sfxPlayer.pitch = pitch;
	}
	#endregion

	#region Sound effects player 2

	public bool IsPlayingSfx2()
	{
		return sfxPlayer2.isPlaying;
	}

	public void PlaySfx2(AudioClip audioClip, float delay = 0f)
	{
		SetPitchSfx2(1f);
		sfxPlayer2.clip = audioClip;
		sfxPlayer2.PlayDelayed(delay);
	}

	public void PlayOneShot2(AudioClip audioClip, float delay = 0f)
	{
		StartCoroutine(PlayOneShotDelayed2(audioClip, delay));
	}

	public void PlayOneShot2(AudioClip audioClip, float delay, float pitch)
	{
		StartCoroutine(PlayOneShotDelayed2(audioClip, delay, pitch));
	}

	/// <summary>
	/// Same as PlayOneShotDelayed but with a wider 20% jitter: a pitch of 1 gives anywhere from 0.8
	/// to 1.2.
	/// </summary>
	IEnumerator PlayOneShotDelayed2(AudioClip audioClip, float delay = 0f, float pitch = 0f)
	{
		yield return new WaitForSeconds(delay);
		if (pitch == 0f)
		{
			SetPitchSfx2(1f);
		}
		else
		{
			float rndPitch = UnityEngine.Random.Range(pitch * 0.8f, pitch * 1.2f);
			SetPitchSfx2(rndPitch);
		}
		sfxPlayer2.PlayOneShot(audioClip);
	}

	public void StartPlayingSfx2(AudioClip audioClip, float delay = 0f)
	{
		SetPitchSfx2(1f);
		sfxPlayer2.clip = audioClip;
		sfxPlayer2.loop = true;
		sfxPlayer2.PlayDelayed(delay);
	}

	public void StopPlayingSfx2()
	{
		sfxPlayer2.Stop();
		sfxPlayer2.clip = null;
	}

	public void SetPitchSfx2(float pitch)
	{
		sfxPlayer2.pitch = pitch;
	}
	#endregion

	#region Voices player

	public bool IsPlayingVoise()
	{
		return voicePlayer.isPlaying;
	}

	/// <summary>
	/// Drops the request instead of queueing it when the voice source is busy;
	/// PlayForcedVoiceOneShot cuts the current line off instead.
	/// </summary>
	public void PlayVoiceOneShot(AudioClip audioClip, float delay = 0f)
	{
		if (!voicePlayer.isPlaying)
		{
			voicePlayer.clip = audioClip;
			voicePlayer.PlayDelayed(delay);
		}
	}

	public void PlayForcedVoiceOneShot(AudioClip audioClip, float delay = 0f)
	{
			voicePlayer.clip = audioClip;
			voicePlayer.PlayDelayed(delay);
	}

	public void StopPlayingVoice()
	{
		voicePlayer.Stop();
		voicePlayer.clip = null;
	}

	#endregion


	#region Music player

	/// <summary>
	/// Turns the background music on.
	/// </summary>
	/// <param name="on">If set to <c>true</c> on.</param>
	public void TurnOnBackgroundMusic(bool on)
	{
		// Muting keeps the track running, so turning music back on resumes mid-track rather than
		// from the start.
		musicPlayer.mute = !on;
	}

	/// <summary>
	/// Plays the given music clip.
	/// </summary>
	public void PlayCustomMusic(AudioClip audioClip)
	{
		// Always restarts from the beginning, even when the same clip is already playing.
		musicPlayer.clip = audioClip;
		musicPlayer.Play();
	}

	public void PlayDefaultMusic()
	{
		musicPlayer.clip = defaultMusic;
		musicPlayer.Play();
	}

	public void SetMusicVolume(float newVolume)
	{
		musicPlayer.volume = newVolume;
	}

	public float GetMusicVolume()
	{
		return musicPlayer.volume;
	}

	public void ResetMusicVolume()
	{
		// Undoes any SetMusicVolume call by returning to the stored level of 1.
		musicPlayer.volume = primaryMusicVolume;
	}
	#endregion
}
