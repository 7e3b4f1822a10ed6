using UnityEngine;

public class MoveBanner : MonoBehaviour {
    public Camera maincamera;
    public Vector2 offset;

    public bool updateX = true;
    public bool updateY = true;
	void Start () {

        maincamera = GameObject.Find("Main Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	public void Update () {
        // updateX takes precedence over updateY. The banner is placed at offset plus the camera
        // position; for example, offset x 5 with camera x 2 gives x 7.
        if (updateX)
        {
            this.transform.position = new Vector3(offset.x + maincamera.transform.position.x, offset.y + maincamera.transform.position.y, this.transform.position.z);
        }
        else if (updateY)
        {
            this.transform.position = new Vector3(offset.x, offset.y + maincamera.transform.position.y, this.transform.position.z);
        }
        else
        {
            this.transform.position = new Vector3(offset.x, offset.y, this.transform.position.z);
        }
	
	}
}
