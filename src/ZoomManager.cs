/*
 * Toggles the camera zoom with a 1.5 second tween. When zoomOut is true, OnClick targets the floor
 * under view and Zoom tweens to defaultZoom. Otherwise it keeps the camera's y, stops Moving and
 * tweens to 15. Zoom flips zoomOut and also moves the camera to x 11. changeZoom applies each step
 * and calls Moving.Zoom.
 */
using UnityEngine;

public class ZoomManager : MonoBehaviour
{
	public static float defaultZoom = 3.2f;

	public Camera zoomCamera;
	Moving moving;
	public GameObject over;
	
	public 	bool zoomOut=false;
	
	public  float zoomScale=1.0f;

    
	// Use this for initialization
	void Start ()
	{
		moving = FindObjectOfType<Moving>();
	}
	
	public void OnClick ()
	{
		float destinationY=-1;
		
		if(zoomOut)
		{
			destinationY=moving.getFloorUnderView();
		}
		else
		{
			
			 destinationY=zoomCamera.transform.position.y;
			
			
			moving.moving=false;
		}
		Zoom(zoomOut, destinationY);
	}


	public void Zoom(bool toZoomOut, float destY)
	{
		
	    float endvalue;


        if (toZoomOut)
        {
            endvalue = defaultZoom;
        }
        else
        {
            endvalue = 15f;
        }

        zoomOut =!zoomOut;
        over.SetActive(!toZoomOut);
        // zoomOut has already flipped here, so alignToFloor becomes true after a tween to
        // defaultZoom.
        moving.alignToFloor =! zoomOut;

        // Stopping the named tween first keeps a click during a zoom from running two size tweens
        // at once.
        iTween.StopByName("changingOrthographicSize");
        iTween.ValueTo(gameObject, iTween.Hash("name", "changingOrthographicSize", "from", zoomCamera.orthographicSize, "to", endvalue, "time", 1.5f, "onupdate", "changeZoom", "easetype", iTween.EaseType.easeInOutCubic));
        iTween.MoveTo(zoomCamera.gameObject,new Vector3(11,destY,zoomCamera.transform.position.z),1.5f);

    }
	
   void changeZoom(float size)
	{
			zoomCamera.orthographicSize = size;
        moving.Zoom();
	}
    

    
}
