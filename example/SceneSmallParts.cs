/*
 * Builds three groups of objects: localized text labels under a UI holder, a volume control made
 * of a world-space slider plus a UI scrollbar, and a "Parts" object holding one instance of each
 * small component. The slider's handle and track are both given the same Min and Max markers, so
 * they share one range. The scrollbar passes its value to the Volume component and to the audio
 * player, so audioPlayer and its five sources must already exist when this runs. The tweens under
 * Parts are set up first and then switched off together, so none of them plays on its own.
 */
using UnityEngine;
using UnityEngine.UI;

// Localized texts, the volume controls and one object for each small part, reachable with `send <path> <method>`.
public static partial class Scene
{
	static partial void BuildSmallParts()
	{
		// Texts by key in the device language (src/Resources/Languages).
		GameObject texts = UIObj("Localized", ui);
		LocalizedText lt = Label(texts, "LocalizedText", "").gameObject.AddComponent<LocalizedText>();
		lt.m_TextKey = "Menu.play";
		lt.m_UseBold = true;
		GameObject mesh = Obj("LocalizedTextMesh", texts);
		mesh.AddComponent<TextMesh>();
		mesh.AddComponent<LocalizedText>().m_TextKey = "Menu.grownUps";
		// This uses a second localization component, LocalisedText, which is keyed through textId
		// rather than m_TextKey.
		Label(texts, "LocalisedText", "").gameObject.AddComponent<LocalisedText>().textId = "Menu.moreApps";
		Label(texts, "ReplaceNumber", "").gameObject.AddComponent<LocalizedTextReplaceNumber>().m_TextKey = "Ads.unlockFor";
		Label(texts, "SmartText", "").gameObject.AddComponent<SmartLocalization.Editor.LocalizedText>().localizedKey = "KidLock.question";

		// The volume slider: the handle moves between one unit right of Min and one unit left of Max; the box is its track.
		GameObject volume = Obj("VolumeSlider", null, 11, -0.3f);
		// Min sits at -3 and Max at 3, so by the rule above the handle travels from -2 to 2 along
		// x.
		GameObject min = Obj("Min", volume, -3, 0), max = Obj("Max", volume, 3, 0);
		GameObject handle = Obj("Handle", volume, 0, 0, -2);
		Render(handle, "volume_handle");
		Touchable(handle, 0.6f, 0.6f);
		VolumeSlider slider = handle.AddComponent<VolumeSlider>();
		slider.minSound = min;
		slider.maxSound = max;
		GameObject box = Obj("Box", volume, 0, 0, -1);
		Render(box, "volume_track");
		// The track's touch area is 6 units wide, the same as the span from Min at -3 to Max at 3,
		// so a tap anywhere between the markers reaches VolumeSliderBox.
		Touchable(box, 6, 0.6f);
		// The track is linked to the handle object and to the same two markers, so taps on it and
		// drags of the handle work within one range.
		VolumeSliderBox sliderBox = box.AddComponent<VolumeSliderBox>();
		sliderBox.slider = handle;
		sliderBox.minSound = min;
		sliderBox.maxSound = max;
		GameObject bar = UIObj("Volume", ui);
		Scrollbar scrollbar = bar.AddComponent<Scrollbar>();
		// The scrollbar starts full. Its listeners are only added below, so setting this starting
		// value reaches neither of them.
		scrollbar.value = 1;
		Volume vol = bar.AddComponent<Volume>();
		vol.musicAudioSource = audioPlayer.musicPlayer;
		vol.sfxAudioSource = audioPlayer.sfxPlayer;
		vol.sfxLoopAudioSource = audioPlayer.sfxLoopingPlayer;
		vol.voiceAudioSource = audioPlayer.voicePlayer;
		vol.sfx2AudioSource = audioPlayer.sfxPlayer2;
		// Every change goes first to Volume.SetVolume and then to the audio player's music volume.
		scrollbar.onValueChanged.AddListener(vol.SetVolume);
		scrollbar.onValueChanged.AddListener(audioPlayer.SetMusicVolume);

		// Small parts.
		GameObject parts = Obj("Parts");
		SA_ScreenShotMaker maker = Obj("ScreenShotMaker", parts).AddComponent<SA_ScreenShotMaker>();
		maker.OnScreenshotReady += tex => Debug.Log("screenshot " + tex.width + "x" + tex.height);
		// This second screenshot maker has no OnScreenshotReady handler, so its results are not
		// logged.
		Obj("ScreenShotMaker (1)", parts).AddComponent<SA_ScreenShotMaker>();
		// HouseSaver is made at the root, not under Parts.
		Obj("HouseSaver").AddComponent<HouseSaver>();
		Obj("LockScreen", parts).AddComponent<LockScreen>();
		Text fontText = Label(parts, "FontResizer", "Aa");
		// FontResizer is given the Text that sits on its own object.
		fontText.gameObject.AddComponent<FontResizer>().thisText = fontText;
		Obj("InAirChecker", parts).AddComponent<InAirChecker>();
		Obj("Referrer", parts).AddComponent<ReferrerManager>();
		GameObject reporter = Obj("Reporter", parts);
		reporter.AddComponent<Reporter>();
		reporter.AddComponent<ReporterGUI>();
		Obj("GoToWebPage", parts).AddComponent<GoToWebPage>().url = "https://www.example.com/";
		GoToWebPage store = Obj("StorePage", parts).AddComponent<GoToWebPage>();
		// With the generic link turned off, the store object relies on its Android and Amazon
		// links instead.
		store.genericForAllPlatform = false;
		store.urlAndroid = "market://details?id=com.example.house";
		store.urlAmazon = "amzn://apps/android?p=com.example.house";
		Obj("OpenUrl", parts).AddComponent<OpenUrl>().m_AppUrl = "https://apps.example.com/house";

		// Tweens, started with `send Parts/Tweens/<name> Play true`.
		GameObject tweens = Obj("Tweens", parts);
		TweenScale scale = Obj("Scale", tweens).AddComponent<TweenScale>();
		scale.to = new Vector3(2, 2, 1);
		scale.method = UITweener.Method.EaseOut;
		TweenRotation rotation = Obj("Rotation", tweens).AddComponent<TweenRotation>();
		rotation.to = new Vector3(0, 0, 90);
		rotation.duration = 0.5f;
		GameObject number = UIObj("Number", tweens);
		number.AddComponent<Text>();
		TweenTextNumber count = number.AddComponent<TweenTextNumber>();
		count.to = 100;
		count.m_Postfix = "%";
		count.method = UITweener.Method.BounceIn;
		GameObject tinted = Obj("SpriteColor", tweens);
		Render(tinted, "tinted");
		TweenSpriteColor color = tinted.AddComponent<TweenSpriteColor>();
		color.to = new Color(1, 0, 0, 1);
		color.delay = 0.5f;
		// AddComponent leaves each tween enabled. Disabling every UITweener under Tweens,
		// including those on child objects, keeps them still until one is played by the send
		// command.
		foreach (UITweener t in tweens.GetComponentsInChildren<UITweener>())
		{
			t.enabled = false;
		}
	}
}
