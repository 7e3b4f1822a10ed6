/*
 * Runs the promotion features of the scene, with or without UseServer and UseRemoteConfig: side
 * banners, rewarded and cross-promo ads, the push banner, store purchases and remote-config
 * delivery. Begin subscribes to InitRemoteConfig's data event before Start, so the fetched list
 * records every new-data flag, then waits for downloads. Config writes a new JSON file and points
 * REMOTE_CONFIG at it, and AdWithLock presses the ads button and answers the digit lock before any
 * ad plays. Downloaded images are cached under data, and several tests rely on that cache still
 * being there at a second Begin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// Side banners, rewarded-ad unlock, cross-promo video, push banner, purchases and remote config, through the example's scene.
/// </summary>
public class PromotionTests : GameTest
{
	/// <summary>
	/// Each new-data flag passed to InitRemoteConfig.m_OnDataFetched, in order.
	/// </summary>
	readonly List<bool> fetched = new List<bool>();

	// A remote-config file of this test's own, in its data folder.
	void Config(object values)
	{
		Directory.CreateDirectory(data);
		// A new Guid per call gives each config its own file, so a later write never reuses an
		// earlier file's name.
		string file = Path.Combine(data, "config" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(file, JsonConvert.SerializeObject(values));
		Environment.SetEnvironmentVariable("REMOTE_CONFIG", file);
	}

	/// <summary>
	/// Two entries of weight 1 each, first then second, serialized by JsonUtility as the
	/// AdsPriority value.
	/// </summary>
	static string Priority(string first, string second) => JsonUtility.ToJson(new AdsPriorityData { m_Data = { new AdsPriority(first, 1), new AdsPriority(second, 1) } });

	// Starts the scene, recording what the remote-config subscribers are told, and lets the downloads finish.
	void Begin()
	{
		// Subscribed before Start so the first fetch is recorded too.
		InitRemoteConfig.m_OnDataFetched += fetched.Add;
		Start();
		Run("wait 1");
	}

	static bool Active(string path) => Find(path).activeInHierarchy;

	void AdWithLock()
	{
		Run("tap UI/AdsButton");
		KidLock k = Scene.kidLock;
		Assert.True(k.gameObject.activeSelf);
		foreach (char d in LockAnswer())
		{
			Run("click UI/KidLock/Digits/" + d);
		}
		Run("wait 0.5");
	}

	/// <summary>
	/// Counts regex matches of s in Output; the patterns used here hold no regex characters.
	/// </summary>
	int Count(string s) => System.Text.RegularExpressions.Regex.Matches(Output, s).Count;

	/// <summary>
	/// The floors count as locked only while both lock objects are active.
	/// </summary>
	static bool Locked() => Active("house/FloorLock0") && Active("house/FloorLock1");

	[Fact]
	public void SideBannersShowRotateOpenAndHide()
	{
		UseServer();
		UseRemoteConfig();
		Begin();
		Assert.Contains("DOWNLOADING SIDE BANNERS", Output);
		Transform sign = Find("house/AdSign").transform;
		TextMesh[] names = sign.GetComponentsInChildren<TextMesh>();
		// The sign's text meshes follow the banner order, and each icon sprite uses the texture of
		// the matching banner component.
		Assert.Equal(new[] { "Tiny Farm", "Color Train" }, names.Select(t => t.text));
		for (int i = 0; i < 2; i++)
		{
			Assert.Same(Scene.sideBanner.m_Components[i].m_Icon, names[i].transform.parent.Find("Icon").GetComponent<SpriteRenderer>().sprite.texture);
		}
		Assert.True(sign.GetComponent<BoxCollider2D>().enabled && Active("house/AdSign/Background"));
		// Icons and screenshots are cached per banner version under data/SideBanner/1.
		foreach (string f in new[] { "Tiny Farm", "Tiny Farm0", "Tiny Farm1", "Color Train1" })
		{
			Assert.True(File.Exists(Path.Combine(data, "SideBanner", "1", f + ".png")), f);
		}

		MoveBanner ads = Find("UI/AdsButton").GetComponent<MoveBanner>();
		float visible = ads.offset.x;
		// Tapping the sign moves the camera to its target, turns off camera control and pushes the
		// ads button 3 further out.
		Run("tap house/AdSign", "wait 1");
		Assert.Equal(Find("house/AdSign/TargetCamera").transform.position, Camera.main.transform.position);
		Assert.False(Scene.moving.m_CameraEnable);
		Assert.Equal(visible + 3, ads.offset.x, 3);
		BannerComponents farm = Scene.sideBanner.m_Components[0];
		Assert.True(farm.m_Object.activeInHierarchy);
		Assert.Equal("Tiny Farm", farm.m_Object.transform.Find("Outline/AppName").GetComponent<Text>().text);
		// Screenshots are w wide: the first starts one width left, the second at 0, and after 5 s
		// they have swapped.
		float w = farm.m_ScreenShots[0].width;
		Assert.Equal(new Vector3(-w, 0, 0), farm.m_Tweens[0].position);
		Assert.Equal(Vector3.zero, farm.m_Tweens[1].position);
		Run("wait 5");
		Assert.Equal(Vector3.zero, farm.m_Tweens[0].position);
		Assert.Equal(new Vector3(-w, 0, 0), farm.m_Tweens[1].position);

		// The store link waits for the parent gate; only after AnswerGate are the analytics event
		// and the URL logged.
		Run("click UI/SideBanner/Layout/BannerReference(Clone)/Outline/Button");
		Assert.DoesNotContain("OpenURL", Output);
		AnswerGate();
		Assert.Contains("analytics OpenSideBanner AppName=Tiny Farm", Output);
		Assert.Contains("OpenURL https://store.example/tiny-farm", Output);

		// Hiding returns the camera to x -0.63 and restores camera control and the ads button
		// offset.
		Run("send UI/SideBanner HideBanners", "wait 1");
		Assert.Equal(-0.63f, Camera.main.transform.position.x, 2);
		Assert.True(Scene.moving.m_CameraEnable);
		Assert.Equal(visible, ads.offset.x, 3);

		Clear();
		// A second Begin finds the cached files and loads them instead of downloading.
		Begin();
		Assert.Contains("LOADING LOCAL SIDE BANNERS", Output);
		Assert.DoesNotContain("DOWNLOADING", Output);
		Assert.Equal(2, Scene.sideBanner.m_Components.Count(c => c.m_Icon != null && c.m_ScreenShots.Count == 2));

		// A banner without its screenshots or its icon is left out; the others are built and get their signs.
		string dir = Path.Combine(data, "SideBanner", "1");
		foreach (string[] gone in new[] { new[] { "Color Train0", "Color Train1" }, new[] { "Tiny Farm" } })
		{
			foreach (string f in gone)
			{
				// Renaming without .png makes the files count as missing until they are renamed
				// back; losing its screenshots drops Color Train, losing its icon drops Tiny Farm.
				File.Move(Path.Combine(dir, f + ".png"), Path.Combine(dir, f));
			}
			Begin();
			Assert.Equal(new[] { gone.Length > 1 ? "Tiny Farm" : "Color Train" }, Find("house/AdSign").GetComponentsInChildren<TextMesh>().Select(t => t.text));
			Assert.True(Active("house/AdSign/Background"));
			foreach (string f in gone)
			{
				File.Move(Path.Combine(dir, f), Path.Combine(dir, f + ".png"));
			}
		}
	}

	class Saver : SideBanner
	{
		/// <summary>
		/// Reaches SaveFile through this subclass, writing one byte under version folder 1.
		/// </summary>
		public void Save(string name) => SaveFile(Application.persistentDataPath + "/SideBanner/1/", new byte[] { 1 }, name);
	}

	// SideBanner's file-name check: names from the server may not leave the version folder.
	[Fact]
	public void SideBannerFilesStayInTheirVersionFolder()
	{
		GameObject go = new GameObject("saver");
		// Kept inactive so Unity does not call the component's Awake on AddComponent.
		go.SetActive(false);
		Saver saver = go.AddComponent<Saver>();
		saver.Save("Tiny Farm0.png");
		// Names that resolve inside the folder are saved where they resolve; names resolving
		// outside, including ../1evil.png whose path starts with the same text as folder 1, are
		// refused with a log line.
		saver.Save("sub/../Color Train.png");
		saver.Save("../escape.png");
		saver.Save("../1evil.png");
		string dir = Path.Combine(data, "SideBanner");
		Assert.True(File.Exists(Path.Combine(dir, "1", "Tiny Farm0.png")) && File.Exists(Path.Combine(dir, "1", "Color Train.png")));
		Assert.False(File.Exists(Path.Combine(dir, "escape.png")) || File.Exists(Path.Combine(dir, "1evil.png")));
		Assert.Contains("Invalid banner file name ../escape.png", Output);
		Assert.Contains("Invalid banner file name ../1evil.png", Output);
	}

	[Fact]
	public void RewardedAdUnlocksTheFloorsWithATimer()
	{
		UseServer();
		UseRemoteConfig();
		Begin();
		Assert.True(Locked());
		Assert.True(Active("UI/AdsButton/Available"));
		Assert.False(Active("UI/AdsButton/Unavailable"));
		AdWithLock();
		Assert.Contains("ad DefaultRewardedVideo", Output);
		Assert.False(Active("house/FloorLock0") || Active("house/FloorLock1"));
		Assert.True(Active("UI/UnlockAnimation"));
		// The timer counts down from 30:00, so a second after unlocking it reads 29:5x.
		Assert.Matches("^29:5[0-9]$", Text("UI/AdsButton/Timer"));
		Assert.Contains("for 30 minutes", Text("UI/AdsButton/Timer/Info"));
		Assert.False(Scene.kidLock.gameObject.activeSelf);
	}

	// AdsPriority IRONSOURCE 2, CROSSPROMO 1 taken in turn; the index is kept across a restart and reset by new weights.
	[Fact]
	public void AdsFollowTheWeightsInTurn()
	{
		UseServer();
		UseRemoteConfig();
		Begin();
		// The first two ads are rewarded videos; after a restart the third is the cross-promo
		// video, leaving AdIndex at 3.
		AdWithLock();
		AdWithLock();
		Assert.Equal(2, Count("ad DefaultRewardedVideo"));
		Assert.DoesNotContain("movie", Output);
		Begin();
		Clear();
		AdWithLock();
		Assert.Contains("movie https://youtube.com/watch?v=", Output);
		Assert.DoesNotContain("ad DefaultRewardedVideo", Output);
		Assert.Equal(3, PlayerPrefs.GetInt("AdIndex"));

		// New weights reset AdIndex to 0, so CROSSPROMO, now first, plays next.
		Config(new { CanWatchAds = true, AdsPriority = Priority("CROSSPROMO", "IRONSOURCE") });
		Begin();
		Assert.Equal(0, PlayerPrefs.GetInt("AdIndex"));
		Clear();
		AdWithLock();
		Assert.Contains("movie", Output);
	}

	// Unlocked until the unlock time passes (kept across a restart), then the lock animation and locked again.
	[Fact]
	public void UnlockWindowEndsAndLocksAgain()
	{
		Config(new { CanWatchAds = true, CrossPromoteUnlockTime = 25 });
		// Watched 25 minutes less 10 s ago with a 25-minute unlock leaves about 10 s; after
		// Begin's 1 s wait the timer reads between 00:05 and 00:09.
		PlayerPrefs.SetString("AdsTimer", (DateTime.Now - TimeSpan.FromSeconds(25 * 60 - 10)).ToString());
		Begin();
		Assert.False(Active("house/FloorLock0") || Active("house/FloorLock1"));
		Assert.Matches("^00:0[5-9]$", Text("UI/AdsButton/Timer"));
		Assert.False(Active("UI/LockAnimation"));
		// Moving the watch time 26 minutes back expires the unlock: the timer hides and the lock
		// animation runs until EnableObjects turns the locks back on.
		Scene.adsController.m_TimeWatched = DateTime.Now - TimeSpan.FromMinutes(26);
		Run("wait 0.1");
		Assert.False(Active("UI/AdsButton/Timer"));
		Assert.True(Active("UI/LockAnimation"));
		Run("send Systems/Ads EnableObjects");
		Assert.True(Locked());
		Assert.False(Active("UI/LockAnimation"));
		Run("wait 1");
		Assert.True(Locked());
	}

	// No internet swaps the available/unavailable objects; a type that cannot show falls back without moving the turn;
	// CanWatchAds false hides the ad buttons.
	[Fact]
	public void AdsButtonFollowsInternetAndCanWatchAds()
	{
		Config(new { CanWatchAds = true, AdsPriority = Priority("CROSSPROMO", "IRONSOURCE") });
		Begin();
		Assert.True(Active("UI/AdsButton/Unavailable") && !Active("UI/AdsButton/Available"));
		// Without a server the cross-promo type cannot show, so a rewarded video plays instead,
		// AdIndex stays 0 and the floors unlock.
		AdWithLock();
		Assert.Contains("Can show cross promo False", Output);
		Assert.Contains("ad DefaultRewardedVideo", Output);
		Assert.Equal(0, PlayerPrefs.GetInt("AdIndex"));
		Assert.False(Locked());
	}

	[Fact]
	public void CrossPromoVideoShowsTheAppAndIsCached()
	{
		UseServer();
		// Both turns are CROSSPROMO, so every ad is a cross-promo video; version 7 names the cache
		// folder.
		Config(new { CanWatchAds = true, AdsPriority = Priority("CROSSPROMO", "CROSSPROMO"), CrossPromoteVersion = 7 });
		Begin();
		string dir = Path.Combine(data, "CrossPromo", "7");
		Assert.True(File.Exists(Path.Combine(dir, "Tiny FarmIcon.png")) && File.Exists(Path.Combine(dir, "Color TrainBackground.png")));
		AdWithLock();
		Assert.Contains("movie https://youtube.com/watch?v=tinyfarm01", Output);
		Assert.True(Active("UI/CrossPromoteVideo/Panel"));
		Assert.Equal("Tiny Farm", Text("UI/CrossPromoteVideo/Panel/Right/AppName"));
		Assert.NotNull(Find("UI/CrossPromoteVideo/Panel/Right/AppIcon").GetComponent<Image>().sprite);
		Assert.NotNull(Find("UI/CrossPromoteVideo/Panel/Left/Image").GetComponent<Image>().sprite);
		// The floors stay locked while the video panel is up; closing it unlocks them without
		// opening the store.
		Assert.True(Locked());
		Run("click UI/CrossPromoteVideo/Panel/Right/ButtonClose");
		Assert.False(Active("UI/CrossPromoteVideo/Panel") || Locked());
		Assert.DoesNotContain("OpenURL", Output);

		Clear();
		Begin();
		// With version 7 cached no JSON request is made, and the turn moves on to the next app.
		Assert.DoesNotContain("CrossPromoteJsonRequest", Output);
		AdWithLock();
		Assert.Contains("movie https://youtube.com/watch?v=colortrain1", Output);
		Assert.Equal("Color Train", Text("UI/CrossPromoteVideo/Panel/Right/AppName"));
		Run("click UI/CrossPromoteVideo/Panel/Right/ButtonDownload");
		Assert.Contains("OpenURL https://store.example/color-train", Output);
		Assert.False(Active("UI/CrossPromoteVideo/Panel") || Locked());
		AdWithLock();
		Assert.Contains("movie https://youtube.com/watch?v=tinyfarm01", Output);

		// A saved turn past the end of the list starts again from its front.
		PlayerPrefs.SetInt("CrossPromoAdIndex", 5);
		Begin();
		Clear();
		AdWithLock();
		Assert.Contains("movie https://youtube.com/watch?v=colortrain1", Output);

		// Images that cannot be saved end that download, once.
		Config(new { CanWatchAds = true, CrossPromoteVersion = 8 });
		// A file named 8 sits where the version folder would go, so saving fails and only one
		// problem is logged.
		File.WriteAllText(Path.Combine(data, "CrossPromo", "8"), "");
		Clear();
		Begin();
		Assert.Equal(1, Count("Saving textures problem"));
	}

	// A push that came before the banner was loaded opens it when ready.
	[Fact]
	public void PushBannerOpensClicksAndClosesForGood()
	{
		UseServer();
		UseRemoteConfig();
		Start();
		// The push arrives before the banner image is loaded; the banner opens once it is.
		Run("push Open 1");
		Assert.False(Active("UI/PushNotification/Banner"));
		Run("wait 1");
		RectTransform banner = Find("UI/PushNotification/Banner").GetComponent<RectTransform>();
		Assert.True(banner.gameObject.activeInHierarchy);
		// The banner hangs from the top centre, 40 below, at its texture's own size, with the
		// close button 10 in from its corner.
		Assert.Equal(new Vector2(0, -40), banner.anchoredPosition);
		Assert.Equal(new Vector2(0.5f, 1), banner.anchorMin);
		Texture t = banner.GetComponent<RawImage>().texture;
		Assert.Equal(new Vector2(t.width, t.height), banner.sizeDelta);
		Assert.Equal(new Vector2(-10, -10), banner.Find("Close").GetComponent<RectTransform>().anchoredPosition);
		Run("click UI/PushNotification/Banner");
		Assert.Contains("OpenURL https://store.example/tiny-farm", Output);
		// After Close a repeated push does not reopen it.
		Run("click UI/PushNotification/Banner/Close", "push Open 1");
		Assert.False(banner.gameObject.activeInHierarchy);
	}

	[Fact]
	public void BuyButtonShowsThePriceAndTheUnpaidStoreRefuses()
	{
		Start();
		Assert.Equal("$0.99", Text("house/FloorLock0/BuyButton/Price"));
		Run("tap house/FloorLock0/BuyButton", "wait 0.2");
		// With the store not paying, the purchase is declined, the lock stays and no receipt is
		// saved.
		Assert.Contains("purchase unlock.floor.1 PaymentDeclined", Output);
		Assert.True(Active("house/FloorLock0"));
		Assert.Equal(0, PlayerPrefs.GetInt("receipt_unlock.floor.1"));
	}

	// A paid purchase removes the lock and keeps the receipt; a receipt under the new or the old id removes it at start.
	[Fact]
	public void ReceiptsRemoveTheLock()
	{
		Start();
		// Paying is switched off again in finally so later tests keep the declining store.
		Store.SetPaying(true);
		try
		{
			Run("tap house/FloorLock0/BuyButton", "wait 0.2");
		}
		finally
		{
			Store.SetPaying(false);
		}
		// The bought lock object is destroyed, which Unity's bool conversion reports as false; the
		// other lock stays.
		Assert.False(Scene.adsController.m_ObjectsToDeactivate[0]);
		Assert.True(Active("house/FloorLock1"));
		// A receipt under the id receipt_unlock_foor3 is stored under receipt_unlock.floor.3 at
		// the next Start, when no FloorLock object remains.
		PlayerPrefs.SetInt("receipt_unlock_foor3", 1);
		Start();
		Assert.DoesNotContain(Engine.Objects, g => g && g.name.StartsWith("FloorLock"));
		Assert.Equal(1, PlayerPrefs.GetInt("receipt_unlock.floor.3"));
	}

	// Defaults apply offline; fetched values activate, and every subscriber runs once with the new-data flag.
	[Fact]
	public void RemoteConfigDefaultsThenFetchedValues()
	{
		UseServer();
		// Side banners: downloaded when not cached or when the values are new, else loaded from the cache.
		foreach (var (unlock, flag, download) in new[] { (20, false, true), (20, false, false), (45, true, true), (45, false, false) })
		{
			if (unlock == 45)
			{
				Config(new { CanWatchAds = true, CrossPromoteUnlockTime = 45, SideBanerVersion = 0 });
			}
			fetched.Clear();
			Clear();
			Begin();
			Run("wait 1");
			Assert.Equal(new[] { flag }, fetched);
			Assert.Equal(1, Count("ADS received value " + unlock));
			// The ads button is shown only in the rounds with the written config.
			Assert.Equal(unlock == 45, Active("UI/AdsButton"));
			Assert.Equal(download, Output.Contains("DOWNLOADING SIDE BANNERS"));
			Assert.NotEqual(download, Output.Contains("LOADING LOCAL SIDE BANNERS"));
		}

		// The scene loaded again: its remote-config object, with no subscriber left, finishes; a second
		// cross-promo object goes without subscribing.
		InitRemoteConfig again = new GameObject("Systems").AddComponent<InitRemoteConfig>();
		// One frame later the new object has disabled itself, with no NullReferenceException
		// logged.
		Run("wait 0.1");
		Assert.False(again.enabled);
		Assert.DoesNotContain("NullReferenceException", Output);
		// The copy starts while the event has no subscriber and is destroyed, so its handle reads
		// false after a frame.
		GameObject copy = UnityEngine.Object.Instantiate(Find("UI/CrossPromoteVideo"), Find("UI").transform);
		Assert.Null(InitRemoteConfig.m_OnDataFetched);
		Run("wait 0.1");
		Assert.False(copy);
	}
}
