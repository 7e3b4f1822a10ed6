/*
 * Builds a panel of app banners from a server list and keeps a local cache of it. After remote
 * config is ready, Init compares the cached version with the remote "SideBanerVersion". It then
 * either rebuilds the banners from the JSON in PlayerPrefs and the PNGs under persistentDataPath,
 * or posts m_Info, downloads every icon and screenshot, and saves them under the new version. Each
 * app becomes a BannerComponents entry in m_Components, which is shared by CreateBanner,
 * SetupGrid, TweenImages and SideBannerButton. A click opens the store link only through
 * KidLock2's access delegate.
 */
using System.Collections;
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

//{"AppName":""}
[System.Serializable]
public class AppInfo
{
    /// <summary>
    /// Serialised with JsonUtility and posted as the text field of the banner list request.
    /// </summary>
    public string AppName;
    public string OS;
}

[System.Serializable]
public class BannerInfo
{
    public string AppName;
    public string Link;
    public string IconURL;
    /// <summary>
    /// The screenshots are fetched in this order and saved as AppName plus a running index.
    /// </summary>
    public string[] ImageURL;
}

[System.Serializable]
public class BannerComponents
{
    public string m_AppName;
    public string m_Applink;
    public GameObject m_Object;
    public Texture2D m_Icon;
    public List<Texture2D> m_ScreenShots = new List<Texture2D>();
    public List<TweenAnchorPosition> m_Tweens = new List<TweenAnchorPosition>();
    /// <summary>
    /// Index into m_Tweens of the screenshot now on show. TweenImages advances it modulo the tween
    /// count.
    /// </summary>
    public int m_TweenIndex;
    public BannerComponents(string name, string link)
    {
        m_AppName = name;
        m_Applink = link;
    }
}

public class JsonHelper
{
    public static T[] getJsonArray<T>(string json)
    {
        // JsonUtility cannot read a bare top-level array, so the array is wrapped in an object.
        // For example, [{...},{...}] becomes { "array": [{...},{...}]}.
        string wrappedJson = "{ \"array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(wrappedJson);
        return wrapper.array;
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}

public class SideBanner : MonoBehaviour
{
    public bool m_IsCreated = false;
    public AppInfo m_Info;
    public GameObject m_BannerReference;
    public List<BannerComponents> m_Components = new List<BannerComponents>();
    private string m_SideBannerInfoURL = "https://banners.example/SideAdds";
    private BannerInfo[] m_BannerInfo;
    /// <summary>
    /// Looked up by name on every use, so the banner object must keep a child named Layout.
    /// </summary>
    private Transform m_Layout { get { return transform.Find("Layout"); } }

    private Coroutine m_TweenCoroutine;

    public string m_JSONData;

    public virtual void ShowBanners()
    {
        // Needs at least one built banner. SetupGrid reads the first component's first screenshot.
        SetupGrid();

        m_TweenCoroutine = StartCoroutine(TweenImages());

        GetComponent<SlideUIElements>().ShowElements(false);
    }

    public virtual void HideBanners()
    {
        GetComponent<SlideUIElements>().ShowElements(true);

        GameObject camera = Camera.main.gameObject;
        TweenPosition.Begin(camera, 0.6f, new Vector3(-0.6300001f, camera.transform.position.y, camera.transform.position.z),
                             camera.transform.position, () =>
        {
            Moving.instance.m_CameraEnable = true;
        }, UITweener.Method.EaseInOut);
        // Stops the loop that ShowBanners started, so ShowBanners must have run before this.
        StopCoroutine(m_TweenCoroutine);
    }

    private void Awake()
    {
        // If remote config is not ready yet, Init is subscribed to run when the fetch event fires.
        if (InitRemoteConfig.m_DataFetched)
        {
            Init(false);
        }
        else
        {
            InitRemoteConfig.m_OnDataFetched += Init;
        }
    }

