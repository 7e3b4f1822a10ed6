/*
 * Shows a more-apps icon whose data and image are cached per Firebase Remote Config version. Awake
 * waits for remote config to be fetched. Init then either loads the cached JSON and Icon.png or
 * requests fresh JSON from m_DataUrl through the UniversalServerAdverts base. After a successful
 * download the version is stored, and the same cache loader puts the icon onto the sprite
 * renderer. EnableButton slides the button between two fixed anchor positions.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Firebase.Analytics;
using Firebase.RemoteConfig;

[System.Serializable]
public class MoreAppsInfo
{
	public string ImageUrl;
	public string MainBannerImageUrl;
	public string MainBannerIconUrl;
	public string MainBannerClickUrl;
	public string MainBannerAppName;
	public string MainBannerAppDescription;
	public string MainBannerVideoUrl;
	public string ButtonText;
	public string FeaturedText;
	public string NewsLetterText;
    public string RateText;
    public string RateUrl;
    public ClickBanner[] AppList;
}

public class MoreAppsIcon : UniversalServerAdverts<MoreAppsInfo>
{
	public string m_DataUrl = "https://us-central1-YOUR_PROJECT_ID.cloudfunctions.net/MoreApps";
    private MoreAppsInfo m_MoreAppsInfo;
	public Button m_Button;
	public SpriteRenderer m_Sprite;
	public AppInfo m_Info;
    public MoreAppsIOS m_MoreAppsWindow;

    public MoreAppsIcon() : base("MoreAppsIconInfo") { }

    /// <summary>
    /// If remote config has already arrived, Init runs at once with no new values; otherwise Init
    /// is subscribed and runs when the fetch reports back.
    /// </summary>
    private void Awake()
    {
        if (InitRemoteConfig.m_DataFetched)
        {
            Init(false);
        }
        else
        {
            InitRemoteConfig.m_OnDataFetched += Init;
        }
    }

    protected string GetCachedVersion()
    {
        return PlayerPrefs.GetString("MoreAppsIconInfoVersion", "0");
    }

    protected void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("MoreAppsIconInfoVersion", version);
        // Saved at once so the stored version does not wait for a later PlayerPrefs write.
        PlayerPrefs.Save();
    }

    protected override string GetPersistentPath()
    {
        // The version is part of the folder, so each remote version reads its images from its own
        // directory, for example .../MoreAppsIconInfo/3/.
        return Application.persistentDataPath + "/MoreAppsIconInfo/" + FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue + "/";
    }

    protected virtual void Init(bool newRemoteConfigValues)
    {
        var serverAppVersion = FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue;
        // The cache counts only if it is stored, the stored version equals the remote one and the
        // fetch brought no new values.
        bool cacheUpToDate = (GetCachedVersion()) == serverAppVersion && !newRemoteConfigValues && PlayerPrefs.HasKey(m_PrefsKey);

        //If files were cached in persistent memory load them, if not download them from url
        if (cacheUpToDate)
        {
            LoadFromPersistentIfPossible();
        }
        else
        {
            DownloadMainJson();
        }
    }

    /// <summary>
    /// Queues only the icon image, under the name Icon, when the response has an app list; without
    /// one, the JSON request is dropped.
    /// </summary>
    protected override void RequestPngs(MoreAppsInfo objects)
    {
        if (objects.AppList != null)
        {
            m_PngRequests = new List<PngRequest>();
            AddPngRequest(objects.ImageUrl, "Icon");
        }
        else
        {
            m_JsonRequest = null;
        }
    }

    protected override void DownloadMainJson()
    {
        // The request carries m_Info serialized to JSON alongside the URL.
        m_JsonRequest = new JsonRequest<MoreAppsInfo>(
        m_DataUrl, JsonUtility.ToJson(m_Info));

        Request(m_JsonRequest);
    }

    /// <summary>
    /// Reads the cached JSON and Icon.png from the current version's folder; any exception or a
    /// missing icon leaves the sprite as it was.
    /// </summary>
    protected void LoadFromPersistentIfPossible()
    {
        try
        {
            if (PlayerPrefs.HasKey(m_PrefsKey))
            {
                var jsonFromPersistent = PlayerPrefs.GetString(m_PrefsKey);
                m_MoreAppsInfo = JsonUtility.FromJson<MoreAppsInfo>(jsonFromPersistent);
                string persistenPath = GetPersistentPath();
                var icon = LoadPersistentImage(persistenPath + "Icon.png");

                if (icon != null)
                {
                    SetupIcon(icon);

                    Debug.Log("Load OK " + this);
                }
            }
        }
        catch (System.Exception) { }
    }

    protected override void DownloadedSuccessfull()
    {
        // The version is stored before loading, so the next Init treats this cache as current.
        SetCachedVersion(FirebaseRemoteConfig.GetValue("MoreAppsIconVersion").StringValue);
        LoadFromPersistentIfPossible();
    }

    public void OpenStore()
    {
        FirebaseAnalytics.LogEvent("MoreApps_OpenStore");
        m_MoreAppsWindow.OpenStore();
    }

    /// <summary>
    /// Showing slides the button from y -90 up to 135 at x -120, and hiding plays the reverse.
    /// </summary>
    public void EnableButton(bool value)
    {
        TweenAnchorPosition tap = m_Button.GetComponent<TweenAnchorPosition>();
        tap.from = value ? new Vector3(-120, -90, 0) : new Vector3(-120, 135, 0);
        tap.to = value ? new Vector3(-120, 135, 0) : new Vector3(-120, -90, 0);
        tap.Reset();
        tap.Play(true);
    }

    private void SetupIcon(Texture2D icon)
    {
        if(icon == null)
        {
            return;
        }
        // The sprite spans the whole texture and has a centered pivot.
        m_Sprite.sprite = Sprite.Create(icon,
            new Rect(0f, 0f, icon.width, icon.height), new Vector2(0.5f, 0.5f));
    }
}
