using UnityEngine;

/// <summary>
/// The house view: its floors, the camera panning over them, the elevator buttons and the shared
/// sound source. Floors are the areas items stand on, listed from bottom to top.
/// </summary>
public class Moving : MonoBehaviour
{
	public static Moving instance;

	public Rect[] floors = new Rect[0];
	public bool m_CameraEnable = true;
	// True while the camera glides to where it settles after a pan.
	public bool moving;
	public bool alignToFloor = true;
	// Elevator stop i is floor i; LiftasManager starts at stop 3.
	public int elevatorStop = 3;
	public AudioSource audioSource;

	internal SortUtil sort = new SortUtil();
	LiftasManager lift;
	bool panning;
	Vector3 lastPointer;
	Vector3 target;

	void Awake()
	{
		instance = this;
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		if (audioSource == null)
		{
			audioSource = gameObject.AddComponent<AudioSource>();
		}
	}

	void Start()
	{
		lift = FindObjectOfType<LiftasManager>();
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public static void PlaySound(AudioClip clip, float volume = 1)
	{
		if (instance != null && clip != null)
		{
			instance.audioSource.PlayOneShot(clip, volume);
		}
	}

	/// <summary>
	/// The floor holding pos, else the nearest one below it (the lowest floor when none is below).
	/// </summary>
	public Rect GetArea(Vector3 pos)
	{
		Rect area = floors[0];
		float best = float.MaxValue;
		for (int i = 0; i < floors.Length; i++)
		{
			Rect f = floors[i];
			if (f.yMin > pos.y)
			{
				continue;
			}
			float d = Mathf.Max(0, pos.y - f.yMax) + Mathf.Max(0, Mathf.Max(f.xMin - pos.x, pos.x - f.xMax));
			if (d < best)
			{
				best = d;
				area = f;
			}
		}
		return area;
	}

	/// <summary>
	/// The camera height that shows the floor under the view at the default zoom, with the floor's
	/// front edge at the bottom of the screen.
	/// </summary>
	public float getFloorUnderView()
	{
		return GetArea(Camera.main.transform.position).yMin + ZoomManager.defaultZoom;
	}

	/// <summary>
	/// Keeps the view inside the house after the camera size changed.
	/// </summary>
	public void Zoom()
	{
		Transform cam = Camera.main.transform;
		cam.position = Clamp(cam.position);
	}

	public void GoUp()
	{
		if (elevatorStop < 3)
		{
			elevatorStop++;
			lift.chageFloor(elevatorStop);
		}
	}

	public void GoDown()
	{
		if (elevatorStop > 0)
		{
			elevatorStop--;
			lift.chageFloor(elevatorStop);
		}
	}

	// The house spans the floors, and from the lowest floor's front edge up to one default view
	// above the top floor.
	Vector3 Clamp(Vector3 p)
	{
		if (floors.Length == 0)
		{
			return p;
		}
		Rect house = Rect.MinMaxRect(floors[0].xMin, floors[0].yMin, floors[0].xMax, floors[0].yMin);
		foreach (Rect f in floors)
		{
			house = Rect.MinMaxRect(Mathf.Min(house.xMin, f.xMin), Mathf.Min(house.yMin, f.yMin), Mathf.Max(house.xMax, f.xMax), Mathf.Max(house.yMax, f.yMin));
		}
		house.yMax += 2 * ZoomManager.defaultZoom;
		Camera cam = Camera.main;
		float h = cam.orthographicSize;
		float w = h * Screen.width / Screen.height;
		p.x = house.width > 2 * w ? Mathf.Clamp(p.x, house.xMin + w, house.xMax - w) : house.center.x;
		p.y = house.height > 2 * h ? Mathf.Clamp(p.y, house.yMin + h, house.yMax - h) : house.center.y;
		return p;
	}

	/// <summary>
	/// A press on empty space pans the view; on release it glides inside the house, onto the floor
	/// under the view while alignToFloor.
	/// </summary>
	void Update()
	{
		if (!m_CameraEnable)
		{
			panning = false;
			moving = false;
			return;
		}
		Camera cam = Camera.main;
		Vector3 pointer = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			panning = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(pointer)) == null;
			if (panning)
			{
				moving = false;
			}
			lastPointer = pointer;
		}
		if (panning && Input.GetMouseButton(0))
		{
			Vector3 d = cam.ScreenToWorldPoint(lastPointer) - cam.ScreenToWorldPoint(pointer);
			d.z = 0;
			cam.transform.position += d;
			lastPointer = pointer;
		}
		if (panning && Input.GetMouseButtonUp(0))
		{
			panning = false;
			target = cam.transform.position;
			if (alignToFloor)
			{
				target.y = getFloorUnderView();
			}
			target = Clamp(target);
			moving = true;
		}
		if (moving)
		{
			Vector3 p = cam.transform.position;
			p += (target - p) * Mathf.Min(1, 8 * Time.deltaTime);
			if ((target - p).magnitude < 0.01f)
			{
				p = target;
				moving = false;
			}
			cam.transform.position = p;
		}
	}
}
