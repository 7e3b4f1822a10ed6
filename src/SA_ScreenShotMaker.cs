/*
 * Captures the full screen into an RGB texture and passes it to OnScreenshotReady, if any listener
 * is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SA_ScreenShotMaker : SA_Singleton
<SA_ScreenShotMaker> {


	public System.Action<Texture2D> OnScreenshotReady;

	public void GetScreenshot() {
		StartCoroutine(SaveScreenshot());
	}

	IEnumerator SaveScreenshot() {
		// Waiting for the end of the frame lets ReadPixels read the finished frame.
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		if (OnScreenshotReady != null) {
			OnScreenshotReady(tex);
		}
	}

	
}
