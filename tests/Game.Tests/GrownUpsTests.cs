/*
 * Drives the grown-ups page, both subscribe forms, the mail-list client and the more-apps page
 * through the command runner, passing the parent gate with AnswerGate. Assertions read which
 * SubscribeState label is active, printed OpenURL, analytics and retry lines, PlayerPrefs and the
 * files cached in the data folder. Tests that need replies call UseServer before Start, and
 * clearing UNITY_SERVER later makes new requests fail at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The grown-ups page, subscribing to the mail list and the more-apps page, through the example's scene.
/// </summary>
public class GrownUpsTests : GameTest
{
	/// <summary>
	/// Paths under the two pages; Slide, Form and Apps end in '/' so child names append directly.
	/// </summary>
	const string Page = "UI/GrownUps/UI/Panel";
	const string Slide = Page + "/Scroll View/SlideContent/";
	const string Form = Slide + "Subscribe/";
	const string More = "UI/MoreApps/UI/Panel";
	const string Apps = More + "/Scroll View/Content/";

	/// <summary>
	/// Joins, in enum order, every SubscribeState name whose "Text" + name child of the button is
	/// active: "Done" when only TextDone shows, and "" when none does.
	/// </summary>
	static string Shown(string button) => string.Join(",", Array.FindAll(Enum.GetNames(typeof(SubscribeState)), s => Find(button + "/Text" + s).activeSelf));

	/// <summary>
	/// Eight hex characters of a new Guid give a fresh address each call, since subscribing an
	/// address the server already has answers Subscribed instead of Done.
	/// </summary>
	static string Address() => "parent" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@home.example";

	/// <summary>
	/// Regex.Escape makes the part match literally, so the dots in an address are not wildcards.
	/// </summary>
	static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

	[Fact]
	public void GrownUpsPageOpensAfterGateInDeviceLanguageAndCloses()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// Each case is culture, expected title and button sprite; French gets the English
			// ones.
			foreach (string[] c in new[] { new[] { "de-DE", "Für Eltern", "grownups_de" }, new[] { "fr-FR", "For grown-ups", "grownups_en" } })
			{
				CultureInfo.CurrentUICulture = new CultureInfo(c[0]);
				Start();
				Run("wait 1", "tap world/GrownupsButton");
				Assert.False(Find(Page).activeSelf);
				Assert.False(Scene.playButton.isActive);
				AnswerGate();
				Run("wait 1");
				Assert.Equal(Vector2.zero, ((RectTransform)Find(Page).transform).anchoredPosition);
				Assert.Equal(c[1], Text(Page + "/Title"));
				Assert.Equal(c[2], Find("world/GrownupsButton").GetComponent<SpriteRenderer>().sprite.name);
			}
			Assert.NotEmpty(Text(Slide + "HowToPlay4/Text"));
			Run("click " + Slide + "Facebook/ButtonFacebook", "click " + Slide + "Instagram/ButtonInstagram", "click " + Slide + "Footer/Footer");
			Assert.Contains("OpenURL https://social.example/facebook", Output);
			Assert.Contains("OpenURL https://social.example/instagram", Output);
			// The newline pins the footer's URL as exactly the site address, with nothing
			// appended.
			Assert.Contains("OpenURL https://www.studio.example\n", Output);
			Run("key Escape", "wait 1");
			// Closing reports which links were clicked in that visit; the second visit below
			// clicks none and reports all False.
			Assert.Contains("analytics GrownUps_Open Instagram=True Facebook=True Subscribe=False", Output);
			Assert.False(Find(Page).activeSelf);

			Run("click UI/GrownUpsButton");
			AnswerGate();
			Run("wait 1", "click " + Page + "/Back", "wait 1");
			Assert.Contains("analytics GrownUps_Open Instagram=False Facebook=False Subscribe=False", Output);
			Assert.False(Find(Page).activeSelf);
			Assert.True(Scene.playButton.isActive);
		}
		finally
		{
			// Restores the culture so later tests, which run one at a time in this process, see
			// the original.
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void SubscribeShowsTheServersAnswer()
	{
		UseServer();
		Start();
		Run("wait 1", "tap world/GrownupsButton");
		AnswerGate();
		string button = Form + "ButtonSubscribe";
		Run("wait 1", "type " + Form + "InputSubscribe parent@", "click " + button);
		Assert.Equal("BadEmail", Shown(button));
		Run("type " + Form + "InputSubscribe " + Address(), "click " + button, "wait 1");
		Assert.Equal("Done", Shown(button));
		Run("click " + button, "wait 1");
		Assert.Equal("Subscribed", Shown(button));
		// With no server the WWW stub fails the request at once, which the button shows as
		// NoInternet.
		Environment.SetEnvironmentVariable("UNITY_SERVER", null);
		Run("click " + button, "wait 1");
		Assert.Equal("NoInternet", Shown(button));
		Run("key Escape");
		Assert.Contains("Subscribe=True", Output);
	}

	[Fact]
	public void MoreAppsPageIsBuiltFromTheCatalogAndGatesItsLinks()
	{
		UseServer();
		UseRemoteConfig();
		Start();
		Run("wait 1");
		Assert.NotEqual("moreapps_icon", Find("UI/MoreAppsIcon/Icon").GetComponent<SpriteRenderer>().sprite.name);
		Run("tap world/MoreAppsButton");
		Assert.True(Find(More + "/Preloader").activeSelf);
		Assert.False(Scene.playButton.isActive);
		Run("wait 2");
		Assert.False(Find(More + "/Preloader").activeSelf);
		Assert.Equal("Tiny Farm", Text(Apps + "MainBanner/Name"));
		Assert.Equal("Get it", Text(Apps + "MainBanner/Button/Text"));
		Assert.Equal(2, Find(Apps + "Grid").transform.childCount);
		Assert.Equal("Help the sea animals get well again.", Text(Apps + "Grid/Sea Doctor/Description"));
		Assert.NotNull(Find(Apps + "Grid/Color Train/Icon").GetComponent<Image>().sprite);
		Assert.False(Find(Apps + "Grid/Sea Doctor/Video").activeSelf);

		// Each pair is a button path and its URL: nothing opens until the gate is answered, and
		// the play button stays off while the more-apps page is still open.
		foreach (string[] link in new[] {
			new[] { "Grid/Color Train/Open", "https://store.example/color-train" },
			new[] { "MainBanner/Icon", "https://store.example/tiny-farm" },
			new[] { "Footer/Rate", "https://store.example/dollhouse/review" },
			new[] { "Footer/Website", "https://www.studio.example/" } })
		{
			Clear();
			Run("click " + Apps + link[0]);
			Assert.DoesNotContain("OpenURL", Output);
			AnswerGate();
			Assert.Contains("OpenURL " + link[1], Output);
			Assert.False(Scene.playButton.isActive);
		}
		Run("click " + Apps + "Grid/Color Train/Video", "wait 1");
		Assert.Contains("movie https://youtube.com/watch?v=colortrain1", Output);
		Run("click " + More + "/Back", "wait 1");
		Assert.False(Find(More).activeSelf);
		Assert.True(Scene.playButton.isActive);
	}

	[Fact]
	public void MailchimpAnswersByTheServersReply()
	{
		UseServer();
		Start();
		bool? got = null;
		// "no-address" gets false from the callback, and nothing is kept for a later send.
		Scene.mailChimp.AddEmail("no-address", r => got = r);
		Run("wait 1");
		Assert.False(got);
		Assert.Equal("{\"Emails\":[]}", PlayerPrefs.GetString("MailChimpInfo"));

		// The more-apps form subscribes after the gate and reads the reply the same way; a bad address's text goes.
		string form = Apps + "Footer/Subscribe/";
		Run("tap world/MoreAppsButton", "type " + form + "InputSubscribe parent@", "click " + form + "ButtonSubscribe");
		AnswerGate();
		Assert.Equal("BadEmail", Shown(form + "ButtonSubscribe"));
		Run("type " + form + "InputSubscribe " + Address(), "click " + form + "ButtonSubscribe");
		AnswerGate();
		Run("wait 1");
		Assert.Equal("Done", Shown(form + "ButtonSubscribe"));
	}

	[Fact]
	public void FailedRequestIsRetriedThenFailsAndTheAddressIsSentAtNextStart()
	{
		Start();
		string a = Address(), b = Address();
		bool? got = null;
		Scene.mailChimp.AddEmail(a, r => got = r);
		// With no server every try fails at once: by 14 s three retries are printed and there is
		// no answer yet, and by 16 s the answer is false and the address is saved in
		// MailChimpInfo.
		Run("wait 14");
		Assert.Equal(3, Count(Output, "Retry : subscribe " + a));
		Assert.Null(got);
		Run("wait 2");
		Assert.False(got);
		Assert.Contains(a, PlayerPrefs.GetString("MailChimpInfo"));

		// A retry that reaches the server succeeds.
		Scene.mailChimp.AddEmail(b, r => got = r);
		// The server is set only after AddEmail, so the first try fails and exactly one retry
		// reaches it.
		UseServer();
		Run("wait 6");
		Assert.True(got);
		Assert.Equal(1, Count(Output, "Retry : subscribe " + b));

		Start();
		Run("wait 1");
		Assert.DoesNotContain(a, PlayerPrefs.GetString("MailChimpInfo"));
		Scene.mailChimp.AddEmail(a, r => got = r);
		Run("wait 1");
		Assert.False(got);
	}

	[Fact]
	public void MoreAppsCacheIsReusedWhileTheVersionHoldsAndKeptOnError()
	{
		// The config goes in this test's data folder, created here since it may not exist before
		// the first Start.
		string config = Path.Combine(Directory.CreateDirectory(data).FullName, "remoteconfig.json");
		Environment.SetEnvironmentVariable("REMOTE_CONFIG", config);
		string folder = Path.Combine(data, "MoreApps");
		string[] files = { "Main.png", "MainIcon.png", "Color Train.png", "Sea Doctor.png" };
		// Each step is the remote MoreAppsVersion and whether the server is reachable. Start
		// rebuilds the scene but keeps the data folder, so each step finds the previous step's
		// cache: version 1 downloads, version 1 offline reuses it, version 2 downloads anew, and
		// version 3 offline fails and keeps version 2.
		foreach (var step in new[] { ("1", true), ("1", false), ("2", true), ("3", false) })
		{
			File.WriteAllText(config, "{\"MoreAppsVersion\": " + step.Item1 + "}");
			if (step.Item2)
			{
				UseServer();
			}
			else
			{
				Environment.SetEnvironmentVariable("UNITY_SERVER", null);
			}
			Start();
			Clear();
			Run("wait 1", "tap world/MoreAppsButton", "wait 2");
			string cached = step.Item1;
			if (cached == "3")
			{
				Run("wait 10");
				Assert.Contains("Cant download json request so abort update MoreApps", Output);
				Assert.Equal(0, Find(Apps + "Grid").transform.childCount);
				Assert.True(Find(More + "/Preloader").activeSelf);
				Assert.Contains("Tiny Farm", PlayerPrefs.GetString("MoreAppsInfo"));
				// Later checks look at the version-2 cache, which the failed update leaves in
				// place.
				cached = "2";
			}
			else
			{
				Assert.Equal(2, Find(Apps + "Grid").transform.childCount);
			}
			// The banner's download line appears exactly on the steps with a server.
			Assert.Equal(step.Item2, Output.Contains("Png file https://images.example/tinyfarm-banner.png Main"));
			Assert.Equal(cached, PlayerPrefs.GetString("MoreAppsVersion"));
			Assert.All(files, f => Assert.True(File.Exists(Path.Combine(folder, cached, f))));
		}
	}
}
