/*
 * Runs cross-promotion video ads as a single persistent Unity object. When remote config data
 * arrives, it either rebuilds promo entries from cached JSON and images on the device, or requests
 * fresh JSON and images from the server. Each entry pairs an app name, store link and video id
 * with icon and background textures in m_Components. Play resolves and plays the YouTube video at
 * a rotating index that is stored in PlayerPrefs. It then shows a banner panel for that entry and
 * advances the index, wrapping at the list length. The store and close buttons hide the panel and
 * invoke the finish callback.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using YoutubeLight;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using  Firebase.RemoteConfig;

[System.Serializable]
public class CrossPromoteData
{
    public string VideoUrl;
    public string IconURL;
    public string BackgroundUrl;
    public string DownloadUrl;
    public string DownloadUrl_BougthUser;
    public string AppName;
}

[System.Serializable]
public class CrossPromoteDataFinal
{
    public CrossPromoteData[] Array;
}

public class CrossPromoteJsonRequest : JsonRequest<CrossPromoteDataFinal>
{
    public CrossPromoteJsonRequest(string url, string json) : base(url, json)
    { }

    public override void Completed()
    {
        string stringData = System.Text.Encoding.UTF8.GetString(Data);
        // JsonUtility cannot parse a top-level array, so the server's array is wrapped in an
        // object whose field name matches CrossPromoteDataFinal.Array; for example "[{...},{...}]"
        // becomes { "Array": [{...},{...}] }.
        stringData = @"{ ""Array"": " + stringData + "}";
        m_T = JsonUtility.FromJson<CrossPromoteDataFinal>(stringData);
        // The wrapped text, not the raw response, is kept, so later
        // FromJson<CrossPromoteDataFinal> calls on it succeed.
        m_Json = stringData;
    }
}

public class CrossPromoteVideo : UniversalServerAdverts<CrossPromoteDataFinal>
{
    private const string m_InfoUrl = "https://crosspromote.example/CrossPromote";

    /// <summary>
    /// If this differs from the value saved on the device, Awake deletes the cached JSON so it has
    /// to be downloaded again.
    /// </summary>
    private const int CrossPromoteDataVersion = 1;

    /// <summary>
    /// Kept in PlayerPrefs so the rotation continues across sessions, and every read or write goes
    /// to PlayerPrefs. The default is 0.
    /// </summary>
    private int m_CrossPromoAdIndex
    {
        get { return PlayerPrefs.GetInt("CrossPromoAdIndex", 0); }
        set { PlayerPrefs.SetInt("CrossPromoAdIndex",value);}
    }
    public static CrossPromoteVideo m_Instance;
    
    private YoutubeLight.RequestResolver resolver;
    private GameObject m_Panel;
    private CrossPromoteDataFinal m_CrossPromoteInfo;
    private System.Action m_CancelAction;
    private System.Action m_FinishAction;
    public List<VideoComponents> m_Components = new List<VideoComponents>();

    public AppInfo m_Info;

    /// <summary>
    /// Set only by LoadFromPersistentIfPossible, after every icon and background has loaded.
    /// </summary>
    public bool m_AdsReady = false;
    public string m_JSONData;

    public CrossPromoteVideo() : base("CrossPromoteInfo")
    {}


    public bool IsReady()
    {
        return m_AdsReady;
    }

    public void SetFinishAction(System.Action action)
    {
        m_FinishAction = action;
    }

    public void SetCancelAction(System.Action action)
    {
        m_CancelAction = action;
    }
    
    /// <summary>
    /// Needs IsReady() to be true, because it indexes m_CrossPromoteInfo.Array with the saved
    /// index.
    /// </summary>
    public void Play()
    {
        PlayYoutubeFromDeviceMediaPlayer requestToPlay = gameObject.AddComponent<PlayYoutubeFromDeviceMediaPlayer>();
        requestToPlay.m_ControlMode = FullScreenMovieControlMode.Hidden;
        requestToPlay.resolver = gameObject.AddComponent<RequestResolver>();
        requestToPlay.PlayVideo("https://youtube.com/watch?v=" + m_CrossPromoteInfo.Array[m_CrossPromoAdIndex].VideoUrl);

        // The video URL is resolved asynchronously, so playback waits in LoadAndPlayYoutube until
        // the player reports ready.
        StartCoroutine(LoadAndPlayYoutube(requestToPlay));
    }
    
    public void ShowBanner(int index)
    {
        // If a texture is missing, the sprite already on the panel stays in place.
        if (m_Components[index].m_Icon != null)
            m_Panel.transform.Find("Right").Find("AppIcon").GetComponent<Image>().sprite = Sprite.Create(m_Components[index].m_Icon, new Rect(0, 0, m_Components[index].m_Icon.width,
                    m_Components[index].m_Icon.height), new Vector2(0.5f, 0.5f));

        if (m_Components[index].m_Background != null)
            m_Panel.transform.Find("Left").Find("Image").GetComponent<Image>().sprite = Sprite.Create(m_Components[index].m_Background, new Rect(0, 0, m_Components[index].m_Background.width,
                    m_Components[index].m_Background.height), new Vector2(0.5f, 0.5f));

        m_Panel.transform.Find("Right").Find("AppName").GetComponent<Text>().text = m_Components[index].m_AppName;

        // Old listeners are removed first so that repeated banners don't stack handlers; the
        // lambda captures this index for the store button.
        m_Panel.transform.Find("Right").Find("ButtonDownload").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        m_Panel.transform.Find("Right").Find("ButtonDownload").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => ButtonOpenStore(index));
        m_Panel.transform.Find("Right").Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        m_Panel.transform.Find("Right").Find("ButtonClose").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ButtonCloseAd);
    }

    private void Awake()
    {
        // A duplicate instance destroys itself before it subscribes, so Init runs on one object
        // only.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else if (m_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        int cachedVersion = PlayerPrefs.GetInt("CrossPromoteDataVersion", 0);
        if (cachedVersion != CrossPromoteDataVersion)
        {
            // With the cached JSON gone, the load from disk finds nothing, and m_AdsReady stays
            // false until a download finishes.
            PlayerPrefs.DeleteKey(m_PrefsKey);
            PlayerPrefs.SetInt("CrossPromoteDataVersion", CrossPromoteDataVersion);
            PlayerPrefs.Save();
        }

        InitRemoteConfig.m_OnDataFetched += Init;

        // A child named "Panel" must exist, or this throws.
        m_Panel = transform.Find("Panel").gameObject;
    }

    private void Init(bool newRemoteConfigValues)
    {
        string remoteConfigVersion = FirebaseRemoteConfig.GetValue("CrossPromoteVersion").StringValue;
        bool cacheVersionIsSame = GetCachedVersion() == remoteConfigVersion;

        // For example, a saved "3" with a remote "4" downloads; a saved "3" with a remote "3" and
        // no new values loads from disk.
        bool downloadNewCrossPromos = (!cacheVersionIsSame) || newRemoteConfigValues;

        if (!downloadNewCrossPromos)
        {
            LoadFromPersistentIfPossible();
        }
        else
        {
            DownloadMainJson();
        }

        // A new resolver component is added on each Init call.
        resolver = gameObject.AddComponent<YoutubeLight.RequestResolver>();
    }

    protected void LoadFromPersistentIfPossible()
    {
        // Any exception is swallowed and leaves m_AdsReady unchanged, for example from bad JSON or
        // a null Array. An empty Array reaches the modulo by zero after m_Components has been
        // cleared.
        try
        {
            if (PlayerPrefs.HasKey(m_PrefsKey))
            {
                string json = PlayerPrefs.GetString(m_PrefsKey);
                m_CrossPromoteInfo = JsonUtility.FromJson<CrossPromoteDataFinal>(json);

                string persistentPath = GetPersistentPath();
                List<Texture2D> loadedIcons = new List<Texture2D>();
                List<Texture2D> loadedBackgrounds = new List<Texture2D>();
                // All-or-nothing: a single missing image leaves m_Components as it was.
                bool allLoaded = true;
                foreach (CrossPromoteData promo in m_CrossPromoteInfo.Array)
                {
                    // These file names match the names that RequestPngs gives to AddPngRequest,
                    // inside the folder for the current remote version.
                    Texture2D loadedIcon = LoadPersistentImage(persistentPath + promo.AppName + "Icon.png");
                    loadedIcons.Add(loadedIcon);
                    allLoaded = allLoaded && loadedIcon != null;

                    Texture2D loadedBackground = LoadPersistentImage(persistentPath + promo.AppName + "Background.png");
                    loadedBackgrounds.Add(loadedBackground);
                    allLoaded = allLoaded && loadedBackground != null;
                }

                if (allLoaded)
                {
                    m_Components.Clear();
                    for (int i = 0; i < m_CrossPromoteInfo.Array.Length; ++i)
                    {
                        VideoComponents component = new VideoComponents(m_CrossPromoteInfo.Array[i].AppName, m_CrossPromoteInfo.Array[i].DownloadUrl, m_CrossPromoteInfo.Array[i].VideoUrl);
                        component.m_Icon = loadedIcons[i];
                        component.m_Background = loadedBackgrounds[i];
                        m_Components.Add(component);
                    }
                    // The saved index may come from a longer earlier list.
                    m_CrossPromoAdIndex = m_CrossPromoAdIndex % m_Components.Count;
                    // Readiness is set only after the components and the index agree in length.
                    m_AdsReady = true;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    private void ButtonOpenStore(int index)
    {
        FirebaseAnalytics.LogEvent("CrossPromoteVideo_OpenStore");
        // Reads the link from the parsed data at the same index the components were built from.
        Application.OpenURL(m_CrossPromoteInfo.Array[index].DownloadUrl);
        m_Panel.SetActive(false);
        if (m_FinishAction != null)
            m_FinishAction();
    }

    private void ButtonCloseAd()
    {
        FirebaseAnalytics.LogEvent("CrossPromoteVideo_Close");
        m_Panel.SetActive(false);

        if (m_FinishAction != null)
            m_FinishAction();
    }

    private IEnumerator PlayVideo(string url)
    {
        // Full-screen playback yields until the movie ends, so the banner appears only afterwards.
        yield return Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);

        ShowBanner(m_CrossPromoAdIndex);

        m_Panel.SetActive(true);

        Debug.Log("increment from PlayVideo");
        ++m_CrossPromoAdIndex;
        // For example, with 3 entries, index 2 becomes 3 % 3 = 0.
        m_CrossPromoAdIndex = m_CrossPromoAdIndex % m_CrossPromoteInfo.Array.Length;

    }

    private IEnumerator LoadAndPlayYoutube(PlayYoutubeFromDeviceMediaPlayer player)
    {
        // Polls once per frame until the player has resolved the final URL.
        while (!player.m_Ready)
        {
            yield return null;
        }

        // The callback shows the current banner and then advances the index, as PlayVideo does.
        StartCoroutine(player.Play(player.m_FinalURL, () => {
            ShowBanner(m_CrossPromoAdIndex);
            m_Panel.SetActive(true);
            Debug.Log("increment from LoadAndPlayYoutube");
            ++m_CrossPromoAdIndex;
            m_CrossPromoAdIndex = m_CrossPromoAdIndex % m_CrossPromoteInfo.Array.Length;
        }));

        yield return null;
    }

    protected override void RequestPngs(CrossPromoteDataFinal objects)
    {
        // A non-empty list queues two images per entry, an icon and a background; otherwise the
        // JSON request is cleared.
        if (objects != null && objects.Array != null && objects.Array.Length > 0)
        {
            m_PngRequests = new List<PngRequest>();
            foreach (var item in objects.Array)
            {
                AddPngRequest(item.IconURL, item.AppName + "Icon");
                AddPngRequest(item.BackgroundUrl, item.AppName + "Background");
            }
        }
        else
        {
            m_JsonRequest = null;
        }
    }

    protected override void DownloadedSuccessfull()
    {
        // The version is saved before loading, so a later Init with the same version and no new
        // values reads from disk instead of downloading.
        SaveChacheVersion(FirebaseRemoteConfig.GetValue("CrossPromoteVersion").StringValue);
        LoadFromPersistentIfPossible();
    }

    protected override void DownloadMainJson()
    {
        // Sends m_Info serialized as JSON along with the request to the promo server.
        m_JsonRequest = new CrossPromoteJsonRequest(m_InfoUrl, JsonUtility.ToJson(m_Info));
        Request(m_JsonRequest);
    }

    public void DecryptionFinished(string url)
    {
        // Plays the given URL with the device's full-screen player.
        StartCoroutine(PlayVideo(url));
    }

    protected override string GetPersistentPath()
    {
        // There is one folder per remote version, for example ".../CrossPromo/4/", so images from
        // another version are never read.
        return Application.persistentDataPath + "/CrossPromo/" + FirebaseRemoteConfig.GetValue("CrossPromoteVersion").StringValue + "/";
    }

    private string GetCachedVersion()
    {
        return PlayerPrefs.GetString("CrossPromoteVersion", string.Empty);
    }

    private void SaveChacheVersion(string value)
    {
        PlayerPrefs.SetString("CrossPromoteVersion", value);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// One promo entry: the text fields come from the server data, and the textures are loaded from the
/// device.
/// </summary>
[System.Serializable]
public class VideoComponents
{
    public string m_AppName;
    public string m_Applink;
    public string m_VideoLink;

    public Texture2D m_Icon;
    public Texture2D m_Background;

    public VideoComponents(string name ,string link ,string video)
    {
        m_AppName = name;
        m_Applink = link;
        m_VideoLink = video;
    }
}
