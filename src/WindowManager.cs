/*
 * On each Escape key press, closes at most one window, checked in priority order. The order is an
 * active KidLock, the more-apps panel if its x is above -1, a showing rate-and-review window, the
 * start scene, then the setup scene. Unassigned references are skipped, and end stops later checks
 * once one has acted.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour {

    public KidLock kd;
    public RateAndReview rw;
	public Transform moreapps;
    public StartScene starts;
    public SetupScene setup;

    void Start () {
	
	}
	

	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool end=false;

            if (kd!=null)
            {
                if (kd.isActiveAndEnabled && end == false)
                {
                    kd.Close();
                    end = true;
                }
            }

            if (moreapps != null && end == false)
            {
                if (moreapps.position.x > -1)
                {
                    moreapps.GetComponent<HideWindow>().Hide();
                    end = true;
                }
            }

            if (rw != null && end == false)
            {
                if (rw.isShowing())
                {
                    rw.CloseWindows();
                    end = true;
                }
            }


            // starts acts whenever it is assigned, so setup is reached only when starts is null.
            if (starts!=null && end==false)
            {
                starts.CloseWindows();
                end = true;
            }

            if (setup != null && end == false)
            {
                setup.Close();
                end = true;
            }

        }

    }
}
