// Stand-in for the IronSource ad network Unity SDK (rewarded video); not its code.
using System;

public class IronSource
{
	static IronSource agent;
	public static IronSource Agent { get { return agent ?? (agent = new IronSource()); } }

	public bool initialized;

	public void init(string appKey, params string[] adUnits) { initialized = true; }
	public void setConsent(bool consent) { }
	public void setUserId(string userId) { }
	public void onApplicationPause(bool paused) { }
	public bool isRewardedVideoAvailable() { return initialized; }

	/// <summary>
	/// No ad is played: the reward event fires at once with reward "reward" and amount 1, whereas
	/// the SDK rewards only after a watched video.
	/// </summary>
	public void showRewardedVideo(string placementName)
	{
		Console.WriteLine("ad " + placementName);
		IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement(placementName, "reward", 1));
	}
}

public static class IronSourceAdUnits
{
	public static string REWARDED_VIDEO = "rewardedvideo";
}

public static class IronSourceEvents
{
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	internal static void RewardedVideoAdRewarded(IronSourcePlacement placement) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement); }
}

public class IronSourcePlacement
{
	string placementName, rewardName;
	int rewardAmount;
	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount) { this.placementName = placementName; this.rewardName = rewardName; this.rewardAmount = rewardAmount; }
	public string getPlacementName() { return placementName; }
	public string getRewardName() { return rewardName; }
	public int getRewardAmount() { return rewardAmount; }
}