    private void Init(bool newRemoteConfigValues)
    {
        string remoteVersion = FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue;
        // Local data is used only when the versions match and no new config values arrived. For
        // example, cached "3" with remote "3" and false loads locally; remote "4" downloads.
        bool useLocal = GetCachedVersion() == remoteVersion && newRemoteConfigValues == false;
        StartCoroutine(StartLoadingBanners(useLocal));
    }

    private IEnumerator StartLoadingBanners(bool useLocal)
    {
        // Even with matching versions, an empty or missing stored JSON forces a download.
        if (useLocal && GetJSON() != string.Empty)
        {
            LoadLocalBanner();
        }
        else
        {
            yield return StartCoroutine(DownloadBanner());
        }

        // m_IsCreated is set one frame after loading ends. SideBannerButton polls it before
        // building its signs.
        yield return null;
        m_IsCreated = true;
    }

    private IEnumerator DownloadBanner()
    {
        Debug.Log("DOWNLOADING SIDE BANNERS");
        //LOAD JSON INFO
        yield return StartCoroutine(DownloadJSON(m_SideBannerInfoURL));

        //SAVE BANNER IMAGES
        if (m_BannerInfo != null)
        {
            for (int i = 0; i < m_BannerInfo.Length; i++)
            {
                BannerComponents bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
                m_Components.Add(bc);
                // Images are fetched one after another, the icon first, so the screenshot indices
                // match the order of ImageURL.
                yield return StartCoroutine(DownloadAndSaveImage(m_BannerInfo[i].IconURL, bc, true));
                for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
                {
                    yield return StartCoroutine(DownloadAndSaveImage(m_BannerInfo[i].ImageURL[appImage], bc, false));
                }

                // Banners are built even if some images failed. CreateBanner drops any that lack
                // an icon or every screenshot.
                CreateBanner(bc);
            }

            SaveJSON(m_JSONData);
            // The cached version is set only after every image has been attempted, so
            // LoadLocalImage reads from the same version folder the files were saved in.
            SetCachedVersion(FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue);
        }
    }

    private void LoadLocalBanner()
    {
        Debug.Log("LOADING LOCAL SIDE BANNERS");
        m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(GetJSON());
        for(int i =0; i< m_BannerInfo.Length; i++)
        {
            BannerComponents bc = new BannerComponents(m_BannerInfo[i].AppName, m_BannerInfo[i].Link);
            m_Components.Add(bc);
            LoadLocalImage(bc, true);
            for (int appImage = 0; appImage < m_BannerInfo[i].ImageURL.Length; appImage++)
            {
                // Each call looks for the file at the current screenshot count. If one file is
                // missing, the count stops there and the later calls look for that same name
                // again.
                LoadLocalImage(bc, false);
            }

            CreateBanner(bc);
        }
    }

