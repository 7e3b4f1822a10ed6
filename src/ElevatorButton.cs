/*
 * Acts as a press-and-release elevator control. Press shrinks the parent sprite to 90%. Release
 * restores its size, plays the sound and sends the parent Moving up or down according to goUp.
 * Releasing outside only restores the size.
 */
using UnityEngine;

public class ElevatorButton : MonoBehaviour, IClickable {
	private Moving moving;
	public bool goUp = true;
	private SpriteRenderer render;
	private AudioSource sourse;
	// Use this for initialization
	void Start () {
		sourse = GetComponent<AudioSource>();
		moving = GetComponentInParent<Moving>();
		render = GetComponentInParent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Press(TouchInfo ti) {
		render.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
	}

	public void Release(TouchInfo ti) {
		render.transform.localScale = new Vector3 (1f, 1f, 1f);
		sourse.Play ();
		if (goUp) {
			moving.GoUp ();
		} else {
			moving.GoDown ();
		}
	}

	public void ReleaseOutside(TouchInfo ti) {
		render.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
}
