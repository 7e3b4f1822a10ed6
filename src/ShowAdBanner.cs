/*
 * On press, shows the side banners, records the main camera's position, disables camera movement
 * through Moving and tweens the camera over 0.6 s to a child named TargetCamera.
 */
using UnityEngine;

public class ShowAdBanner : MonoBehaviour, IClickable
{
	public Vector3 m_CamStartSlide;
	public SideBanner m_Banner;

	public void Press(TouchInfo ti)
	{
		m_Banner = FindObjectOfType<SideBanner>();
		m_Banner.ShowBanners();
		GameObject mainCamera = Camera.main.gameObject;
		m_CamStartSlide = mainCamera.transform.position;
		Moving.instance.m_CameraEnable = false;
		TweenPosition.Begin(mainCamera, 0.6f, this.transform.Find("TargetCamera").position, mainCamera.transform.position);
	}

	public void ReleaseOutside(TouchInfo ti)
	{
	}

	public void Release(TouchInfo ti)
	{
	}
}
