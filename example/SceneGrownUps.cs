/*
 * Builds the grown-ups page and its world button, the older grown-ups info panel, and the
 * more-apps page with its icon and intro button. Each script's fields are wired to objects made
 * with the Scene building blocks. It relies on Core having made systems, ui, world, kidLock and
 * playButton, and it hands one mail-list plug-in to both pages. The grown-ups JSON is loaded once:
 * it is given to GrownUps and also parsed here for the info panel's first entry. Private
 * MoreAppsIOS fields go through Field, so each name must exist and be public or [SerializeField].
 */
using MailChimp;
using UnityEngine;
using UnityEngine.UI;

// The grown-ups page and button, the mail-list plug-in, the older grown-ups texts and the more-apps page.
public static partial class Scene
{
	/// <summary>
	/// Null until BuildGrownUps runs, then set once per Build.
	/// </summary>
	public static GrownUps grownUps;
	public static MoreAppsIOS moreApps;
	public static MailchimpPlugin mailChimp;

	static partial void BuildGrownUps()
	{
		// The mail-list plug-in, pointed at the mail-list server's subscribe address.
		mailChimp = Obj("MailChimp", systems).AddComponent<MailchimpPlugin>();
		mailChimp.m_SubscribeUrl = "https://mail.example/subscribe";
		mailChimp.m_ApiKey = "example-key";

		// The grown-ups page: a panel that slides in from the right over its own camera.
		GameObject page = UIObj("GrownUps", ui);
		grownUps = page.AddComponent<GrownUps>();
		// Both JSON fields hold the same TextAsset. Resource reads it from Resources beside the
		// program, and File.ReadAllText throws if the file is missing.
		grownUps.m_JsonData = grownUps.m_JsonDataFree = Resource("GrownUps.json");
		grownUps.m_MailChimp = mailChimp;
		// The button sits under ui rather than under the page, so hiding the page's panel leaves
		// it in place.
		grownUps.m_Button = UIButton(ui, "GrownUpsButton", null).gameObject;
		UIObj("Camera", page).AddComponent<Camera>().enabled = false;
		// The panel starts at anchored x 1244 with its tween disabled, and it is made inactive
		// only after all its children are built.
		GameObject panel = UIObj("Panel", UIObj("UI", page), 1244, 0);
		panel.AddComponent<TweenAnchorPosition>().enabled = false;
		Label(panel, "Title", "");
		UIButton(panel, "Back", null);
		GameObject content = UIObj("SlideContent", UIObj("Scroll View", panel));
		Label(content, "Text1", "");
		Label(content, "Text2", "");
		for (int i = 1; i <= 4; i++)
		{
			Label(UIObj("HowToPlay" + i, content), "Text", "");
		}
		GameObject footer = UIObj("Footer", content);
		UIButton(footer, "Footer", null);
		Label(footer, "Text", "");
		Label(content, "Instructions", "");
		UIButton(UIObj("Instagram", content), "ButtonInstagram", null);
		UIButton(UIObj("Facebook", content), "ButtonFacebook", null);
		GameObject subscribe = UIObj("Subscribe", content);
		UIObj("InputSubscribe", subscribe).AddComponent<InputField>();
		SubscribeTexts(UIButton(subscribe, "ButtonSubscribe", null).gameObject);
		// Only direct children of SlideContent are resized, to 600 by 120. The cast holds because
		// each was made by UIObj, Label or UIButton, all of which add a RectTransform.
		foreach (Transform t in content.transform)
		{
			((RectTransform)t).sizeDelta = new Vector2(600, 120);
		}
		panel.SetActive(false);

		// Its button in the world: the sprite of the device language, the parent gate before the page.
		GameObject button = Obj("GrownupsButton", world, 4, 2);
		// Gets a 1 by 1 touch collider at (4,2) in the world, two units left of the intro button
		// built below.
		Touchable(button, 1, 1);
		button.AddComponent<global::Button>();
		GrownupsButton gb = button.AddComponent<GrownupsButton>();
		gb.m_GrownUps = grownUps;
		// Its kid lock is the one built in Core.
		gb.kidlock = kidLock;
		// The renderer starts with the English sprite; the seven language sprites are stored
		// alongside it.
		gb.sprite = Render(button, "grownups_en");
		gb.sprite_en = Sprite("grownups_en");
		gb.sprite_fr = Sprite("grownups_fr");
		gb.sprite_it = Sprite("grownups_it");
		gb.sprite_de = Sprite("grownups_de");
		gb.sprite_ru = Sprite("grownups_ru");
		gb.sprite_pt = Sprite("grownups_pt");
		gb.sprite_es = Sprite("grownups_es");

		// The older grown-ups texts: localized invitations, a rate button and the native rater, in a scroll area.
		GameObject scroll = UIObj("GrownUpsInfo", ui);
		scroll.AddComponent<ResizeScrollRect>();
		((RectTransform)scroll.transform).sizeDelta = new Vector2(800, 600);
		GameObject info = UIObj("Content", scroll);
		GrownUpsManager manager = info.AddComponent<GrownUpsManager>();
		// Parses the same JSON text with JsonUtility and takes the first GrownUpStuff entry, so
		// the file must hold at least one.
		GrownUpLanguage en = JsonUtility.FromJson<GrownUpData>(grownUps.m_JsonData.text).GrownUpStuff[0];
		manager.grownUpsTitle = en.Title;
		// Both content strings are wrapped in <p> tags, while title and footer are copied
		// unchanged.
		manager.grownUpsContent = "<p>" + en.Content + "</p>";
		manager.grownUpsContent2 = "<p>" + en.Content2 + "</p>";
		manager.grownUpsFooter = en.Footer;
		manager.grownUpsGoogle = "https://store.example/dollhouse";
		manager.grownUpsAmazon = "https://store.example/amazon/dollhouse";
		manager.grownUpsIOS = "https://store.example/ios/dollhouse";
		manager.grownUpsWP8 = "https://store.example/wp8/dollhouse";
		manager.title = Label(info, "Title", "");
		manager.content = Label(info, "Content", "");
		manager.content2 = Label(info, "Content2", "");
		manager.grDone = Label(info, "Done", "");
		manager.grFacebookInvite = Label(info, "FacebookInvite", "");
		manager.grNewsletterInvite = Label(info, "NewsletterInvite", "");
		manager.grRateAndReview = Label(info, "RateAndReview", "");
		manager.grSubscribe = Label(info, "Subscribe", "");
		manager.footer = Label(info, "Footer", "");
		// The Title and Footer labels mark the first and last objects, and the footer is placed
		// 500 units below its anchor.
		manager.firstObject = (RectTransform)manager.title.transform;
		manager.lastObject = (RectTransform)manager.footer.transform;
		manager.lastObject.anchoredPosition = new Vector2(0, -500);
		UnityEngine.UI.Button rate = UIButton(info, "Rate", null);
		manager.rateAndReview = rate.gameObject.AddComponent<GoToWebPage>();
		manager.rateAndReview.genericForAllPlatform = false;
		// The rate button's click goes to the GoToWebPage on the same object, which is set not to
		// be generic for all platforms.
		rate.onClick.AddListener(manager.rateAndReview.OnClickAction);
		manager.rateNative = UIObj("RateNative", info).AddComponent<RateNative>();

		BuildMoreApps();
	}

