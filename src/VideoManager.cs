/*
 * Has public handlers for video ad events (ad start and end, video start, quartiles, midpoint,
 * end) that take a placement id, plus PlayVideo and Start; every body is empty, so calls do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoManager : MonoBehaviour
{
    public void PlayVideo()
    {
    }

    public void adEnded(int placementId)
    {
    }

    public void adStarted(int placementId)
    {
    }

    public void allAdsEnded(int placementId)
    {
    }

    public void videoEnded(int placementId)
    {
    }

    public void videoReachedFirstQuartile(int placementId)
    {
    }

    public void videoReachedMidpoint(int placementId)
    {
    }

    public void videoReachedThirdQuartile(int placementId)
    {
    }

    public void videoStarted(int placementId)
    {
    }

    private void Start()
    {
    }
}
