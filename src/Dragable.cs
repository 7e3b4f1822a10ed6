using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// An item the player drags. A press takes it from its holder, it follows the pointer, and on
/// release the nearest holder that accepts it takes it; otherwise it falls to its floor.
/// </summary>
[AddComponentMenu("Project/Dragable")]
public class Dragable : MonoBehaviour
{
	public string id = string.Empty;
	public ItemTag[] tags = new ItemTag[0];
	public bool active = true;
	public bool isBox;
	public Color color = Color.white;
	public Vector3 holdpoint;
	public AudioClip dropSound;
	// Depth of the item while it is held, in front of the house.
	public float dragZ = -5f;
	// The floor it stands on.
	public Rect moveArea;

	public IHolder holder;
	public IHolder defHolder;
	public Transform defParent;
	public Character charakter;
	// A box on the item itself, and one on its parts; their contents follow the item.
	public IMoveable imoveable;
	public IMoveable imoveableChild;
	public Vector3 newPos;
	// Box position minus item position while it lies in a box.
	public Vector3 possitionInTheBox;
	public Vector3 startScale;
	// Depth band and its list, kept by SortUtil.
	public int layer;
	public List<Dragable> currentList;

	Collider2D coll;
	Box[] childBoxes;
	bool inHand;
	Vector3 grabOffset;

	/// <summary>
	/// Collider bottom relative to the item's position.
	/// </summary>
	public float bottom {
		get { return coll.bounds.min.y - transform.position.y; }
	}

	/// <summary>
	/// Collider bounds relative to the item's position.
	/// </summary>
	public Rect bounds {
		get {
			Bounds b = coll.bounds;
			Vector3 p = transform.position;
			return Rect.MinMaxRect(b.min.x - p.x, b.min.y - p.y, b.max.x - p.x, b.max.y - p.y);
		}
	}

	void Awake()
	{
		coll = GetComponent<Collider2D>();
		startScale = transform.localScale;
		defParent = transform.parent;
		if (charakter == null) {
			charakter = GetComponent<Character>();
		}
		Box box = GetComponent<Box>();
		if (box != null) {
			imoveable = box;
			isBox = true;
		}
		List<Box> parts = new List<Box>();
		foreach (Box b in GetComponentsInChildren<Box>()) {
			if (b.gameObject != gameObject) {
				parts.Add(b);
			}
		}
		childBoxes = parts.ToArray();
		if (childBoxes.Length > 0) {
			imoveableChild = childBoxes[0];
		}
	}

	// Holders claim their items in Awake or Start; an item left free stands on its floor.
	IEnumerator Start()
	{
		yield return null;
		if (holder == null && !inHand) {
			Fall(false);
		}
	}

	void OnMouseDown()
	{
		if (!active) {
			return;
		}
		inHand = true;
		iTween.Stop(gameObject);
		if (holder != null) {
			if (transform.parent == holder.GetGameObject().transform) {
				transform.parent = defParent;
			}
			holder.Remove(this);
			holder = null;
		}
		if (Moving.instance != null) {
			Moving.instance.sort.removeFromList(this);
		}
		transform.rotation = Quaternion.identity;
		transform.localScale = startScale;
		grabOffset = transform.position - Pointer();
		SendMessage("InHand", true, SendMessageOptions.DontRequireReceiver);
		Follow();
	}

	void OnMouseDrag()
	{
		if (!inHand) {
			return;
		}
		Follow();
		Bounds b = coll.bounds;
		foreach (Collider2D c in Overlapping(b.min, b.max)) {
			foreach (IHolder h in c.GetComponents<IHolder>()) {
				if (h.CompareTag(tags, id, c)) {
					h.Activate(c, this);
				}
			}
			foreach (TrigerArea t in c.GetComponents<TrigerArea>()) {
				t.Activate(id);
			}
		}
	}

