/*
 * Shows an in-game image banner when a Firebase Cloud Messaging data message carries an Open key.
 * Once Remote Config values are activated, Init either reloads the banner description and image
 * from PlayerPrefs and disk or asks the base class to download them, and the base class reports
 * back through DownloadedSuccessfull. Two flags meet in the middle: a message sets
 * m_OpenWhenReady, and a finished load sets m_FullLoaded, so the banner appears whichever of the
 * two happens last. Pressing the close button sets m_Closed, which keeps the banner hidden for the
 * rest of this instance.
 */
using System.Collections.Generic;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Serializable so JsonUtility can fill it from the cached JSON; InitBanner uses the anchors as
/// normalized parent coordinates and the positions as anchored offsets.
/// </summary>
[System.Serializable]
public class PushNotificationInfo {
    public string ImageUrl;

    public string ClickUrl;

    //Banner posisition
    public float PosX;
    public float PosY;
    public float AnchorX;
    public float AnchorY;

    //Close button posisition
    public float ClosePosX;
    public float ClosePosY;
}


public class CustomPushNotificationOpen : UniversalServerAdverts<PushNotificationInfo>
{
    
    public static CustomPushNotificationOpen m_Instance;

    [SerializeField] private AppInfo m_Info;
    [SerializeField] private RectTransform m_Banner;

    private bool m_ReceivedNotification;
    /// <summary>
    /// Set by ShowBanner once a notification has arrived; LoadFromPersistentIfPossible checks it so
    /// a banner whose image finishes loading later still opens.
    /// </summary>
    private bool m_OpenWhenReady;
    private bool m_FullLoaded;
    private bool m_Closed;
    private bool m_Initialized;
    private Texture2D m_BannerImage;
    private PushNotificationInfo m_PushNotificationInfo;

    private string m_DataUrl = "https://functions.example/CustomPushNotification";

    /// <summary>
    /// The name goes to the base class; m_PrefsKey, read below for the cached JSON, is inherited
    /// rather than set here.
    /// </summary>
    public CustomPushNotificationOpen() : base("PushNotificationInfo") {}

    /// <summary>
    /// Init must be subscribed before InitRemoteConfig fires its callback, because that delegate is
    /// cleared after firing once and later subscribers are never called.
    /// </summary>
    private void Awake()
    {
        m_Instance = this;
        InitRemoteConfig.m_OnDataFetched += Init;

        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token) {
        Debug.Log("Received Registration Token: " + token.Token);
    }

    /// <summary>
    /// Only the presence of an Open key matters; its value is ignored, and each Open key found
    /// calls ShowBanner.
    /// </summary>
    public void OnMessageReceived(object sender, MessageReceivedEventArgs e) {
        IDictionary<string, string> data = e.Message.Data;
        foreach (KeyValuePair<string, string> parameter in data) {
            Debug.Log("Reveived custom parameter: " + parameter.Key + " " + parameter.Value);
            if (parameter.Key == "Open") {
                m_ReceivedNotification = true;
                ShowBanner();
            }
        }
    }

    /// <summary>
    /// Returns early if the banner was closed or no notification arrived; shows it now if the data
    /// is loaded, and otherwise leaves m_OpenWhenReady set for LoadFromPersistentIfPossible.
    /// </summary>
    public void ShowBanner() {
        if (m_Closed) {
            return;
        }

        if (!m_ReceivedNotification) {
            return;
        }

        if (m_FullLoaded) {
            InitBanner();
            m_Banner.gameObject.SetActive(true);
        }

        m_OpenWhenReady = true;
    }

    public void CloseBanner() {
        m_Banner.gameObject.SetActive(false);
    }

    protected virtual void Init(bool newRemoteConfigValues) {
        string remoteConfigVersion = FirebaseRemoteConfig.GetValue("PushNotificationVesion").StringValue;
        // Example: cached "3", remote "3", no newly activated values and a stored JSON key take
        // the local path; remote "4" downloads. With nothing fetched or cached, both read "0" but
        // the prefs key is missing, so it downloads.
        bool useLocal = GetCachedVersion() == remoteConfigVersion && !newRemoteConfigValues && PlayerPrefs.HasKey(m_PrefsKey);

        if (useLocal) {
            LoadFromPersistentIfPossible();
        }
        else {
            DownloadMainJson();
        }
    }