    private void CreateBanner(BannerComponents bc)
    {
        // The first screenshot sets the size of every screenshot cell, so a banner whose icon or
        // screenshots could not be had is left out.
        if (bc.m_Icon == null || bc.m_ScreenShots.Count == 0)
        {
            m_Components.Remove(bc);
            return;
        }
        // Every cell is sized from the first screenshot. For example, a 300x500 screenshot gives
        // an outline of 334x682.
        Vector2 screenshotSize = new Vector2(bc.m_ScreenShots[0].width, bc.m_ScreenShots[0].height);
        bc.m_Object = Instantiate(m_BannerReference, m_Layout);

        bc.m_Object.transform.Find("Outline").GetComponent<RectTransform>().sizeDelta = screenshotSize + new Vector2(34f, 182f);
        for (int i =0; i< bc.m_ScreenShots.Count; i++)
        {
            // Each screenshot gets its own object under Mask. All of them start at the mask's
            // centre, and their tweens slide them in and out.
            GameObject go = new GameObject();
            go.transform.SetParent(bc.m_Object.transform.Find("Mask"));
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            RectTransform r = go.AddComponent<RectTransform>();
            r.sizeDelta = screenshotSize;
            Image image = go.AddComponent<Image>();
            image.sprite = Sprite.Create(bc.m_ScreenShots[i], new Rect(0, 0, screenshotSize.x, screenshotSize.y), new Vector2(0.5f, 0.5f));
            image.SetNativeSize();
            TweenAnchorPosition t = go.AddComponent<TweenAnchorPosition>();
            t.duration = 0.7f;
            t.method = UITweener.Method.EaseOut;
            bc.m_Tweens.Add(t);
        }
        
        bc.m_Object.transform.Find("Outline/AppName").GetComponent<Text>().text = bc.m_AppName;
        Image icon = bc.m_Object.transform.Find("Outline/Icon").GetComponent<Image>();
        icon.sprite = Sprite.Create(bc.m_Icon, new Rect(0, 0, bc.m_Icon.width, bc.m_Icon.height), new Vector2(0.5f, 0.5f));
        icon.SetNativeSize();

        Debug.Log("create banner");
        //SET BUTTON HANDLER
        bc.m_Object.transform.Find("Outline/Button").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(()=>
        {
            OpenStore(bc.m_AppName, bc.m_Applink);
        });
    }

    private void OpenStore(string appName, string url)
    {
        Debug.Log("click url " + appName + " " + url);
        // The analytics event and the store link run only when KidLock2 calls this delegate, after
        // InitLock.
        KidLock2._Instance.SetAccessGrantedDelegate(delegate
        {
            FirebaseAnalytics.LogEvent("OpenSideBanner", new Parameter("AppName", appName));
            Application.OpenURL(url);
        }
        );
        KidLock2._Instance.InitLock();
    }

    private void SetupGrid()
    {
        float height = GetComponent<RectTransform>().sizeDelta.y;
        // The width follows the screen's aspect ratio at the panel's current height, capped at
        // 1920. For example, a height of 1080 on a 2400x1080 screen gives 2400, which is clamped
        // to 1920.
        GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Clamp(height * Screen.width / Screen.height, 0f, 1920f), height);


        for(int i =0; i< m_Components.Count; i++)
        {
            m_Components[i].m_Object.SetActive(true);
        }
        // The grid cell uses the same size rule as the outline in CreateBanner, so each banner
        // fits its cell.
        Vector2 screenshotSize = new Vector2(m_Components[0].m_ScreenShots[0].width, m_Components[0].m_ScreenShots[0].height);
        m_Layout.GetComponent<GridLayoutGroup>().cellSize = screenshotSize + new Vector2(34f, 182f);
    }