	/// <summary>
	/// Holders the item overlaps come first, nearest centre first; then holders that need no
	/// overlap (boxes) lying under its bottom point, above its floor, nearest first.
	/// </summary>
	void OnMouseUp()
	{
		if (!inHand) {
			return;
		}
		inHand = false;
		SendMessage("InHand", false, SendMessageOptions.DontRequireReceiver);
		Bounds b = coll.bounds;
		Vector3 foot = Foot();
		Rect area = Floor(foot);
		List<Collider2D> found = new List<Collider2D>();
		List<float> dist = new List<float>();
		foreach (Collider2D c in Overlapping(b.min, b.max)) {
			Vector3 d = c.bounds.center - b.center;
			found.Add(c);
			dist.Add(new Vector2(d.x, d.y).magnitude);
		}
		foreach (Collider2D c in Overlapping(new Vector2(foot.x, Mathf.Min(area.yMin, foot.y)), foot)) {
			if (!found.Contains(c)) {
				found.Add(c);
				dist.Add(1000 + foot.y - c.bounds.max.y);
			}
		}
		while (found.Count > 0) {
			int i = dist.IndexOf(Mathf.Min(dist.ToArray()));
			Collider2D c = found[i];
			bool overlaps = dist[i] < 1000;
			found.RemoveAt(i);
			dist.RemoveAt(i);
			foreach (IHolder h in c.GetComponents<IHolder>()) {
				if ((overlaps || !h.NeedOverlap()) && h.CompareTag(tags, id, c)) {
					// The bottom point is kept within the holder's collider.
					Vector3 point = transform.position;
					point.y += Mathf.Clamp(foot.y, c.bounds.min.y, c.bounds.max.y) - foot.y;
					if (h.Add(this, point)) {
						holder = h;
						return;
					}
				}
			}
		}
		Fall(true);
	}

	/// <summary>
	/// iTween calls this each frame of a drop.
	/// </summary>
	void Droping()
	{
		newPos = transform.position;
		MoveNested();
	}

	// Holders also move the item with tweens of their own; what it carries follows.
	void LateUpdate()
	{
		if (!inHand && transform.position != newPos) {
			newPos = transform.position;
			MoveNested();
		}
	}

	public void SetFloor(Rect floor)
	{
		moveArea = floor;
		if (imoveable != null) {
			imoveable.SetFloor(floor);
		}
		foreach (Box b in childBoxes) {
			b.SetFloor(floor);
		}
	}

	/// <summary>
	/// Plays the clip, or the item's own drop sound when it is null.
	/// </summary>
	public void MakeDropSound(AudioClip clip)
	{
		Moving.PlaySound(clip != null ? clip : dropSound);
	}

	Vector3 Pointer()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	Vector3 Foot()
	{
		Bounds b = coll.bounds;
		return new Vector3(b.center.x, b.min.y, transform.position.z);
	}

	Rect Floor(Vector3 foot)
	{
		return Moving.instance != null ? Moving.instance.GetArea(foot) : moveArea;
	}

	void Follow()
	{
		Vector3 p = Pointer() + grabOffset;
		p.z = dragZ;
		transform.position = p;
		newPos = p;
		MoveNested();
	}

	void MoveNested()
	{
		if (imoveable != null) {
			imoveable.Move();
		}
		foreach (Box b in childBoxes) {
			b.Move();
		}
	}

	/// <summary>
	/// Colliders in the area, leaving out this item's own and those of what it carries.
	/// </summary>
	List<Collider2D> Overlapping(Vector2 a, Vector2 b)
	{
		List<Collider2D> list = new List<Collider2D>();
		foreach (Collider2D c in Physics2D.OverlapAreaAll(a, b)) {
			if (!Carries(c.transform)) {
				list.Add(c);
			}
		}
		return list;
	}

	/// <summary>
	/// True for this item, its parts, and the items in its boxes at any depth.
	/// </summary>
	bool Carries(Transform t)
	{
		while (t != null) {
			if (t == transform || t.IsChildOf(transform)) {
				return true;
			}
			Dragable d = t.GetComponentInParent<Dragable>();
			if (d == null || d.holder == null) {
				return false;
			}
			t = d.holder.GetGameObject().transform;
		}
		return false;
	}

	/// <summary>
	/// Drops straight onto its floor area (clamped into it), then takes the depth of its band.
	/// </summary>
	void Fall(bool animate)
	{
		Vector3 foot = Foot();
		moveArea = Floor(foot);
		Vector3 p = transform.position;
		p.x = Mathf.Clamp(p.x, moveArea.xMin, moveArea.xMax);
		p.y += Mathf.Clamp(foot.y, moveArea.yMin, moveArea.yMax) - foot.y;
		float d = (p - transform.position).magnitude;
		if (animate && d > 0.01f) {
			iTween.MoveTo(gameObject, iTween.Hash("position", p, "time", Mathf.Max(0.3f, Mathf.Sqrt(d) / 6), "easetype", iTween.EaseType.easeInQuad, "onupdate", "Droping", "oncomplete", "Landed"));
			return;
		}
		transform.position = p;
		Settle();
	}

	void Landed()
	{
		Settle();
		MakeDropSound(null);
	}

	void Settle()
	{
		newPos = transform.position;
		if (Moving.instance != null) {
			Moving.instance.sort.setChild(this, transform.position);
		}
		MoveNested();
	}
}
