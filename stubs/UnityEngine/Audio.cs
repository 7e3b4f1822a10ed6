// Stand-in for the Unity engine's audio: AudioSource, AudioClip, AudioListener (prints a line per sound; not Unity's code).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause;
		public float pitch = 1f, volume = 1f, spatialBlend, panStereo, minDistance = 1f, maxDistance = 500f;
		public int priority = 128;
		bool playing, paused;
		double start, oneShotEnd;
		float pausedAt;
		internal static void Reset() { AudioListener.volume = 1f; AudioListener.pause = false; }

		double Length(AudioClip c) => c.length / Math.Max(Math.Abs((double)pitch), 0.01);
		public bool isPlaying => !paused && (playing && !(clip is null) && (loop || Time.timeD < start + Length(clip)) || Time.timeD < oneShotEnd);
		public float time
		{
			get { if (clip is null || !playing) return 0f; double t = (paused ? pausedAt : Time.timeD - start) * pitch; return (float)(loop && clip.length > 0 ? t % clip.length : Math.Max(0, Math.Min(t, clip.length))); }
			set { start = Time.timeD - value / Math.Max(Math.Abs((double)pitch), 0.01); }
		}
		bool Audible(AudioClip c, float scale) => !(c is null) && isActiveAndEnabled && !mute && volume * scale > 0f && (ignoreListenerVolume || AudioListener.volume > 0f) && (ignoreListenerPause || !AudioListener.pause);
		void Print(AudioClip c) => Console.WriteLine("sound " + c.name + " (" + name + ")");

		public void Play() => PlayDelayed(0f);
		public void Play(ulong delay) => PlayDelayed(delay / 44100f);
		public void PlayDelayed(float delay)
		{
			if (clip is null || !isActiveAndEnabled) return;
			playing = true; paused = false; start = Time.timeD + delay;
			if (Audible(clip, 1f)) Print(clip);
		}
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip is null || !isActiveAndEnabled) return;
			oneShotEnd = Math.Max(oneShotEnd, Time.timeD + Length(clip));
			if (Audible(clip, volumeScale)) Print(clip);
		}
		public void Stop() { playing = paused = false; oneShotEnd = 0; }
		public void Pause() { if (!playing || paused) return; pausedAt = (float)(Time.timeD - start); paused = true; }
		public void UnPause() { if (!paused) return; start = Time.timeD - pausedAt; paused = false; }
		internal override void OnEngineEnable() { if (playOnAwake && !(clip is null)) Play(); }
		internal override void OnCloned() { playing = paused = false; oneShotEnd = 0; }
	}
}
