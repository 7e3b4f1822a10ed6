using UnityEngine;

// Camera fitting and zoom, the menu buttons with their drive-in group and locks, and the Back-key windows.
public static partial class Scene
{
	public static CameraSetup cameraSetup;
	public static ZoomManager zoom;

	static partial void BuildMenus()
	{
		// Camera: fitted to the screen, with objects kept at the view's corners and a banner that follows it.
		cameraSetup = camera.gameObject.AddComponent<CameraSetup>();
		cameraSetup.TARGET_WIDTH = 480;
		cameraSetup.TARGET_HEIGHT = 320;
		cameraSetup.PIXELS_TO_UNITS = 50;
		Align topLeft = Obj("TopLeft", world).AddComponent<Align>();
		topLeft.padding_x = 0.8f;
		topLeft.padding_y = 0.6f;
		Align bottomRight = Obj("BottomRight", world).AddComponent<Align>();
		bottomRight.m_Left = bottomRight.m_Top = false;
		bottomRight.padding_x = bottomRight.padding_y = 0.5f;
		cameraSetup.toUpdate = new[] { topLeft.gameObject, bottomRight.gameObject };
		Render(topLeft.gameObject, "logo");
		Render(bottomRight.gameObject, "corner_sign");
		MoveBanner banner = Obj("Banner", world).AddComponent<MoveBanner>();
		banner.offset = new Vector2(-4.5f, -2.4f);
		Render(banner.gameObject, "banner");

		// Zoom button: out to the whole house and back; the cover shows while zoomed out.
		UnityEngine.UI.Button zoomButton = UIButton(ui, "ZoomButton", null);
		zoom = zoomButton.gameObject.AddComponent<ZoomManager>();
		zoom.zoomCamera = camera;
		zoom.over = UIObj("ZoomOver", ui);
		zoom.over.SetActive(false);
		zoomButton.onClick.AddListener(zoom.OnClick);

		// Menu buttons of one group: they drive in from above; Play leaves for a level, Replay brings the group back,
		// Shop (to a level) and Web (to a page) ask the grown-ups lock first.
		GameObject menu = Obj("Menu", world, 11, -1.2f, -1);
		AudioClip press = Clip("button_press");
		Button2 play = MenuButton<Button2>(menu, "Play", -3.5f);
		play.levelName = "House";
		Button2 replay = MenuButton<Button2>(menu, "Replay", 3.5f, false);
		replay.changeScene = false;
		ButtonLockEnabler shop = MenuButton<ButtonLockEnabler>(menu, "Shop", -1.2f);
		shop.goToLevel = shop.levelName = "Shop";
		ButtonLockEnabler web = MenuButton<ButtonLockEnabler>(menu, "Web", 1.2f);
		web.goToLevel = "MoreGames";
		web.needToGoToWebPage = true;
		shop.lockObj = web.lockObj = kidLock.gameObject;
		kidLock.buttonLockEnablers = new[] { shop, web };
		var group = new System.Collections.Generic.List<Button2> { play, replay, shop, web };
		foreach (Button2 b in group)
		{
			b.allButtons = group;
			b.buttonPress = press;
		}

		// Windows that the Back key closes one by one.
		GameObject windows = UIObj("Windows", ui);
		WindowManager wm = windows.AddComponent<WindowManager>();
		wm.kd = kidLock;
		GameObject more = UIObj("MoreApps", windows);
		more.AddComponent<HideWindow>().endPosition = new Vector3(-20, 0, 0);
		wm.moreapps = more.transform;
		wm.rw = windows.AddComponent<RateAndReview>();
		wm.rw.m_Windows = new[] { UIObj("Rate", windows) };
		wm.starts = windows.AddComponent<StartScene>();
		wm.starts.m_Windows = new[] { UIObj("Start", windows), UIObj("Intro", windows) };
		wm.setup = windows.AddComponent<SetupScene>();
		wm.setup.m_Window = UIObj("Setup", windows);
	}

	// A menu button with a collider; one of the drive group starts 4 units above its place and drives in there.
	static T MenuButton<T>(GameObject menu, string name, float x, bool drive = true) where T : Button2
	{
		GameObject go = Obj(name, menu, x, drive ? 4 : 0);
		Touchable(go, 1.6f, 1);
		Render(go, name.ToLowerInvariant() + "_button");
		if (drive)
		{
			DriveInMenuObjects d = go.AddComponent<DriveInMenuObjects>();
			d.driveInEndPosition = new Vector3(x, 0, 0);
			d.driveInDuration = d.driveOutDuration = 0.5f;
		}
		T b = go.AddComponent<T>();
		b.needToDriveOutButtons = drive;
		return b;
	}
}
