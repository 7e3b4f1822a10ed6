using UnityEngine;
using UnityEngine.UI;

// The promotion part: side banners and their sign, rewarded-ad unlock of the lower floors, the cross-promo
// video, the push banner and the in-app purchase buttons.
public static partial class Scene
{
	public static AdsController adsController;
	public static SideBanner sideBanner;

	static partial void BuildPromotion()
	{
		AppInfo app = new AppInfo { AppName = "Dollhouse", OS = "Android" };
		GameObject ads = Obj("Ads", systems);
		ads.AddComponent<AdsInitialize>();
		AdsController ac = adsController = ads.AddComponent<AdsController>();
		Obj("IAP", systems).AddComponent<IAPEllemex>();

		// The ads button at the top-right of the view, with its timer; the unlock and lock animations
		GameObject adsButton = Obj("AdsButton", ui, 0, 0, -5);
		Touchable(adsButton, 1, 1);
		adsButton.AddComponent<global::Button>();
		adsButton.AddComponent<AdsButton>().m_KidLock = kidLock;
		MoveBanner follow = adsButton.AddComponent<MoveBanner>();
		follow.offset = new Vector2(3.2f * Screen.width / Screen.height - 0.6f, 2.6f);
		ac.m_AdsButtons.Add(adsButton);
		ac.m_AvailableObjects.Add(Render(Obj("Available", adsButton), "ads_available").gameObject);
		ac.m_UnavailableObjects.Add(Render(Obj("Unavailable", adsButton), "ads_unavailable").gameObject);
		ac.m_Timer = Label(adsButton, "Timer", "");
		ac.m_TimerObject = ac.m_Timer.gameObject;
		Label(ac.m_TimerObject, "Info", "").gameObject.AddComponent<LocalizedTextReplaceNumber>().m_TextKey = "Ads.unlockFor";
		ac.m_TimerObject.SetActive(false);
		ac.m_AnimationObject = Render(Obj("UnlockAnimation", ui), "unlock").gameObject;
		ac.m_LockAnimationObject = Render(Obj("LockAnimation", ui), "lock").gameObject;
		ac.m_AnimationObject.SetActive(false);
		ac.m_LockAnimationObject.SetActive(false);

		// The locks of the two lower floors, each with its buy button; a receipt removes the lock
		string[] products = { "unlock.floor.1", "unlock.floor.3" };
		for (int i = 0; i < 2; i++)
		{
			GameObject floorLock = Obj("FloorLock" + i, house, 11, Floors[i].yMin + 3.2f, -0.5f);
			Render(floorLock, "floor_lock");
			GameObject buy = Obj("BuyButton", floorLock, 9, 1.5f, -2.5f);
			Touchable(buy, 1.2f, 1.2f);
			buy.AddComponent<global::Button>();
			IAPBuyButton iap = buy.AddComponent<IAPBuyButton>();
			iap.producktId = products[i];
			iap.priceText = Label(buy, "Price", "");
			iap.removeObjectOnSucsses = floorLock;
			ac.m_ObjectsToDeactivate.Add(floorLock);
		}

		// The side banner panel: a grid of banners made from the reference, sliding the ads button away
		GameObject side = UIObj("SideBanner", ui);
		side.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 1080);
		sideBanner = side.AddComponent<SideBanner>();
		sideBanner.m_Info = app;
		UIObj("Layout", side).AddComponent<GridLayoutGroup>();
		GameObject reference = sideBanner.m_BannerReference = UIObj("BannerReference", side);
		GameObject outline = UIObj("Outline", reference);
		Label(outline, "AppName", "");
		UIObj("Icon", outline).AddComponent<Image>();
		UIButton(outline, "Button", null);
		UIObj("Mask", reference);
		reference.SetActive(false);
		side.AddComponent<SlideUIElements>().m_UITweens.Add(new UITweenElement { m_Component = adsButton, m_VisiblePosition = follow.offset, m_HiddenPosition = follow.offset + new Vector2(3, 0) });

		// The ad-banner sign in the house: one sign per banner; a tap shows the panel, the camera goes to TargetCamera
		GameObject sign = Obj("AdSign", house, 5.9f, Floors[3].yMin + 5.4f, -3);
		Touchable(sign, 1.5f, 0.8f).enabled = false;
		SideBannerButton signs = sign.AddComponent<SideBannerButton>();
		signs.m_Banner = sideBanner;
		sign.AddComponent<ShowAdBanner>();
		Render(Obj("Background", sign), "sign_background").gameObject.SetActive(false);
		Obj("TargetCamera", sign, -11.9f, -2.2f, -7);
		GameObject signReference = signs.m_SignReference = Obj("SignReference", sign);
		Render(Obj("Icon", signReference), "");
		Obj("AppName", signReference).AddComponent<TextMesh>();
		signReference.SetActive(false);

		// The cross-promo video's end panel
		GameObject cross = UIObj("CrossPromoteVideo", ui);
		cross.AddComponent<CrossPromoteVideo>().m_Info = app;
		GameObject panel = UIObj("Panel", cross);
		UIObj("Image", UIObj("Left", panel)).AddComponent<Image>();
		GameObject right = UIObj("Right", panel);
		UIObj("AppIcon", right).AddComponent<Image>();
		Label(right, "AppName", "");
		UIButton(right, "ButtonDownload", null);
		UIButton(right, "ButtonClose", null);
		panel.SetActive(false);

		// The push banner: an image button with a close button
		GameObject push = UIObj("PushNotification", ui);
		CustomPushNotificationOpen pushOpen = push.AddComponent<CustomPushNotificationOpen>();
		GameObject banner = UIObj("Banner", push);
		banner.AddComponent<RawImage>();
		banner.AddComponent<UnityEngine.UI.Button>();
		UIButton(banner, "Close", null);
		banner.SetActive(false);
		Field(pushOpen, "m_Info", app);
		Field(pushOpen, "m_Banner", banner.GetComponent<RectTransform>());
	}
}
