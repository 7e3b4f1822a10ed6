// Stand-in for the Unity engine's audio: AudioSource, AudioClip, AudioListener (prints a line per sound; not Unity's code).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
			=> new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float pitch = 1f, volume = 1f, spatialBlend;
		bool playing;
		double start, oneShotEnd;
		internal static void Reset() { AudioListener.volume = 1f; }

		double Length(AudioClip c) => c.length / Math.Max(Math.Abs((double)pitch), 0.01);
		public bool isPlaying => playing && !(clip is null) && (loop || Time.timeD < start + Length(clip)) || Time.timeD < oneShotEnd;
		bool Audible(AudioClip c, float scale) => !(c is null) && isActiveAndEnabled && !mute && volume * scale > 0f && AudioListener.volume > 0f;
		/// <summary>
		/// Writes a console line where Unity would produce sound.
		/// </summary>
		void Print(AudioClip c) => Console.WriteLine("sound " + c.name + " (" + name + ")");

		public void Play() => PlayDelayed(0f);
		public void PlayDelayed(float delay)
		{
			if (clip is null || !isActiveAndEnabled) return;
			playing = true; start = Time.timeD + delay;
			// The line prints at call time even when a delay is given, whereas Unity starts the
			// sound only after the delay.
			if (Audible(clip, 1f)) Print(clip);
		}
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip is null || !isActiveAndEnabled) return;
			oneShotEnd = Math.Max(oneShotEnd, Time.timeD + Length(clip));
			if (Audible(clip, volumeScale)) Print(clip);
		}
		public void Stop() { playing = false; oneShotEnd = 0; }
		internal override void OnEngineEnable() { if (playOnAwake && !(clip is null)) Play(); }
		internal override void OnCloned() { playing = false; oneShotEnd = 0; }
	}
}
