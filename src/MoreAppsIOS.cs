/*
 * Drives a More Apps screen from a singleton that survives scene loads. On first open, it loads a
 * list of promoted apps with images, builds a scrollable list of buttons, and slides the dialog in
 * and out. Loading waits for both a call to OpenStore and Remote Config values reaching Init, and
 * starts on whichever comes second. It then reads the JSON from PlayerPrefs and the versioned
 * image folder, or downloads through the base class. Opening a store link, rating, visiting the
 * website and subscribing each run only from the delegate handed to KidLock2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using MailChimp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YoutubeLight;
using Image = UnityEngine.UI.Image;

public class MoreAppsIOS : UniversalServerAdverts<MoreAppsInfo> {
    public static MoreAppsIOS m_Instance;
    public MailchimpPlugin m_MailChimp;

    public string m_DataUrl = "https://functions.example/MoreAppsV2";
    [SerializeField] private GameObject m_Preloader;
    [SerializeField] private Image m_MainBannerImage;
    [SerializeField] private Image m_MainBannerIcon;
    [SerializeField] private Text m_MainBannerName;
    [SerializeField] private Text m_MainBannerDescription;
    [SerializeField] private UnityEngine.UI.Button m_MainBannerButton;
    [SerializeField] private UnityEngine.UI.Button m_MainBannerVideoButton;

    [SerializeField] private GameObject m_BannerReference;
    [SerializeField] private Transform m_BannerParent;

    [SerializeField] private RectTransform m_Footer;
    [SerializeField] private RectTransform m_ScrollContent;
    [SerializeField] private InputField m_MailInput;
    [SerializeField] private UnityEngine.UI.Button m_SubscribeButton;
    [SerializeField] private UnityEngine.UI.Button m_RateButton;
    [SerializeField] private UnityEngine.UI.Button m_WebsiteButton;
    [SerializeField] private GameObject m_Loading;
    private RequestResolver resolver;

    private RectTransform m_Dialog;
    private Camera m_Camera;
    /// <summary>
    /// m_UseLocal and m_ReceivedRemoteConfigValues are set by Init, and m_RequestedLoading by
    /// OpenStore; StartLoading runs only once both sides are ready.
    /// </summary>
    private bool m_UseLocal = false;
    private bool m_RequestedLoading = false;
    private bool m_ReceivedRemoteConfigValues;
    private MoreAppsInfo m_MoreAppsInfo;
    public AppInfo m_Info;
    public bool m_IsOpened = false;
    /// <summary>
    /// Set only after a complete local load, so OpenStore keeps retrying the load until one
    /// succeeds.
    /// </summary>
    private bool m_AppsLoaded = false;
    public Button m_PlayButton;
    
    public MoreAppsIOS() : base("MoreAppsInfo") {}

    /// <summary>
    /// Because this object survives scene loads, the play button reference is looked up again in
    /// each new scene; if no world object exists, the previous reference stays.
    /// </summary>
    void OnLevelWasLoaded()
    {
        GameObject world = GameObject.Find("world");

        if (world != null)
        {
            m_PlayButton = world.transform.Find("playbutoon_h/playbutoon (1)")
                               .GetComponent<Button>();
        }
    }

    /// <summary>
    /// A second copy arriving with a new scene destroys itself, so only the first instance
    /// subscribes to Init and keeps its loaded state.
    /// </summary>
    private void Awake() {
        if (m_Instance != null && m_Instance != this) {
            Destroy(gameObject);
            return;
        }

        m_Instance = this;

        DontDestroyOnLoad(gameObject);
        InitRemoteConfig.m_OnDataFetched += Init;

        // Requires children named Camera and UI/Panel, and a Back button under the panel.
        m_Camera = transform.Find("Camera").GetComponent<Camera>();
        m_Dialog = transform.Find("UI/Panel").GetComponent<RectTransform>();
        m_Dialog.transform.Find("Back").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { ShowDialog(false); });
        m_SubscribeButton.onClick.AddListener(Subscribe);
        resolver = gameObject.AddComponent<RequestResolver>();
    }

    protected string GetCachedVersion() {
        return PlayerPrefs.GetString("MoreAppsVersion", "0");
    }

    protected void SetCachedVersion(string version) {
        PlayerPrefs.SetString("MoreAppsVersion", version);
        PlayerPrefs.Save();
    }

    protected override string GetPersistentPath() {
        return Application.persistentDataPath + "/MoreApps/" + FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue + "/";
    }

    /// <summary>
    /// Decides local versus download by the same rule as the push banner (matching cached version,
    /// no newly activated values, stored JSON), but loads only if OpenStore already asked.
    /// </summary>
    protected virtual void Init(bool newRemoteConfigValues) {
        m_ReceivedRemoteConfigValues = true;
        string remoteConfigVersion = FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue;
        m_UseLocal = GetCachedVersion() == remoteConfigVersion && !newRemoteConfigValues && PlayerPrefs.HasKey(m_PrefsKey);

        if (m_RequestedLoading) {
            StartLoading(m_UseLocal);
        }
    }

    private void StartLoading(bool uselocal) {
        if (uselocal) {
            LoadFromPersistentIfPossible();
        }
        else {
            DownloadMainJson();
        }
    }

    protected override void RequestPngs(MoreAppsInfo objects) {
        
        if (objects.AppList != null) {
            m_PngRequests = new List<PngRequest>();

            AddPngRequest(objects.MainBannerImageUrl, "Main");
            AddPngRequest(objects.MainBannerIconUrl, "MainIcon");
            // Each app's Name is both its image file name and its button name, matching what
            // LoadFromPersistentIfPossible and SetupButton read back.
            foreach (var a in objects.AppList) {
                AddPngRequest(a.IconUrl, a.Name);
            }
        }
        else {
            
            Debug.Log("Json not containing applist " + this);
            m_JsonRequest = null;
        }
    }

    protected override void DownloadMainJson() {
        m_JsonRequest = new JsonRequest<MoreAppsInfo>(m_DataUrl, JsonUtility.ToJson(m_Info));
        Request(m_JsonRequest);
    }

    protected void LoadFromPersistentIfPossible() {
        try {
            if (PlayerPrefs.HasKey(m_PrefsKey)) {
                string json = PlayerPrefs.GetString(m_PrefsKey);
                m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>(json);
                string persistentPath = GetPersistentPath();
                Texture2D mainTexture = LoadPersistentImage(persistentPath + "Main.png");
                Texture2D mainIconTexture = LoadPersistentImage(persistentPath + "MainIcon.png");
                Texture2D[] textures = new Texture2D [m_MoreAppsInfo.AppList.Length];

                bool loadOK = true;
                for (int i = 0; i < m_MoreAppsInfo.AppList.Length; i++) {
                    textures[i] = LoadPersistentImage(persistentPath + m_MoreAppsInfo.AppList[i].Name + ".png");
                    // One missing icon fails the whole load. For example, five apps with the third
                    // icon missing build nothing, and m_AppsLoaded stays false for the next
                    // OpenStore.
                    loadOK = loadOK && textures[i] != null;
                }

                // The main icon is not required here; SetupMainButton skips the main banner if it
                // is null.
                if (mainTexture != null && loadOK) {
                    SetupMainButton(mainTexture, mainIconTexture);
                    for (int i = 0; i < m_MoreAppsInfo.AppList.Length; i++) {
                        SetupButton(i, textures[i]);
                    }

                    m_RateButton.onClick.AddListener(() => { RateApp(m_MoreAppsInfo.RateUrl); });
                    m_WebsiteButton.onClick.AddListener(OpenWebsite);
                    StartCoroutine(SetupTextAndScrollRect());
                    Debug.Log("Load OK " + this);
                    m_AppsLoaded = true;
                }
            }
        }
        catch (Exception e) {
            Debug.Log(e.Message);
        }
    }

    protected override void DownloadedSuccessfull() {
        SetCachedVersion(FirebaseRemoteConfig.GetValue("MoreAppsVersion").StringValue);
        LoadFromPersistentIfPossible();
    }

    /// <summary>
    /// The preloader stays visible until SetupTextAndScrollRect hides it. If Remote Config values
    /// have not arrived, Init starts the load later.
    /// </summary>
    public void OpenStore() {
        if (!m_AppsLoaded) {
            m_Preloader.SetActive(true);
            m_RequestedLoading = true;
            if (m_ReceivedRemoteConfigValues) {
                StartLoading(m_UseLocal);
            }
        }

        ShowDialog(true);
        HideSubscribeCallbackText();
    }

    public void ShowDialog(bool value) {
        
        m_IsOpened = value;
        
        TweenAnchorPosition tap = m_Dialog.GetComponent<TweenAnchorPosition>();
        if (value) {
            tap.gameObject.SetActive(true);
            m_Camera.enabled = true;
        }

        // The off-screen offset scales with the aspect ratio: 1920x1080 gives 700 * 1920 / 1080 ≈
        // 1244.4.
        float nWidth = 700f * Screen.width / Screen.height;
        tap.from = value ? new Vector3(nWidth, 0, 0) : Vector3.zero;
        tap.to = value ? Vector3.zero : new Vector3(nWidth, 0, 0);

        // Deactivation and camera shutdown wait for the closing slide to finish; opening turns
        // both on before the tween starts.
        tap.onFinished = () => {
            if (!value) {
                tap.gameObject.SetActive(false);
                m_Camera.enabled = false;
            }
        };
        // Reset runs after the new from and to are set, so the tween starts from the new end
        // point.
        tap.Reset();
        
        tap.enabled = true;
        // The play button is made inactive while the dialog is open and active again when it
        // closes.
        m_PlayButton.isActive = !value;
        
    }

    /// <summary>
    /// Measures after one second, then sizes the grid, footer and scroll content. Example: last
    /// child at y -800 gives size 800 + 165 + 40 = 1005. With the grid at y -300, the footer goes
    /// to -1305 and the content height becomes 300 + 1005 + 215 + 200 = 1720.
    /// </summary>
    private IEnumerator SetupTextAndScrollRect() {
        yield return new WaitForSeconds(1);
        var lastRect = m_BannerParent.GetChild(m_BannerParent.childCount - 1).GetComponent<RectTransform>();
        float size = lastRect.anchoredPosition.y * -1 + 165 + 40;
        var grid = m_BannerParent.GetComponent<RectTransform>();
        grid.sizeDelta = new Vector2(grid.sizeDelta.x, size);
        m_Footer.anchoredPosition = new Vector2(0, grid.anchoredPosition.y - size);
        m_ScrollContent.sizeDelta = new Vector2(m_ScrollContent.sizeDelta.x, grid.anchoredPosition.y * -1 + size + 215 + 200);
        m_Preloader.SetActive(false);
        
    }

    /// <summary>
    /// Clones the template under the grid and activates the clone, so the template itself can stay
    /// inactive.
    /// </summary>
    private GameObject CreateButton(string pname) {
        GameObject button = Instantiate(m_BannerReference, m_BannerParent.transform);
        button.name = pname;
        button.SetActive(true);
        return button;
    }


    /// <summary>
    /// The analytics event and the URL open run only inside the access-granted delegate, which is
    /// set before InitLock on every click.
    /// </summary>
    private void SetButtonEvent(UnityEngine.UI.Button b, string ClickUrl, string AppName) {
        b.onClick.AddListener(() => {
            KidLock2._Instance.SetAccessGrantedDelegate(() => {
                FirebaseAnalytics.LogEvent("MoreApps_Click",
                    new Parameter("ClickURL", ClickUrl));
                Debug.Log(ClickUrl);
                Application.OpenURL(ClickUrl);
            });
            KidLock2._Instance.InitLock();
        });
    }

    /// <summary>
    /// Empty ids skip setup entirely. Otherwise, a new player and resolver are added per video, and
    /// resolution starts immediately; until player.m_Ready is true, clicks do nothing.
    /// </summary>
    private void SetVideoButtonEvent(UnityEngine.UI.Button b, string ClickUrl) {
        if (string.IsNullOrEmpty(ClickUrl)) {
            return;
        }

        Debug.Log("https://youtube.com/watch?v=" + ClickUrl);
        PlayYoutubeFromDeviceMediaPlayer player = gameObject.AddComponent<PlayYoutubeFromDeviceMediaPlayer>();
        player.resolver = gameObject.AddComponent<RequestResolver>();
        player.PlayVideo("https://youtube.com/watch?v=" + ClickUrl);


        b.onClick.AddListener(() => {
            if (player.m_Ready) {
                StartCoroutine(OpenYoutube(player));
            }
        });
    }

    /// <summary>
    /// Waits one frame after showing the loading indicator before playback starts, and the Play
    /// callback hides the indicator again.
    /// </summary>
    private IEnumerator OpenYoutube(PlayYoutubeFromDeviceMediaPlayer player) {
        m_Loading.SetActive(true);
        yield return null;
        StartCoroutine(
            player.Play(player.m_FinalURL,
                () => { m_Loading.SetActive(false); })
        );
    }

    /// <summary>
    /// Skips the main banner entirely, text and buttons included, when either texture is missing.
    /// Both the banner button and the icon open the same click URL.
    /// </summary>
    private void SetupMainButton(Texture2D image, Texture2D icon) {
        if (image == null || icon == null) {
            Debug.Log("null image  null icon");
            return;
        }

        m_MainBannerImage.sprite = UnityEngine.Sprite.Create(image,
            new Rect(0, 0, image.width, image.height),
            new Vector2(0.5f, 0.5f));

        m_MainBannerIcon.sprite = UnityEngine.Sprite.Create(icon,
            new Rect(0, 0, icon.width, icon.height),
            new Vector2(0.5f, 0.5f));

        m_MainBannerDescription.text = m_MoreAppsInfo.MainBannerAppDescription;
        m_MainBannerName.text = m_MoreAppsInfo.MainBannerAppName;
		m_MainBannerButton.transform.Find("Text").GetComponent<Text>().text= m_MoreAppsInfo.ButtonText;
        SetButtonEvent(m_MainBannerButton, m_MoreAppsInfo.MainBannerClickUrl, m_MoreAppsInfo.MainBannerAppName);
        SetButtonEvent(m_MainBannerIcon.GetComponent<UnityEngine.UI.Button>(), m_MoreAppsInfo.MainBannerClickUrl, m_MoreAppsInfo.MainBannerAppName);
        SetVideoButtonEvent(m_MainBannerVideoButton, m_MoreAppsInfo.MainBannerVideoUrl);
    }

    private void SetupButton(int i, Texture2D icon) {
        if (icon == null) {
            return;
        }

        MoreAppsButton button = CreateButton(m_MoreAppsInfo.AppList[i].Name).GetComponent<MoreAppsButton>();
        button.m_AppName.text = m_MoreAppsInfo.AppList[i].Name;
        button.m_Description.text = m_MoreAppsInfo.AppList[i].Description;

        button.m_Icon.sprite = UnityEngine.Sprite.Create(icon,
            new Rect(0, 0, icon.width, icon.height),
            new Vector2(0.5f, 0.5f));
		button.m_Open.transform.Find ("Text").GetComponent<Text> ().text=m_MoreAppsInfo.AppList[i].ButtonText;

        // The watch button shows only for a non-empty VideoUrl, which is the same condition
        // SetVideoButtonEvent uses to attach a player.
        button.m_WatchVideo.gameObject.SetActive(m_MoreAppsInfo.AppList[i].VideoUrl != null && m_MoreAppsInfo.AppList[i].VideoUrl != string.Empty);
        SetButtonEvent(button.m_Open, m_MoreAppsInfo.AppList[i].ClickUrl, m_MoreAppsInfo.AppList[i].Name);
        SetButtonEvent(button.m_Icon.GetComponent<UnityEngine.UI.Button>(), m_MoreAppsInfo.AppList[i].ClickUrl, m_MoreAppsInfo.AppList[i].Name);

        SetVideoButtonEvent(button.m_WatchVideo, m_MoreAppsInfo.AppList[i].VideoUrl);
    }

    /// <summary>
    /// Email validation and sending happen only after the lock grants access. The status children
    /// are cleared first, so only one message is visible.
    /// </summary>
    private void Subscribe() {
        KidLock2._Instance.SetAccessGrantedDelegate(() => {
            HideSubscribeCallbackText();
            if (!m_MailChimp.IsEmail(m_MailInput.text)) {
                m_SubscribeButton.transform.Find("TextBadEmail").gameObject.SetActive(true);
                return;
            }

            m_MailChimp.AddEmail(m_MailInput.text, SubscribeFinished);
            m_SubscribeButton.transform.Find("TextSending").gameObject.SetActive(true);
        });

        KidLock2._Instance.InitLock();
    }

    void RateApp(string url) {
        KidLock2._Instance.SetAccessGrantedDelegate(() => {
            Application.OpenURL(url);
        });

        KidLock2._Instance.InitLock();
    }

    void OpenWebsite() {
        KidLock2._Instance.SetAccessGrantedDelegate(() => {
            Application.OpenURL("https://www.studio.example/");
        });

        KidLock2._Instance.InitLock();
    }

    /// <summary>
    /// A true result shows TextDone and logs the analytics event; false shows TextSubscribed.
    /// </summary>
    private void SubscribeFinished(bool value) {
        HideSubscribeCallbackText();
        if (value) {
            FirebaseAnalytics.LogEvent("MoreApps_Subscribe");
            m_SubscribeButton.transform.Find("TextDone").gameObject.SetActive(true);
        }
        else {
            m_SubscribeButton.transform.Find("TextSubscribed").gameObject.SetActive(true);
        }
    }

    protected override void CompletionSuccessfull(ServerRequest request) {}

    protected override void CompletionFailed(ServerRequest request) {}

    private void HideSubscribeCallbackText() {
        // Hides one child per SubscribeState value by name "Text"+state; adding a value needs a
        // matching child, and it must stay between NoInternet and Done.
        for (int i = (int) SubscribeState.NoInternet; i <= (int) SubscribeState.Done; i++) {
            m_SubscribeButton.transform.Find("Text" + ((SubscribeState) i).ToString()).gameObject.SetActive(false);
        }
    }
}
