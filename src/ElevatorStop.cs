/*
 * Drives one elevator stop's pair of doors. Awake finds the doors by child name and records their
 * starting positions. Open slides them 1.97 units apart and 0.5 toward the camera over 1.5 s, and
 * Close returns them over 0.5 s. The isOpen flag turns a repeated Open or Close into a no-op.
 */
using UnityEngine;

public class ElevatorStop : MonoBehaviour, IClickable
{
    GameObject doorL, doorR;
    Vector3 defPosition;
    Collider2D floorColl;

    Box box;

    public bool isOpen;
    Vector3 defPositionDR;
    Vector3 defPositionDL;

    public AudioClip audio_beep;

    void Awake()
    {
        defPosition = transform.position;
		doorL = transform.Find ("liftas_durys_L").gameObject;
		doorR = transform.Find ("liftas_durys_R").gameObject;

        defPositionDR = doorR.transform.localPosition;
        defPositionDL = doorL.transform.localPosition;
	}

    public void Press(TouchInfo ti)
    {
    }

    public void Open()
    {
        if (isOpen) return;

        isOpen = true;

        // Any running door tween is stopped first, so an Open during a Close starts cleanly from
        // the doors' current spot.
        iTween.Stop(doorL);
        iTween.Stop(doorR);

        iTween.MoveTo(doorL, defPosition + new Vector3(-1.97f, 0, -0.5f), 1.5f);
        iTween.MoveTo(doorR, defPosition + new Vector3(1.97f, 0, -0.5f), 1.5f);
    }

    public void Close()
    {
        if (!isOpen) return;

        isOpen = false;

        iTween.Stop(doorL);
        iTween.Stop(doorR);

        // The closed position is rebuilt from the stop's position plus each door's recorded local
        // offset.
        iTween.MoveTo(doorL, defPosition + defPositionDL, 0.5f);
        iTween.MoveTo(doorR, defPosition + defPositionDR, 0.5f);
    }

    public void Release(TouchInfo ti)
    {
    }

    public void ReleaseOutside(TouchInfo ti)
    {
    }
}
