using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Firebase.RemoteConfig;
using Firebase.Analytics;

public class AdsController : MonoBehaviour
{

    public bool m_Amazon;
    public static AdsController m_Instance;
    public DateTime m_TimeWatched;
    public GameObject m_AnimationObject;
    public GameObject m_LockAnimationObject;
    public GameObject m_TimerObject;
    public Text m_Timer;
    public List<GameObject> m_ObjectsToDeactivate = new List<GameObject>();
    bool m_Activated = true;
    public MoveBanner[] m_UnlockFloorButtons;
    public MoveBanner[] m_UnlockAllButtons;

    public List<GameObject> m_AdsButtons = new List<GameObject>();
	public List<GameObject> m_AvailableObjects = new List<GameObject>();
	public List<GameObject> m_UnavailableObjects = new List<GameObject>();

	int m_UnlockedWithAdsTime = 20;
    void Start()
    {
        if (m_Instance == null)
            m_Instance = this;

        if (IsUnlockedWithAds())
        {
            ActivateObjects(false);
        }

        if (m_Amazon)
        {
            EnableAds(false);
        }
        else
        {
            if(InitRemoteConfig.m_DataFetched)
            {
                CheckCountryForAds (true);
                UpdateMaxTimer(true);
            }
            else
            {
                InitRemoteConfig.m_OnDataFetched += CheckCountryForAds;
                InitRemoteConfig.m_OnDataFetched += UpdateMaxTimer;
            }
        }

        LoadTimer();
		CheckAvailableObjects();
    }

    public bool IsUnlockedWithAds()
    {
        return (DateTime.Now - m_TimeWatched).TotalMinutes < m_UnlockedWithAdsTime;
    }

    public void EnableObjects()
    {
        ActivateObjects(true);
        m_LockAnimationObject.SetActive(false);
    }



    void EnableAds(bool value)
    {
        for (int i = 0; i < m_AdsButtons.Count; i++)
        {
            if (m_AdsButtons[i] != null)
            {
                m_AdsButtons[i].SetActive(value);
            }
        }
    }



    public void ActivateObjects(bool value)
    {
        m_Activated = value;
        for (int i = 0; i < m_ObjectsToDeactivate.Count; i++)
        {
            if (m_ObjectsToDeactivate[i] != null)
                m_ObjectsToDeactivate[i].SetActive(value);
            if (value)
            {
                if (m_ObjectsToDeactivate[i] != null)
                    foreach (Transform trans in m_ObjectsToDeactivate[i].transform)
                    {
                        if (trans != null && trans.GetComponent<MoveBanner>())
                        {
                            trans.GetComponent<MoveBanner>().Update();
                        }
                    }
            }
        }

        m_TimerObject.SetActive(!value);
    }

    public void PlayUnlockAnimation()
    {
        m_AnimationObject.SetActive(true);
    }

    public void PlayLockAnimation()
    {
        m_Activated = true;
        m_LockAnimationObject.SetActive(true);
    }

    public void SetTimeWatched()
    {
        m_TimeWatched = DateTime.Now;
        PlayerPrefs.SetString("AdsTimer", m_TimeWatched.ToString());
    }

    void Update()
    {
        if (IsUnlockedWithAds())
        {
            if (m_Activated)
            {
                ActivateObjects(false);
            }
        }
        else
        {
            if (!m_Activated)
            {
				CheckAvailableObjects();
                m_TimerObject.SetActive(false);
                PlayLockAnimation();
            }
        }


        if (m_Timer != null && m_Timer.IsActive())
        {
            TimeSpan time = DateTime.Now - m_TimeWatched;
            time = new TimeSpan(0, m_UnlockedWithAdsTime, 0) - time;
            m_Timer.text = ((int)time.TotalMinutes).ToString("00") + ":" + time.Seconds.ToString("00");
        }
    }



    void LoadTimer()
    {
        if (PlayerPrefs.HasKey("AdsTimer"))
            m_TimeWatched = DateTime.Parse(PlayerPrefs.GetString("AdsTimer"));
        else
            m_TimeWatched = new DateTime(2000, 1, 1);
    }

	public void CheckAvailableObjects()
	{
		bool internetAccess = Application.internetReachability != NetworkReachability.NotReachable;

		foreach (GameObject go in m_AvailableObjects)
		{
			if(go != null)
				go.SetActive(internetAccess);
		}

		foreach (GameObject go in m_UnavailableObjects)
		{
			if(go != null)
				go.SetActive(!internetAccess);
		}
	}

	public void CheckCountryForAds(bool newData)
    {
#if UNITY_ANDROID
        bool canWatchAds = FirebaseRemoteConfig.GetValue("CanWatchAds").BooleanValue;
#else
		bool canWatchAds = FirebaseRemoteConfig.GetValue("iOSCanWatchAds").BooleanValue;
#endif

        Debug.Log("Can watch ads: " + canWatchAds);

        EnableAds(canWatchAds);

        FirebaseAnalytics.SetUserProperty("CanSeeAds", canWatchAds.ToString());
    }

    public void UpdateMaxTimer(bool newData)
    {
#if UNITY_ANDROID
        m_UnlockedWithAdsTime = (int)FirebaseRemoteConfig.GetValue("CrossPromoteUnlockTime").LongValue;
#else
		m_UnlockedWithAdsTime = (int)FirebaseRemoteConfig.GetValue("iOSCrossPromoteUnlockTime").LongValue;
#endif
        Debug.Log("ADS received value " + m_UnlockedWithAdsTime);
    }
}
