/*
 * On release, if a rewarded video or a cross-promo video is ready, this refreshes the online-only
 * objects, restarts the KidLock and points it at this button. AccessGranted plays the type from
 * the weighted rotation, or else the first showable type in priority order.
 */
using UnityEngine;

public class AdsButton : MonoBehaviour, ILockable {

	public KidLock m_KidLock;

    void Start()
    {
        Button button = GetComponent<Button>();
        button.OnRelease += ShowAd;

    }

	public void AccessDenied()
	{
		print("AccessDenied");
	}

	public void AccessGranted()
	{
		CrossPromoteVideo.m_Instance.SetFinishAction(()=>{
			AdsController.m_Instance.PlayUnlockAnimation();
			AdsController.m_Instance.ActivateObjects(false);
			AdsController.m_Instance.SetTimeWatched();
		});

		string type = AdsInitialize.m_Instance.GetAdType();
		if(AdsInitialize.m_Instance.CanShowAd(type))
		{
			AdsInitialize.m_Instance.ShowAd(type);
			// Only a show from the rotation advances the persisted index. A fallback show leaves
			// it unchanged, so the same slot is tried again next time.
			AdsInitialize.m_Instance.m_AdIndex ++;
		}
		else
		{
			for(int i = 0; i < AdsInitialize.m_Instance.m_Data.m_Data.Count; i ++)
			{
				string typeName = AdsInitialize.m_Instance.m_Data.m_Data[i].m_Name;
				if(AdsInitialize.m_Instance.CanShowAd(typeName))
				{
					AdsInitialize.m_Instance.ShowAd(typeName);
					break;
				}
			}
		}
	}

    public void ShowAd(TouchInfo touchInfo)
    {
		if(!IronSource.Agent.isRewardedVideoAvailable() && !CrossPromoteVideo.m_Instance.IsReady())
			return;
		AdsController.m_Instance.CheckAvailableObjects();
		m_KidLock.gameObject.SetActive (false);
		m_KidLock.gameObject.SetActive (true);
		m_KidLock.activeILockEnabler = this;
    }
}
