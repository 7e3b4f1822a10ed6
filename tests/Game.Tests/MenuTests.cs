/*
 * Checks the camera fit, the menu buttons, the digit lock, the parent gate and the Back key by
 * driving the scene with taps, clicks, key presses and waits. Lock opens the digit lock from a
 * menu button and types an answer; GroupPressable reports whether all four menu buttons accept
 * presses, which shows when a window has released the menu. Screen size is global, so the portrait
 * test restores it in finally for the tests after it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Camera, menu buttons, the grown-ups lock, the parent gate and the Back key, through the example's scene.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Panel path of the parent gate; its answer buttons are children named by digit or as Back and
	/// BackgroundBack.
	/// </summary>
	const string Gate = "UI/ParentGate/KidLock2/Panel/";

	static Button2 Menu(string name) => Find("world/Menu/" + name).GetComponent<Button2>();

	static bool GroupPressable() => Array.TrueForAll(new[] { "Play", "Replay", "Shop", "Web" }, n => Menu(n).pressable);

	// Opens the lock from a menu button and answers it with two digits (the right ones when digits is null).
	void Lock(string button, string digits = null)
	{
		Run("wait 1", "tap world/Menu/" + button, "wait 1");
		KidLock k = Scene.kidLock;
		Assert.True(k.gameObject.activeSelf);
		Near(k.endPosition, k.transform.position);
		// Each character clicks one digit button; an empty string leaves the lock open and
		// unanswered.
		digits = digits ?? LockAnswer();
		foreach (char d in digits)
		{
			Run("click UI/KidLock/Digits/" + d);
		}
	}

	[Fact]
	public void CameraFitsScreenAlignsPansAndZooms()
	{
		Start();
		Camera cam = Scene.camera;
		// At 1920x1080 the view spans 3.2 up and down and 3.2*1920/1080 ≈ 5.69 left and right of
		// centre; the corner anchors sit inset from those edges.
		Assert.Equal(3.2f, cam.orthographicSize, 3);
		Vector3 c = cam.transform.position;
		float w = 3.2f * 1920 / 1080;
		Near(new Vector3(c.x - w + 0.8f, c.y + 3.2f - 0.6f, 0), Find("world/TopLeft").transform.position);
		Near(new Vector3(c.x + w - 0.5f, c.y - 3.2f + 0.5f, 0), Find("world/BottomRight").transform.position);

		// Dragging the corner object pans the camera down; after release it eases until the
		// floor's yMin meets the view's bottom, yMin + 3.2.
		Run("drag world/TopLeft 11 6");
		Assert.True(cam.transform.position.y < -8.5f);
		Run("wait 2");
		Assert.Equal(Scene.Floors[2].yMin + 3.2f, cam.transform.position.y, 2);
		Assert.False(Scene.moving.moving);
		Vector3 banner = Find("world/Banner").transform.position - cam.transform.position;
		// The banner keeps this offset from the camera, checked again after zooming out and back.
		Near(new Vector3(-4.5f, -2.4f, 10), banner);

		// Zooming out reaches size 15 between 0.75 and 1.55 s, shows ZoomOver and turns off floor
		// alignment; zooming back restores 3.2 and both.
		Run("click UI/ZoomButton", "wait 0.75");
		Assert.InRange(cam.orthographicSize, 4f, 14f);
		Run("wait 0.8");
		Assert.Equal(15f, cam.orthographicSize, 2);
		Assert.True(Find("UI/ZoomOver").activeSelf);
		Assert.False(Scene.moving.alignToFloor);
		Run("click UI/ZoomButton", "wait 1.6");
		Assert.Equal(3.2f, cam.orthographicSize, 2);
		Assert.False(Find("UI/ZoomOver").activeSelf);
		Assert.True(Scene.moving.alignToFloor);
		Near(Find("world/Banner").transform.position - cam.transform.position, banner);
	}

	[Fact]
	public void PortraitScreenGetsLargerSize()
	{
		Screen.width = 1080;
		Screen.height = 1920;
		try
		{
			Start();
			// Portrait takes 1.5 times the base size over the aspect 1080/1920 = 0.5625: 4.8 /
			// 0.5625 ≈ 8.53.
			Assert.Equal(3.2f * 1.5f / 0.5625f, Scene.camera.orthographicSize, 3);
		}
		finally
		{
			Screen.width = 1920;
			Screen.height = 1080;
		}
	}

	[Fact]
	public void MenuButtonDrivesGroupOutSetsLevelAndReplayResetsIt()
	{
		Start();
		// Cleared so the later checks show that only the Play press sets the level.
		NextLevelName.nextLevelName = "";
		Run("wait 1");
		Near(new Vector3(-3.5f, 0, 0), Find("world/Menu/Play").transform.localPosition);
		// A voice clip is started so the press can be seen to stop it.
		Scene.audioPlayer.PlayVoiceOneShot(Scene.Clip("hello", 9));
		Transform play = Find("world/Menu/Play").transform;
		Vector3 p = Scene.camera.WorldToScreenPoint(play.position);
		// Held for 0.3 s, the button plays its sound and shrinks to a scale between 0.7 and 0.9;
		// release then blocks the whole group.
		Engine.SetPointer(p, true);
		Engine.Run(0.3f);
		Assert.Contains("sound button_press (Sfx)", Output);
		Assert.InRange(play.localScale.x, 0.7f, 0.9f);
		Engine.SetPointer(p, false);
		Engine.Frame();
		Assert.False(GroupPressable());
		// The level is not set by 0.6 s, only by 1.2 s, when the buttons sit at y 4 and accept
		// presses again.
		Run("wait 0.6");
		Assert.Equal("", NextLevelName.nextLevelName);
		Near(Vector3.one, play.localScale);
		Run("wait 0.6");
		Assert.Equal("House", NextLevelName.nextLevelName);
		Assert.False(Scene.audioPlayer.voicePlayer.isPlaying);
		Near(new Vector3(-3.5f, 4, 0), play.localPosition);
		Near(new Vector3(1.2f, 4, 0), Find("world/Menu/Web").transform.localPosition);
		Assert.True(GroupPressable());

		NextLevelName.nextLevelName = "";
		// Replay moves the group back to y 0 without setting a level.
		Run("tap world/Menu/Replay", "wait 1.5");
		Assert.Equal("", NextLevelName.nextLevelName);
		Near(new Vector3(-3.5f, 0, 0), play.localPosition);
		Near(new Vector3(-1.2f, 0, 0), Find("world/Menu/Shop").transform.localPosition);
		Assert.True(GroupPressable());
	}

	[Fact]
	public void KidLockRightAnswerGoesToLevelOrWebPage()
	{
		Start();
		NextLevelName.nextLevelName = "";
		// The right answer for Shop opens the Shop level, leaves the Shop preference at 0 and
		// hides the lock at its start position.
		Lock("Shop");
		Run("wait 1.5");
		Assert.Equal("Shop", NextLevelName.nextLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Shop"));
		Assert.False(Scene.kidLock.gameObject.activeSelf);
		Near(Scene.kidLock.startPosition, Scene.kidLock.transform.position);
		Near(new Vector3(-1.2f, 4, 0), Find("world/Menu/Shop").transform.localPosition);
		Assert.True(GroupPressable());

		// Replay brings the group back so Web can be pressed; its right answer opens the button's
		// url.
		Run("tap world/Menu/Replay", "wait 1.5");
		Lock("Web");
		Assert.Contains("OpenURL " + Menu("Web").GetComponent<ButtonLockEnabler>().url, Output);
		Assert.True(GroupPressable());
	}

	[Fact]
	public void KidLockWrongAnswerOrCloseDeniesAndTakesOnlyTwoPresses()
	{
		Start();
		// Only two digits are taken, so "990" shows "99"; the wrong answer records MoreGames as 1,
		// releases the group at once and hides the lock within 0.5 s.
		Lock("Web", "990");
		Assert.Equal("99", Scene.kidLock.answerText.text);
		Assert.True(GroupPressable());
		Assert.Equal(1, PlayerPrefs.GetInt("MoreGames"));
		Run("wait 0.5");
		Assert.False(Scene.kidLock.gameObject.activeSelf);

		// Unanswered, the lock keeps the group blocked until Close, which opens no page.
		Lock("Web", "");
		Assert.Equal("", Scene.kidLock.answerText.text);
		Assert.False(GroupPressable());
		Run("click UI/KidLock/Close");
		Assert.True(GroupPressable());
		Run("wait 0.5");
		Assert.False(Scene.kidLock.gameObject.activeSelf);
		Assert.DoesNotContain("OpenURL", Output);
	}

	[Fact]
	public void ParentGateAsksThenRunsGrantedOrDeniedAction()
	{
		Start();
		KidLock2 gate = Scene.kidLock2;
		RectTransform panel = Find(Gate.TrimEnd('/')).GetComponent<RectTransform>();
		int granted = 0, denied = 0;
		gate.SetAccessGrantedDelegate(() => granted++);
		gate.SetAccessDeniedDelegate(() => denied++);
		// null stands for the right answer, "11" for a wrong two-digit one, and the other two
		// close the gate by its back buttons; each must fire exactly one delegate.
		foreach (string answer in new[] { null, "11", "Back", "BackgroundBack" })
		{
			Run("send UI/ParentGate/KidLock2 InitLock", "wait 1.1");
			Assert.True(gate.m_Opened);
			Assert.False(Scene.playButton.isActive);
			Assert.Contains(Find(Gate + "QuestionText").GetComponent<Text>().text, gate.m_Questions);
			Near(Vector3.zero, panel.anchoredPosition3D);
			Assert.Equal(0.5f, gate.m_Fade.color.a, 2);
			string a = answer ?? GateAnswer();
			// For digit answers the first digit alone must show in the answer text without closing
			// the gate.
			if (answer == null || answer == "11")
			{
				Run("click " + Gate + a[0]);
				Assert.Equal(a.Substring(0, 1), Find(Gate + "AnswerText").GetComponent<Text>().text);
				Assert.True(gate.m_Opened);
				a = a.Substring(1);
			}
			Run("click " + Gate + a, "wait 1.1");
			Assert.False(gate.m_Opened);
			Assert.True(Scene.playButton.isActive);
			Assert.Equal(answer == null ? 1 : 0, granted);
			Assert.Equal(answer == null ? 0 : 1, denied);
			granted = denied = 0;
			// Closed, the panel is parked 500 up and the fade is cleared.
			Near(new Vector3(0, 500, 0), panel.anchoredPosition3D);
			Assert.Equal(0f, gate.m_Fade.color.a, 2);
		}
	}

	[Fact]
	public void BackKeyClosesOneWindowPerPressInOrder()
	{
		Start();
		// Escape closes the open lock first; later presses move MoreApps to x -20, then close
		// Rate, Start and finally Setup.
		Lock("Shop", "");
		Run("key Escape", "wait 0.5");
		Assert.False(Scene.kidLock.gameObject.activeSelf);
		Assert.True(GroupPressable());
		Assert.Equal(0f, Find("UI/Windows/MoreApps").transform.position.x, 2);
		Run("key Escape", "wait 1.1");
		Assert.Equal(-20f, Find("UI/Windows/MoreApps").transform.position.x, 2);
		Assert.True(Find("UI/Windows/Rate").activeSelf);
		Run("key Escape");
		Assert.False(Find("UI/Windows/Rate").activeSelf);
		Assert.True(Find("UI/Windows/Start").activeSelf);
		Run("key Escape");
		Assert.False(Find("UI/Windows/Start").activeSelf || Find("UI/Windows/Intro").activeSelf);
		Assert.True(Find("UI/Windows/Setup").activeSelf);
		// starts is set to null before the last press, after which Escape closes Setup.
		Find("UI/Windows").GetComponent<WindowManager>().starts = null;
		Run("key Escape");
		Assert.False(Find("UI/Windows/Setup").activeSelf);
	}
}
