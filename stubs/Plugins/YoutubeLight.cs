// Stand-in for the YoutubeLight Unity plug-in (device media player); not its code.
using System;
using System.Collections;
using UnityEngine;

namespace YoutubeLight
{
	public class RequestResolver : MonoBehaviour
	{
	}
}

public class PlayYoutubeFromDeviceMediaPlayer : MonoBehaviour
{
	public FullScreenMovieControlMode m_ControlMode = FullScreenMovieControlMode.Full;
	public YoutubeLight.RequestResolver resolver;
	public bool m_Ready;
	public string m_FinalURL;

	/// <summary>
	/// Keeps the URL unchanged, whereas the plug-in resolves a YouTube link.
	/// </summary>
	public void PlayVideo(string url)
	{
		m_FinalURL = url;
		m_Ready = true;
	}

	public IEnumerator Play(string url, Action onFinished)
	{
		Handheld.PlayFullScreenMovie(url, Color.black, m_ControlMode, FullScreenMovieScalingMode.Fill);
		yield return null;
		if (onFinished != null) onFinished();
	}
}
