/*
 * Moves the object horizontally back and forth. While forward is true it travels in negative x at
 * speed units per second. It turns and mirrors its scale when its local x passes MaxX or MinX.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    public float MinX;
    public float MaxX = 1;
    public float speed = 1;
    public bool forward = true;
    // Use this for initialization
    void Start() {
        transform.localScale = new Vector3(forward ? 1 : -1, 1, 1);
    }

    // Update is called once per frame
    void Update() {
        // Movement is applied in world space, but the bounds are checked against the local
        // position.
        transform.position += new Vector3(speed * Time.deltaTime * (forward ? -1 : 1 ), 0, 0);

        if (transform.localPosition.x > MaxX)
        {
            forward = true;
            transform.localScale = new Vector3(1, 1, 1);
        }

        if (transform.localPosition.x < MinX)
        {
            forward = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}
