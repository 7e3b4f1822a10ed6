using UnityEngine;

//Optimize Camera Size to any Display 
 
public class CameraSetup : MonoBehaviour
{
        //Set Target Size, Pixels or Points, eg iPhone 320x480 pixels, iPhone4 640x960  
        public float TARGET_WIDTH = 320.0f;
        public float TARGET_HEIGHT = 480.0f;
        //Default Pixels to Units on iPhone4 is 50 
        public float PIXELS_TO_UNITS = 50.0f;
 
        private float scrw;
        private float scrh;
 
        public GameObject[] toUpdate;
    Camera thisCamera;
 
        void Resize ()
        {
                //Get Orthographic Camera, and set Screen to Full 
                Screen.fullScreen = true;
                thisCamera = transform.GetComponent<Camera>();
 
                //Save old sizes
                scrw = Screen.width;
                scrh = Screen.height;
 
                //SET NEW SIZE 
                float width = TARGET_WIDTH;
                float height = TARGET_HEIGHT;
 
                //Get ratio to chose Sizing Method 
                float ratio = width / height;
                // Example: 320x480 gives a ratio of 0.667. A 1080x1920 screen gives a scale of
                // 0.5625, so DiffMulti is about 1.185 and the size is 4.8 * 1.185, about 5.69.
                float scale = scrw / scrh;
 
                //If Width is > Height,  Height is used. Height is > Width, Width is used  
                if(scale >= ratio)
                {
                        // Screens at least as wide as the target keep the full target height: 480
                        // / 2 / 50 = 4.8 units.
                        thisCamera.orthographicSize = ((height / 2.0f) / PIXELS_TO_UNITS);
                }
                else
                {
                        //Calculate extra scaling multiplier
                        float DiffMulti = (ratio / scale);
                        // Narrower screens get a larger size so the full target width still fits.
                        thisCamera.orthographicSize = (((height / 2.0f) / PIXELS_TO_UNITS)) * DiffMulti;
                }

        // Align components are resized after the camera size is set, and null entries are skipped.
        for (int i = 0; i < toUpdate.Length; i++)
        {
            if (toUpdate[i] != null)
            {

                Align align = toUpdate[i].GetComponent<Align>();
                if (align)
                {
                    align.Resize();
                }
            }

        }


        }
 
        // Update is called once per frame
        void Update ()
        {
                 // scrw and scrh start at 0, so the first frame always resizes.
                 if((scrw != Screen.width) || (scrh != Screen.height))
                {
                        Resize();
                }
        }
    void OnGUI()
    {
    }
}
