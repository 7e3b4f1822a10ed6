using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using Firebase.Analytics;

[System.Serializable]
public class AdsPriority
{
	public string m_Name;
	public int m_Count;

	public AdsPriority (string name, int count)
	{
		m_Name = name;
		m_Count = count;
	}
}

[System.Serializable]
public class AdsPriorityData
{
	public List<AdsPriority> m_Data = new List<AdsPriority> ();
}

public class AdsInitialize : MonoBehaviour
{
	public static AdsInitialize m_Instance;
	private string m_UniqueUserID = "APPLICATION_USER_ID_HERE";
	private string m_AppKey = "IRONSOURCE_APP_KEY";
	public int m_AdIndex
	{
		get{ return PlayerPrefs.GetInt ("AdIndex", 0);}
		set{
			Debug.Log ("Set index " + value);
			PlayerPrefs.SetInt ("AdIndex", value);}
	}
	public AdsPriorityData m_Data;
	string m_AdPriority
	{
		get
		{ 
#if UNITY_ANDROID
			return PlayerPrefs.GetString ("AdPriority", "{\"m_Data\":[{\"m_Name\":\"IRONSOURCE\",\"m_Count\":2},{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}");
#else
			return PlayerPrefs.GetString ("AdPriority", "{\"m_Data\":[{\"m_Name\":\"IRONSOURCE\",\"m_Count\":2},{\"m_Name\":\"CROSSPROMO\",\"m_Count\":1}]}");
#endif
		}
		set{ PlayerPrefs.SetString ("AdPriority", value); }
	}

	void Awake()
	{
		if (InitRemoteConfig.m_DataFetched)
		{
			Init (FirebaseRemoteConfig.ActivateFetched ());
		} else
		{
			InitRemoteConfig.m_OnDataFetched += Init;
		}
	}

	// Use this for initialization
	void Start ()
	{

		m_Instance = this;
		
		m_UniqueUserID = SystemInfo.deviceUniqueIdentifier;
        IronSource.Agent.setConsent(false);
		IronSource.Agent.setUserId (m_UniqueUserID);
		IronSource.Agent.init (m_AppKey, IronSourceAdUnits.REWARDED_VIDEO);
                InitEvents ();
	}

	private void Init (bool newRemoteConfigValues)
	{
#if UNITY_ANDROID
		string data = FirebaseRemoteConfig.GetValue ("AdsPriority").StringValue;
#else
		string data = FirebaseRemoteConfig.GetValue ("iOSAdsPriority").StringValue;
#endif
		Debug.Log ("Fetched ad data: " + data);
		m_Data = JsonUtility.FromJson<AdsPriorityData> (data);
		if(data != m_AdPriority)
		{
			m_AdIndex = 0;
		}
		m_AdPriority = data;
	}

	public void ShowAd(string type)
	{
		switch (type)
		{
			case "CROSSPROMO":
				FirebaseAnalytics.LogEvent ("ADS_Show_CrossPromote");
				CrossPromoteVideo.m_Instance.Play ();
				break;
			case "IRONSOURCE":
				FirebaseAnalytics.LogEvent ("ADS_Show_IronSource");
				IronSource.Agent.showRewardedVideo ("DefaultRewardedVideo");
				break;
		}
	}

	public string GetAdType ()
	{
		int sum = m_Data.m_Data.Sum (x => x.m_Count);
		List<string> types = new List<string> ();
		for (int i = 0; i < m_Data.m_Data.Count; i ++)
		{
			types.AddRange (Enumerable.Repeat (m_Data.m_Data [i].m_Name, m_Data.m_Data [i].m_Count));
		}
		return types [m_AdIndex % sum];
	}

	public bool CanShowAd(string type)
	{
		switch (type)
		{
			case "CROSSPROMO":
				bool crossPromo = CrossPromoteVideo.m_Instance.IsReady ();
				Debug.Log ("Can show cross promo " + crossPromo);
				FirebaseAnalytics.LogEvent ("ADS_CanShow_CrossPromote_" + crossPromo);
				return crossPromo;
			case "IRONSOURCE":
				bool ironSource = IronSource.Agent.isRewardedVideoAvailable();
				Debug.Log ("Can show iron source " + ironSource);
				FirebaseAnalytics.LogEvent ("ADS_CanShow_IronSource_" + ironSource);
                return ironSource;
		}
		return false;
	}

	void OnApplicationPause (bool isPaused)
	{		
		IronSource.Agent.onApplicationPause (isPaused);
	}

    void InitEvents()
    {
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        Debug.Log("add evet");
    }

    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        Debug.Log("unlock floors");
        AdsController.m_Instance.PlayUnlockAnimation();
        AdsController.m_Instance.ActivateObjects(false);
        AdsController.m_Instance.SetTimeWatched();
        Debug.Log(placement.getPlacementName() + " " + placement.getRewardName() + " " + placement.getRewardAmount());
    }
}