    /// <summary>
    /// Builds the request from m_DataUrl and m_Info serialized to JSON, keeps it in m_JsonRequest,
    /// and hands it to the base Request.
    /// </summary>
    protected override void DownloadMainJson() {
        m_JsonRequest =
            new JsonRequest<PushNotificationInfo>(m_DataUrl, JsonUtility.ToJson(m_Info));
        Request(m_JsonRequest);
    }

    protected override void RequestPngs(PushNotificationInfo objects) {
        if (objects != null) {
            m_PngRequests = new List<PngRequest>();

            // The name "PushBanner" must match the "PushBanner.png" file that
            // LoadFromPersistentIfPossible reads back.
            AddPngRequest(objects.ImageUrl, "PushBanner");
        }
        else {
            Debug.Log("Json null " + this);
            m_JsonRequest = null;
        }
    }

    protected void LoadFromPersistentIfPossible() {
        try {
            if (PlayerPrefs.HasKey(m_PrefsKey)) {
                string json = PlayerPrefs.GetString(m_PrefsKey);
                m_PushNotificationInfo =
                    JsonUtility.FromJson<PushNotificationInfo>(json);
                string persistentPath = GetPersistentPath();
                m_BannerImage = LoadPersistentImage(persistentPath + "PushBanner.png");
                // m_FullLoaded is set only when the image loaded, so a missing image leaves
                // ShowBanner waiting; any exception is swallowed with the same result.
                if (m_BannerImage != null) {
                    if (m_OpenWhenReady && !m_Closed) {
                        InitBanner();
                        m_Banner.gameObject.SetActive(true);
                    }

                    m_FullLoaded = true;
                }
            }
        }
        catch (System.Exception) {}
    }

    /// <summary>
    /// Records the current remote version as cached, so the next Init with the same version takes
    /// the local path, then loads the result.
    /// </summary>
    protected override void DownloadedSuccessfull() {
        SetCachedVersion(FirebaseRemoteConfig.GetValue("PushNotificationVesion").StringValue);
        LoadFromPersistentIfPossible();
    }

    protected string GetCachedVersion() {
        return PlayerPrefs.GetString("PushNotificationVesion", "0");
    }

    protected void SetCachedVersion(string version) {
        PlayerPrefs.SetString("PushNotificationVesion", version);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The version is part of the folder, so each Remote Config version reads its images from its
    /// own directory.
    /// </summary>
    protected override string GetPersistentPath() {
        return Application.persistentDataPath + "/PushNotification/" + FirebaseRemoteConfig.GetValue("PushNotificationVesion").StringValue + "/";
    }

    /// <summary>
    /// Runs its body once, guarded by m_Initialized, so the click listeners are not added twice. It
    /// needs m_PushNotificationInfo and m_BannerImage from LoadFromPersistentIfPossible. Equal min
    /// and max anchors pin the banner to one point, and its size is the texture's pixel size; a
    /// 600x200 image gives sizeDelta (600, 200).
    /// </summary>
    private void InitBanner() {
        if (!m_Initialized) {
            m_Banner.anchorMin = new Vector2(m_PushNotificationInfo.AnchorX, m_PushNotificationInfo.AnchorY);
            m_Banner.anchorMax = new Vector2(m_PushNotificationInfo.AnchorX, m_PushNotificationInfo.AnchorY);
            m_Banner.anchoredPosition = new Vector2(m_PushNotificationInfo.PosX, m_PushNotificationInfo.PosY);
            m_Banner.sizeDelta = new Vector2(m_BannerImage.width, m_BannerImage.height);

            RawImage image = m_Banner.GetComponent<RawImage>();
            UnityEngine.UI.Button button = m_Banner.GetComponent<UnityEngine.UI.Button>();
            // Expects a child named Close that carries its own Button.
            UnityEngine.UI.Button closeButton = m_Banner.transform.Find("Close").GetComponent<UnityEngine.UI.Button>();
            RectTransform closeRect = closeButton.GetComponent<RectTransform>();

            image.texture = m_BannerImage;
            button.onClick.AddListener(() => {
                if (!string.IsNullOrEmpty(m_PushNotificationInfo.ClickUrl)) {
                    Application.OpenURL(m_PushNotificationInfo.ClickUrl);    
                }
            });
            closeButton.onClick.AddListener(() => {
                m_Closed = true;
                CloseBanner();
            });
            closeRect.anchoredPosition = new Vector2(m_PushNotificationInfo.ClosePosX, m_PushNotificationInfo.ClosePosY);

            m_Initialized = true;
        }
    }
}