	// The label of a subscribe button and one hidden text per SubscribeState ("Text" + name).
	static void SubscribeTexts(GameObject button)
	{
		Label(button, "Text", "Subscribe");
		string[] texts = { "No internet connection", "Please enter a valid email address", "Sending...", "You are already subscribed", "Thank you for subscribing!" };
		// texts[(int)s] needs SubscribeState to run from NoInternet as 0 up to Done as 4, in the
		// order of texts. NoInternet, for example, yields a label named TextNoInternet reading "No
		// internet connection".
		for (SubscribeState s = SubscribeState.NoInternet; s <= SubscribeState.Done; s++)
		{
			Label(button, "Text" + s, texts[(int)s]).gameObject.SetActive(false);
		}
	}

	// The more-apps page (main banner, entry prefab, rate, website, video, subscribe form, preloader), icon, intro button.
	static void BuildMoreApps()
	{
		GameObject page = UIObj("MoreApps", ui);
		UIObj("Camera", page).AddComponent<Camera>().enabled = false;
		GameObject panel = UIObj("Panel", UIObj("UI", page), 1244, 0);
		panel.AddComponent<TweenAnchorPosition>().enabled = false;
		UIButton(panel, "Back", null);
		GameObject content = UIObj("Content", UIObj("Scroll View", panel));
		GameObject banner = UIObj("MainBanner", content);
		UnityEngine.UI.Button open = UIButton(banner, "Button", null);
		Label(open.gameObject, "Text", "");
		// The grid sits 600 units down the content and becomes m_BannerParent below.
		GameObject grid = UIObj("Grid", content, 0, -600);
		GameObject footer = UIObj("Footer", content);
		GameObject subscribe = UIObj("Subscribe", footer);
		UnityEngine.UI.Button send = UIButton(subscribe, "ButtonSubscribe", null);
		SubscribeTexts(send.gameObject);
		// The entry template lives under Prefabs, outside the panel, and is kept inactive; it is
		// passed as m_BannerReference.
		GameObject prefab = UIObj("Entry", UIObj("Prefabs", page));
		MoreAppsButton entry = prefab.AddComponent<MoreAppsButton>();
		entry.m_AppName = Label(prefab, "Name", "");
		entry.m_Description = Label(prefab, "Description", "");
		entry.m_Icon = UIButton(prefab, "Icon", null).GetComponent<Image>();
		entry.m_Open = UIButton(prefab, "Open", null);
		Label(entry.m_Open.gameObject, "Text", "");
		entry.m_WatchVideo = UIButton(prefab, "Video", null);
		prefab.SetActive(false);
		GameObject preloader = UIObj("Preloader", panel);
		GameObject loading = UIObj("Loading", panel);
		preloader.SetActive(false);
		loading.SetActive(false);

		// Added once every object it refers to exists, so the Field calls below can hand them
		// over.
		moreApps = page.AddComponent<MoreAppsIOS>();
		moreApps.m_MailChimp = mailChimp;
		// The icon below receives this same AppInfo instance, so both see any change made through
		// either.
		moreApps.m_Info = new AppInfo { AppName = "Dollhouse", OS = "Android" };
		Field(moreApps, "m_Preloader", preloader);
		Field(moreApps, "m_MainBannerImage", UIObj("Image", banner).AddComponent<Image>());
		Field(moreApps, "m_MainBannerIcon", UIButton(banner, "Icon", null).GetComponent<Image>());
		Field(moreApps, "m_MainBannerName", Label(banner, "Name", ""));
		Field(moreApps, "m_MainBannerDescription", Label(banner, "Description", ""));
		Field(moreApps, "m_MainBannerButton", open);
		Field(moreApps, "m_MainBannerVideoButton", UIButton(banner, "Video", null));
		Field(moreApps, "m_BannerReference", prefab);
		Field(moreApps, "m_BannerParent", grid.transform);
		Field(moreApps, "m_Footer", footer.transform);
		Field(moreApps, "m_ScrollContent", content.transform);
		Field(moreApps, "m_MailInput", UIObj("InputSubscribe", subscribe).AddComponent<InputField>());
		Field(moreApps, "m_SubscribeButton", send);
		Field(moreApps, "m_RateButton", UIButton(footer, "Rate", null));
		Field(moreApps, "m_WebsiteButton", UIButton(footer, "Website", null));
		Field(moreApps, "m_Loading", loading);
		// Hidden after wiring, like the grown-ups panel.
		panel.SetActive(false);

		// The icon that shows the catalog's icon and opens the page.
		GameObject icon = UIObj("MoreAppsIcon", ui, -120, -90);
		MoreAppsIcon mi = icon.AddComponent<MoreAppsIcon>();
		// The icon carries both the game's Button and a UI Button; only the UI Button's click is
		// wired, to OpenStore.
		mi.m_Button = icon.AddComponent<global::Button>();
		icon.AddComponent<TweenAnchorPosition>().enabled = false;
		icon.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(mi.OpenStore);
		mi.m_Sprite = Render(Obj("Icon", icon), "moreapps_icon");
		mi.m_Info = moreApps.m_Info;
		mi.m_MoreAppsWindow = moreApps;

		// The intro button in the world.
		GameObject intro = Obj("MoreAppsButton", world, 6, 2);
		Touchable(intro, 1, 1);
		intro.AddComponent<global::Button>();
		MoreAppsButtonIntro mb = intro.AddComponent<MoreAppsButtonIntro>();
		// Points back to the play button made in Core, alongside the more-apps page and the kid
		// lock.
		mb.m_PlayButton = playButton;
		mb.MoreApps = moreApps;
		mb.kidlock = kidLock;
	}
}
