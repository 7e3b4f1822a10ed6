/*
 * Sets Remote Config defaults and starts an asynchronous fetch. When the fetch task ends, it
 * activates the fetched values on the main thread and raises m_OnDataFetched once, passing whether
 * new values were activated.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Events;

public class InitRemoteConfig : MonoBehaviour
{
    /// <summary>
    /// Listeners must subscribe before the fetch finishes; Update invokes the delegate once and
    /// then clears it.
    /// </summary>
    public static UnityAction<bool> m_OnDataFetched;
    public const string SIDE_BANNER_VERSION = "SideBanerVersion";
    public const string MORE_APPS_VERSION = "MoreAppsVersion";
    public const string MORE_APPS_ICON_VERSION = "MoreAppsIconVersion";
    public const string CROSS_PROMO_VERSION = "CrossPromoteVersion";
    public const string CROSS_PROMO_UNLOCK_TIME = "CrossPromoteUnlockTime";
    public const string ADS_PRIORITY = "AdsPriority";
    public const string CAN_WATCH_ADS = "CanWatchAds";
    public const string PUSH_NOTIFICATION_VERSION = "PushNotificationVesion";
    public const string XMAS = "ActivateXmasEvent";
    public static bool m_DataFetched = false;


    void Start()
    {
        Init();
    }

    void Update()
    {
        // FetchComplete runs as a task continuation, so it only sets this flag and Update does the
        // Firebase and listener work. The flag is set whether the fetch succeeded or failed.
        if (m_DataFetched)
        {
            bool isNewDataAvailable = FirebaseRemoteConfig.ActivateFetched();
            if (m_OnDataFetched != null)
            {
                m_OnDataFetched(isNewDataAvailable);
            }
            m_OnDataFetched = null;
            // Disabling the component stops Update, so activation and the callback happen only
            // once.
            enabled = false;
        }
    }

    private void Init()
    {
        Dictionary<string, System.Object> defaults = new Dictionary<string, System.Object>();
        // Keys must match the names the readers use. A version default of 0 reads back as "0",
        // equal to the cached default used in the Init methods.
        defaults.Add(XMAS, 0);
        defaults.Add(PUSH_NOTIFICATION_VERSION, 0);
        defaults.Add(SIDE_BANNER_VERSION, 0);
        defaults.Add(MORE_APPS_VERSION, 0);
        defaults.Add(MORE_APPS_ICON_VERSION, 0);
        defaults.Add(CROSS_PROMO_VERSION, 0);
        defaults.Add(CROSS_PROMO_UNLOCK_TIME, 20);
        defaults.Add(CAN_WATCH_ADS, false);
        defaults.Add(ADS_PRIORITY,
                     "{\"m_Data\":[{\"m_Name\":\"IRONSOURCE\",\"m_Count\":2},{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}"
        );
        FirebaseRemoteConfig.SetDefaults(defaults);
        Task fetchTask = FirebaseRemoteConfig.FetchAsync();
        fetchTask.ContinueWith(FetchComplete);
    }

    void FetchComplete(Task fetchTask)
    {
        m_DataFetched = true;
        Debug.Log("data fetched");
    }

}
