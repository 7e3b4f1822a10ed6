/*
 * The tests start the game through the GameTest base, drive it with scripted commands such as
 * send, drag, click and wait, and check component state, PlayerPrefs and the printed Output log.
 * Two tests change process-wide settings (UI culture, Screen.dpi) and restore them in finally
 * blocks, so later tests see the original values. Start is called again within a test to check
 * what survives a restart, such as the saved volume level and the id counter.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SmallPartsTests : GameTest
{
	/// <summary>
	/// Looks up an object by its hierarchy path through the base Find and returns its component of
	/// type T.
	/// </summary>
	static T Get<T>(string path) => Find(path).GetComponent<T>();

	// Texts by key in the device language; testLanguage and a language change update the SmartLocalization text.
	[Fact]
	public void TextsFollowTheDeviceLanguage()
	{
		// The culture is saved so the finally block can restore it even when an assertion throws.
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			// Start comes after the culture is set so the started scene reads it, as the English
			// assertions below require.
			Start();
			Assert.Equal("<b>Play</b>", Text("UI/Localized/LocalizedText"));
			Assert.Equal("Grown-ups", Get<TextMesh>("UI/Localized/LocalizedTextMesh").text);
			Assert.Equal("More apps", Text("UI/Localized/LocalisedText"));
			Assert.Equal("Ask a grown-up to answer:", Text("UI/Localized/SmartText"));
			Assert.Equal("grownups_en", Get<SpriteRenderer>("world/GrownupsButton").sprite.name);

			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			Start();
			Assert.Equal("<b>Spielen</b>", Text("UI/Localized/LocalizedText"));
			Assert.Equal("Frag einen Erwachsenen:", Text("UI/Localized/SmartText"));
			// No log line may contain this text after the German restart.
			Assert.DoesNotContain("couldn't be called", Output);

			// A later GameData (as the next scene's) with testLanguage set switches the language and removes itself.
			GameObject copy = new GameObject("GameData2");
			// The object stays inactive while the component is added, so testLanguage is already
			// set when activation runs the component's startup.
			copy.SetActive(false);
			copy.AddComponent<GameData>().testLanguage = "en";
			copy.SetActive(true);
			// One frame lets the new GameData run. Its object must then be gone, and the Systems
			// GameData must remain the instance.
			Engine.Frame();
			Assert.False(copy);
			Assert.Equal(Get<GameData>("Systems"), GameData.instance);
			Assert.Equal("Ask a grown-up to answer:", Text("UI/Localized/SmartText"));
			// Only the SmartLocalization text follows testLanguage. LocalizedText keeps German.
			Assert.Equal("<b>Spielen</b>", Text("UI/Localized/LocalizedText"));
			// Sending Translate with de switches the SmartLocalization text back to German, as the
			// next assertion shows.
			Run("send UI/Localized/LocalizedText Translate de");
			Assert.Equal("Frag einen Erwachsenen:", Text("UI/Localized/SmartText"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	// 20 in the text becomes the remote unlock time once fetched values are active.
	[Fact]
	public void UnlockTimeComesFromRemoteConfig()
	{
		UseRemoteConfig();
		Start();
		// The sleep and the wait give the fetch time to finish and its values time to become
		// active. The second Start then puts them into the text.
		Thread.Sleep(100);
		Run("wait 0.1");
		Start();
		// The pattern accepts either language because this test sets no culture.
		Assert.Matches("for 30 minutes|für 30 Minuten", Text("UI/Localized/ReplaceNumber"));
	}

	// The handle follows the drag within its track, music volume follows, the level is saved and restored.
	[Fact]
	public void VolumeSliderSetsAndKeepsTheLevel()
	{
		Start();
		Transform handle = Find("VolumeSlider/Handle").transform;
		AudioSource music = Scene.audioPlayer.musicPlayer;
		Run("drag VolumeSlider/Handle 10 -0.3");
		Assert.Equal(10f, handle.position.x, 3);
		Assert.Equal(0.25f, music.volume, 3);
		// Dragging on the Box also moves the handle. x=2 lies left of the track, so the handle
		// stops at 9 and the volume is 0. The points 9→0, 10→0.25 and 12→0.75 give 0.25 of volume
		// per unit of x.
		Run("drag VolumeSlider/Box 2 -0.3");
		Assert.Equal(9f, handle.position.x, 3);
		Assert.Equal(0f, music.volume, 3);
		Run("drag VolumeSlider/Box 12 -0.3");
		Assert.Equal(12f, handle.position.x, 3);
		Assert.Equal(0.75f, music.volume, 3);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("AudioLevel"), 3);

		// After the restart, the level saved under AudioLevel must be restored to the handle, the
		// scrollbar and the music.
		Start();
		Assert.Equal(12f, Find("VolumeSlider/Handle").transform.position.x, 3);
		Assert.Equal(0.75f, Get<Scrollbar>("UI/Volume").value, 3);
		Assert.Equal(0.75f, Scene.audioPlayer.musicPlayer.volume, 3);
		// Setting the scrollbar value directly must save and apply the level without a drag.
		Get<Scrollbar>("UI/Volume").value = 0.5f;
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("AudioLevel"), 3);
		Assert.Equal(0.5f, Scene.audioPlayer.musicPlayer.volume, 3);
		Run("send Systems PlayDefaultMusic");
		Assert.Contains("sound music (Music)", Output);
	}

	// Singletons keep one instance across duplicates; ids count up and persist.
	[Fact]
	public void SingletonsKeepOneInstance()
	{
		Start();
		SA_ScreenShotMaker maker = Get<SA_ScreenShotMaker>("Parts/ScreenShotMaker");
		Assert.Equal(maker, SA_ScreenShotMaker.Instance);
		Assert.Equal(Get<InAirChecker>("Parts/InAirChecker"), InAirChecker.instance);
		// Copies of Referrer and HouseSaver are made. After a short wait both copies must be
		// destroyed while the originals remain.
		GameObject referrer = Object.Instantiate(Find("Parts/Referrer"), Find("Parts").transform);
		GameObject saver = Object.Instantiate(Find("HouseSaver"), null);
		Run("wait 0.1");
		Assert.False(referrer);
		Assert.False(saver);
		Assert.True(Find("HouseSaver"));
		Assert.Equal(Get<ReferrerManager>("Parts/Referrer"), ReferrerManager.m_Instance);
		// Even after the maker is destroyed, Instance must still return a live object.
		Object.Destroy(maker.gameObject);
		Run("wait 0.1");
		Assert.True(SA_ScreenShotMaker.Instance);

		Assert.Equal(new[] { 1, 2, 3 }, new[] { SA_IdFactory.NextId, SA_IdFactory.NextId, SA_IdFactory.NextId });
		// The restart must not reset the counter, so the next id after 3 is 4.
		Start();
		Assert.Equal(4, SA_IdFactory.NextId);
	}

	// The public calls open their URLs, print, and tweens reach their end values.
	[Fact]
	public void SmallPartsDoWhatTheirCodeSays()
	{
		float dpi = Screen.dpi;
		try
		{
			// NeverSleep is set before Start, so the assertion shows that startup resets it.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Screen.dpi = 450;
			Start();
			Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
			Assert.Equal(60, Get<Text>("Parts/FontResizer").fontSize);
		}
		finally
		{
			Screen.dpi = dpi;
		}
		// The assertions in the loop below expect one Output line from each of these commands.
		Run("send Parts/ScreenShotMaker GetScreenshot", "send Parts/Reporter Add hello", "send Parts/Referrer SetAdWatched",
			"send Parts/GoToWebPage OnClickAction", "send Parts/StorePage OnClickAction", "send Parts/OpenUrl AccessGranted",
			"send UI/GrownUpsInfo/Content LoadGrownUps", "click UI/GrownUpsInfo/Content/Rate");
		// With this pref set, the store page opens a different link than on its first call.
		PlayerPrefs.SetInt("amazon", 1);
		Run("send Parts/StorePage OnClickAction");
		foreach (string line in new[] { "screenshot 1920x1080", "reporter hello", "setting ads increase", "OpenURL https://www.example.com/",
			"OpenURL market://details?id=com.example.house", "OpenURL https://apps.example.com/house",
			"OpenURL amzn://apps/android?p=com.example.house", "OpenURL https://store.example/dollhouse" })
		{
			Assert.Contains(line, Output);
		}
		Assert.True(NextLevelName.downloadedGrownUpsSuccesfully);

		// Waiting 1.6 seconds lets each tween reach its end value.
		Run("send Parts/Tweens/Scale Play true", "send Parts/Tweens/Rotation Play true", "send Parts/Tweens/Number Play true",
			"send Parts/Tweens/SpriteColor Play true", "wait 1.6");
		Assert.Equal(new Vector3(2, 2, 1), Find("Parts/Tweens/Scale").transform.localScale);
		Assert.Equal(90f, Find("Parts/Tweens/Rotation").transform.eulerAngles.z, 2);
		Assert.Equal("100%", Text("Parts/Tweens/Number"));
		Assert.Equal(new Color(1, 0, 0, 1), Get<SpriteRenderer>("Parts/Tweens/SpriteColor").color);

		// The static Begin helpers start their own kind of tween.
		GameObject array = new GameObject("ArrayColor");
		Image image = new GameObject("Image").AddComponent<Image>();
		array.AddComponent<TweenUIArrayColor>().mImage = new[] { image };
		// With a duration of 0, Begin applies the end value at once, so the checks need no wait.
		TweenUIArrayColor.Begin(array, 0, Color.cyan);
		TweenSpriteColor.Begin(Find("Parts/Tweens/SpriteColor"), 0, Color.cyan);
		TweenTextNumber.Begin(Find("Parts/Tweens/Number"), 0, 7);
		Assert.Equal(Color.cyan, image.color);
		Assert.Equal(Color.cyan, Get<SpriteRenderer>("Parts/Tweens/SpriteColor").color);
		Assert.Equal("7%", Text("Parts/Tweens/Number"));
	}
}
