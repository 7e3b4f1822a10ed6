/*
 * Click target that logs a line and starts the linked washer when a press is released.
 */
using UnityEngine;

public class WasherButton : MonoBehaviour, IClickable
{

    public LoundryWasher lw;

    void Start()
    {
    
    }


    void Update()
    {

    }




    public void Press(TouchInfo ti)
    {
        
    }


    public void Release(TouchInfo ti)
    {
        print("Start>>");
        lw.StartWasher();
    }

    public void ReleaseOutside(TouchInfo ti)
    {
       
    }
}