    private IEnumerator TweenImages()
    {
        while (true)
        {
            for(int i =0; i< m_Components.Count; i++)
            {
                // A banner with fewer than two screenshots keeps its single image still.
                if (m_Components[i].m_ScreenShots.Count < 2)
                    continue;

                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = Vector3.zero;
                // The current screenshot slides left by one screenshot width, measured on the
                // first component, out of view.
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = new Vector3(-m_Components[0].m_ScreenShots[0].width, 0, 0);
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);

                // The index wraps around. With three screenshots it goes 0, 1, 2, 0, and the next
                // one slides in from the right to the centre.
                m_Components[i].m_TweenIndex = (m_Components[i].m_TweenIndex + 1) % m_Components[i].m_Tweens.Count;
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].from = new Vector3(m_Components[0].m_ScreenShots[0].width, 0, 0);
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].to = Vector3.zero;
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Reset();
                m_Components[i].m_Tweens[m_Components[i].m_TweenIndex].Play(true);
            }
            // The loop runs until HideBanners stops it, changing screenshots every five seconds.
            yield return new WaitForSeconds(5);
        }
    }

    private IEnumerator DownloadJSON(string url)
    {
        WWWForm form = new WWWForm();
        // The request carries m_Info as JSON in the form field named text.
        form.AddField("text", JsonUtility.ToJson(m_Info));
        WWW www = new WWW(url, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }else
        {
            Debug.Log(www.text);
            // The raw text is kept so that DownloadBanner can store it in PlayerPrefs after the
            // images are done.
            m_JSONData = www.text;
            m_BannerInfo = JsonHelper.getJsonArray<BannerInfo>(www.text);
        }
        www.Dispose();
    }

    private IEnumerator DownloadAndSaveImage(string url, BannerComponents bc, bool icon)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // The icon is saved as AppName. A screenshot takes the count before it is added, so
            // the first is AppName0, the next AppName1.
            string fileName = icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count;
            // Files go into a folder named after the remote version, so each banner version keeps
            // its own images.
            SaveFile(Application.persistentDataPath + "/SideBanner/" + FirebaseRemoteConfig.GetValue("SideBanerVersion").StringValue + "/", www.bytes, fileName + ".png");
            Texture2D image = new Texture2D(www.texture.width, www.texture.height, www.texture.format, false);
            www.LoadImageIntoTexture(image);
            image.EncodeToPNG();
            image.filterMode = FilterMode.Point;
            image.wrapMode = TextureWrapMode.Repeat;
            image.Apply();
            if (icon)
            {
                bc.m_Icon = image;
            }
            else
            {
                bc.m_ScreenShots.Add(image);
            }
        }
        www.Dispose();
    }

    private void LoadLocalImage(BannerComponents bc, bool icon)
    {
        string fileName = icon ? bc.m_AppName : bc.m_AppName + bc.m_ScreenShots.Count;
        // LoadImage below replaces the size and format of this placeholder texture.
        Texture2D image = new Texture2D(2, 2, TextureFormat.DXT5, false);
        string path = Application.persistentDataPath + "/SideBanner/" + GetCachedVersion() + "/" + fileName + ".png";
        if (System.IO.File.Exists(path))
        {
            image.LoadImage(System.IO.File.ReadAllBytes(path));
            image.EncodeToPNG();
            image.filterMode = FilterMode.Point;
            image.wrapMode = TextureWrapMode.Repeat;
            image.Apply();
            if (icon)
            {
                bc.m_Icon = image;
            }
            else
            {
                bc.m_ScreenShots.Add(image);
            }
        }

    }

    //SAVE
    protected virtual void SaveFile(string path, byte[] bytes, string name)
    {
        // A bad name is logged and skipped, not thrown, so the texture below is still built and
        // used for this session.
        if (!IsInsideFolder(path, name))
        {
            Debug.Log("Invalid banner file name " + name);
            return;
        }

        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        System.IO.File.WriteAllBytes(path + name, bytes);
    }

    private static bool IsInsideFolder(string folder, string name)
    {
        // The base folder gets a trailing separator so that a sibling folder whose name starts the
        // same way cannot count as inside it.
        string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
        {
            baseDir += System.IO.Path.DirectorySeparatorChar;
        }
        string target = System.IO.Path.GetFullPath((folder ?? string.Empty) + name);
        // The check is done on the resolved full path. For example, folder ".../SideBanner/3/"
        // with "App.png" passes, while "../x.png" resolves outside and fails.
        return target.StartsWith(baseDir, System.StringComparison.Ordinal);
    }

    private void SaveJSON(string value)
    {
        PlayerPrefs.SetString("SideBannerInfo", value);
    }

    private string GetJSON()
    {
        if (PlayerPrefs.HasKey("SideBannerInfo"))
            return PlayerPrefs.GetString("SideBannerInfo");
        else
            return string.Empty;
    }

    private string GetCachedVersion()
    {
        if (PlayerPrefs.HasKey("SideBannerVersion"))
            return PlayerPrefs.GetString("SideBannerVersion");
        else
            return "0";
    }

    private void SetCachedVersion(string version)
    {
        PlayerPrefs.SetString("SideBannerVersion", version);
    }
}
