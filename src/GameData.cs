/*
 * Acts as a persistent singleton that holds platform flags and store feed URLs, and sets the UI
 * language at startup.
 */
using UnityEngine;
using SmartLocalization;

public class GameData : MonoBehaviour
{
    public static GameData instance;

    [Header("Platform params")]
    public bool isIosFull;
    public bool isIosLite;

    public bool isAndroidFull;
    public bool isAndroidLite;

    [Header("Store Url")]
    public string xmlURLMoreAppsIOS = "http://www.moreapps.example/moreapps/ellemex_house_ios.xml";
    public string xmlURLMoreAppsIOS_lite = "http://www.moreapps.example/moreapps/ellemex_house_iosLite.xml";

    public string iosFullVersionUrl = "itms-apps://itunes.apple.com/us/app/apple-store/idAPP_ID?mt=8";

    [Space(10)]
    public string xmlURLMoreAppsGoogle = "http://www.moreapps.example/moreapps/ellemex_house_google.xml";
    public string xmlURLMoreAppsAmazon = "http://www.moreapps.example/moreapps/ellemex_house_amazon.xml";
    public string xmlURLMoreAppsWP8 = "http://www.moreapps.example/moreapps/ellemex_house_wp8.xml";

    public string xmlURLForGrownUps = "http://moreapps.example/moreapps/ellemex_house_forparents.xml";
    public string xmlURLForGrownUpsIosLite = "http://moreapps.example/moreapps/ellemex_house_forparents.xml";
    public string xmlURLForGrownUpsAndroid = "http://moreapps.example/moreapps/ellemex_house_forparents_update2016_11_23.xml";

    public string testLanguage = string.Empty;

    /// <summary>
    /// On iOS lite builds, the iOS feed URL is replaced by its lite variant before anything reads
    /// it.
    /// </summary>
    void Awake()
    {
        // Store url
        if (isIosLite) xmlURLMoreAppsIOS = xmlURLMoreAppsIOS_lite;

        // Singltone
        if (instance == null) instance = this;
        else if (instance != this) Destroy(gameObject);
        // The object is kept across scene loads so that instance stays valid.
        DontDestroyOnLoad(gameObject);

        // Language
        var lm = LanguageManager.Instance;
        // The device culture is applied only when it is supported. A non-empty testLanguage runs
        // afterwards, so it overrides the device culture.
        SmartCultureInfo deviceCulture = lm.GetDeviceCultureIfSupported();
        if (deviceCulture != null) lm.ChangeLanguage(deviceCulture);
        if (testLanguage.Length > 0) lm.ChangeLanguage(testLanguage);
    }

    void Update()
    {
    }
}
