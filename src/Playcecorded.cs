using UnityEngine;

public class Playcecorded : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Button button = GetComponent<Button>();
        // Subscribes to release events on the custom Button component on this object; the handler
        // currently does nothing.
        button.OnRelease += Button_OnRelease;
    }

    void Button_OnRelease(TouchInfo touchInfo)
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
