/*
 * A container that takes Dragable items and animates them into place. Add checks tags and
 * capacity, lists the item, gets a landing point inside inwardBox from GetPlacePosition and tweens
 * the item along a two-point path. When the tween ends, CompleteDropBox raises OnItemDroped, plays
 * the drop sound and calls Move. Each item stores its offset from the box, so Move can re-seat the
 * contents whenever the box moves. List order sets depth: index i sits at box z minus step*(i+1).
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Box")]
public class Box: MonoBehaviour, IMoveable, IHolder
{
	/// <summary>
	/// The placement area, as an offset from the box position. Depth is the rim height above its
	/// top that a dropped item's path must clear.
	/// </summary>
	public Rect inwardBox = new Rect();
	public List<Transform> list = new List<Transform>();
	public bool _active = true;
	public int maxItems= 10;
	public float step = 0.001f;
	public string acceptId;
	public string boxid = string.Empty;
	public Collider2D dropZone;
	Collider2D[] coll;
	public float depth;
	[Tooltip("Tagai kurie yra privalomi")]
	public ItemTag[] acceptTags;
	public bool AllowOverrideDrop = false;
	public bool ornizeByX = false;
	public bool rotateItemsOnMove = false;
	public bool changeParent = false;
	public AudioClip dropInSound;
	public bool fixedPosition = false;
	
	internal Vector3 itemDestinationRotation;
	internal Vector3 itemDestinationCorection =  new Vector3(0,0,0);
	internal Vector3 destinationRotation;
	internal Vector3 destinationScale;
	
	public event ItemMoved OnItemStartDroping;
	public event ItemMoved OnItemDroped;
	public event ItemMoved OnItemRemoved;
	
	
	void Awake ()
	{
		destinationRotation = new Vector3(0, 0, 0);
		destinationScale = transform.localScale;
		coll = gameObject.GetComponents<Collider2D>();
		if(dropZone==null){
			dropZone = coll[0];
		}
		// Nulls are removed first because later passes, such as Move, call GetComponent on every
		// entry without a null check.
		while(list.IndexOf(null) > -1){
			list.Remove( list[ list.IndexOf(null)] );
		}
		if (ornizeByX && list.Count > 1) {
			list.Sort(CompareX);
		}
		for(int i=0;i<list.Count;i++) {
			if(list[i] != null){
				Dragable d = list[i].GetComponent<Dragable>();
				// With step 0.001 and box z 5, the first item goes to z 4.999 and the second to
				// 4.998.
				d.transform.position = new Vector3(d.transform.position.x,d.transform.position.y,transform.position.z - (step * (i+1)));
				d.newPos = d.transform.position;
				// The offset is box minus item, so Move rebuilds the item position as the box
				// position minus this value.
				d.possitionInTheBox = transform.position - d.transform.position;
				d.holder = this;
			}
		}
		Dragable boxItem = gameObject.GetComponent<Dragable>();
		if(boxItem!=null){
			boxid = boxItem.id;
		}
	}
	
	int CompareX(Transform itemA, Transform itemB) {
		float xA = itemA.localPosition.x;
		float xB = itemB.localPosition.x;
		
		if (xA > xB) {
			return 1;
		} else {
			if (xA < xB) {
				return -1;
			}
		}
		return 0;
	}
	// Use this for initialization
	void Start ()
	{
		for (int i=0; i<list.Count; i++) {
			if(list[i] != null){
				Dragable d = list[i].GetComponent<Dragable> ();
				// This reads transform.parent.parent, so the box must sit at least two levels deep
				// in the hierarchy.
				d.defParent = transform.parent.parent;
				d.defHolder = this;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public bool Add (Dragable dragable, Vector3 destinationPoint)
	{
		if (!TagUtil.check(acceptTags, dragable.tags)) {
			return false;
		}
		if (list.Count >= maxItems) {
			return false;
		}
		// The item is listed before any movement. With AllowOverrideDrop it is listed but neither
		// reparented nor tweened.
		list.Add (dragable.transform);
		if (AllowOverrideDrop) {
			return true;
		}
		if (changeParent) {
			dragable.transform.parent = transform;
		}
		float dropHeight = Mathf.Abs(destinationPoint.y - dragable.transform.position.y);
		// A 9-unit fall gives sqrt(9)/6 = 0.5 s. Falls under about 3.24 units come out below 0.3 s
		// and are raised to 0.3 by the clamp below.
		float time = Mathf.Sqrt (dropHeight) / 6;

		itemDestinationRotation = destinationRotation;
		bool vertOnShelf = TagUtil.hasTag(ItemTag.shelf,acceptTags) && TagUtil.hasTag(ItemTag.rotateVerticalOnShelf,dragable.tags);
		// Rotated placement applies when both the box and the item carry rotateVertical, or when
		// the box accepts shelf and the item carries rotateVerticalOnShelf.
		if ((TagUtil.hasTag (ItemTag.rotateVertical, acceptTags) && TagUtil.hasTag (ItemTag.rotateVertical, dragable.tags)) || vertOnShelf) {
			destinationPoint = GetPlacePosition (dragable, destinationPoint, true);
			itemDestinationRotation = new Vector3 (0, 0, -90);
		} else {
			destinationPoint = GetPlacePosition (dragable, destinationPoint);

		}
		if(fixedPosition){
			destinationPoint.x = transform.position.x +inwardBox.x;
			destinationPoint.y = transform.position.y +inwardBox.y;
		}
		itemDestinationRotation.z += transform.rotation.eulerAngles.z;
		
		if(changeParent){
			destinationPoint += dragable.holdpoint;
		}
		if (time < 0.3f || float.IsNaN(time)) {
			time = 0.3f;
			
		}
		dragable.possitionInTheBox = transform.position - destinationPoint;
		
		Vector3[] path = new Vector3[2];
		
		Vector3 dropSpot = destinationPoint - dragable.transform.position;
		dropSpot *= 0.5f;
		
		// When the item starts below the rim, the middle point is raised so that the item's bottom
		// clears destination y plus depth. Time is then recomputed from the two path legs: legs of
		// 1 and 3 give sqrt(4)/6 ≈ 0.33 s, and no 0.3 minimum is applied here.
		if (dragable.transform.position.y < destinationPoint.y + depth && depth > 0) {
			dropSpot += dragable.transform.position;
			dropSpot.y = (destinationPoint.y + depth) - dragable.bottom;
			dropSpot.z = destinationPoint.z - 0.001f;
			time = (dragable.transform.position - dropSpot) .magnitude;
			time += (destinationPoint - dropSpot).magnitude;
			time = Mathf.Sqrt (time) / 6;
			
		} else {
			// Otherwise the middle point is pushed further along x: moving from x 0 to x 2, half
			// is 1, plus 0.4 gives 1.4.
			dropSpot += dragable.transform.position + new Vector3 (dropSpot.x * 0.4f, 0, 0);
			dropSpot.z = destinationPoint.z - 0.001f;
		}
		destinationPoint += itemDestinationCorection;
		dropSpot += itemDestinationCorection;
		
		path = new Vector3[]{
			dropSpot,
			destinationPoint
		};
		
		// The item keeps its x and y but jumps just ahead of the destination z, so it draws in
		// front of the contents during the tween.
		dropSpot = dragable.transform.position;
		dropSpot.z = destinationPoint.z - 0.001f;
		dragable.transform.position = dropSpot;
		dragable.newPos = dropSpot;
		// Onupdate goes to the item itself, since no onupdatetarget is given. Oncomplete runs
		// CompleteDropBox on this box with the item as its parameter.
		iTween.MoveTo (dragable.gameObject, iTween.Hash (new object[] {
			"x", destinationPoint.x,
			"y", destinationPoint.y,
			"z", destinationPoint.z,
			"path",path,
			"time",time,
			"easetype", iTween.EaseType.easeInQuad,
			"onupdate" , "Droping",
			"oncomplete" , "CompleteDropBox",
			"oncompleteparams" , dragable,
			"oncompletetarget" , gameObject

		}));
		
		iTween.RotateTo (dragable.gameObject, itemDestinationRotation, time);
		iTween.ScaleTo(dragable.gameObject, new Vector3(destinationScale.x * dragable.startScale.x, destinationScale.y * dragable.startScale.y, destinationScale.z * dragable.startScale.z),time);
		
		if (OnItemStartDroping != null) {
			OnItemStartDroping (dragable);
		}
		
		return true;
	}
	
	public void Remove (Dragable drg)
	{
		list.Remove (drg.transform);
		if (OnItemRemoved != null) {
			OnItemRemoved (drg);
		}
	}
	
	void CompleteDropBox (Object dragable)
	{
		if (OnItemDroped != null) {
			OnItemDroped ((Dragable)dragable);
		}
		Dragable d = (Dragable)dragable;
		if (dropInSound) {
			d.MakeDropSound(dropInSound);
		} else {
			d.MakeDropSound(null);
		}
		Move ();

	}
	
	/// <summary>
	/// Every entry must have a Dragable. Nested boxes pass the move on through imoveable.Move.
	/// </summary>
	public void Move ()
	{
		for (int i = 0; i < list.Count; i++) {
			Dragable _d = list [i].GetComponent<Dragable> ();
			_d.newPos = gameObject.transform.position - _d.possitionInTheBox;
			_d.transform.position = _d.newPos;
			if (rotateItemsOnMove) {
				_d.transform.rotation = transform.rotation;
			}
			if (_d.imoveable != null) {
				_d.imoveable.Move ();
			}
		}
	}
	
	
	
	
	void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube (new Vector3 (inwardBox.center.x, inwardBox.center.y) + new Vector3 (transform.position.x, transform.position.y, transform.position.z), inwardBox.size);
		Gizmos.DrawLine (new Vector3 (transform.position.x, transform.position.y + inwardBox.yMax, 0), new Vector3 (transform.position.x, transform.position.y + inwardBox.yMax + depth, 0));
	}
	
	public bool isActive {
		get {
			return _active;
		}
	}
	
	public void SetFloor (Rect moveArea)
	{
		for (int i = 0; i < list.Count; i++) {
			list [i].GetComponent<Dragable> ().SetFloor (moveArea);
		}
	}
	
	internal void Organise ()
	{
		for (int i=0; i<list.Count; i++) {
			Transform t = list [i];
			Dragable d = t.GetComponent<Dragable> ();
			Vector3 p = t.position;
			p.z = gameObject.transform.position.z - (step * (i + 1));
			t.position = p;
			d.newPos = p;
			if (d.isBox) {
				d.imoveable.Move ();
			}
			d.possitionInTheBox = transform.position - p;
		}
	}
	
	
	
	internal Vector3 GetPlacePosition (Dragable dragable, Vector3 cDest, bool rotate = false)
	{
		
		Vector3 p = cDest;
		
		// This maps the item's bottom into inwardBox by its fraction of the drop zone's full
		// height. With zone min 0 and extents 1, a bottom landing at 1 gives 0.5; with inwardBox
		// height 4, the bottom sits 2 above inwardBox.y.
		float heightInBox = (cDest.y + dragable.bottom - dropZone.bounds.min.y) / (dropZone.bounds.extents.y) / 2;
		heightInBox *= inwardBox.height;
		
		float bottomY = transform.position.y + inwardBox.y + heightInBox;
		p.y = bottomY - dragable.bottom;
		
		
		Vector3 originalPosition = dragable.transform.position;
		// The item, already listed by Add, is moved to p so it takes part in the sort, and it is
		// restored afterwards.
		dragable.transform.position = p;

		
		int count = list.Count;
		// A pairwise swap sort. By default, higher bottoms come first and get the smaller z
		// offsets; with ornizeByX, the order is ascending x.
		if (count > 1) {
			for (int i = 0; i < count - 1; i++) {
				for (int j = i+1; j < count; j++) {
					
					Transform itemA = list [i];
					Transform itemB = list [j];
					
					Dragable dragableA = itemA.GetComponent<Dragable> ();
					Dragable dragableB = itemB.GetComponent<Dragable> ();
					
					if (!ornizeByX) {
						if (itemA.position.y + dragableA.bottom < itemB.position.y + dragableB.bottom) {
							list [i] = itemB;
							list [j] = itemA;
							
						} 

					} else {
						if (itemA.position.x > itemB.position.x) {
							list[i] = itemB;
							list[j] = itemA;
						}
						
					}
					
					
				}
			}
		}
		
		for (int i=0; i<list.Count; i++) {
			Transform t = list [i];
			Dragable d = t.GetComponent<Dragable> ();
			Vector3 pos = t.position;
			pos.z = gameObject.transform.position.z - (step * (i + 1));
			t.position = pos;
			d.newPos = pos;
			if (d.isBox) {
				d.imoveable.Move ();
			}
			d.possitionInTheBox = transform.position - pos;
			
		}

		p.z = dragable.transform.position.z;

		dragable.transform.position = originalPosition;
		dragable.newPos = originalPosition;
		
		if (!rotate) {
			
			// Shifts x right when the item's left bound falls short of inwardBox's left edge, and
			// left when its right bound passes the right edge. An item at least as wide as the box
			// is centred instead.
			float shiftX = inwardBox.xMin + transform.position.x - dragable.bounds.xMin - dragable.transform.position.x;
			
			if (shiftX > 0) {
				p.x += shiftX;
			}
			
			shiftX = inwardBox.xMax + transform.position.x - dragable.bounds.xMax - dragable.transform.position.x;
			
			if (shiftX < 0) {
				p.x += shiftX;
			}

			if(dragable.bounds.width >= inwardBox.width){
				p.x = transform.position.x + inwardBox.center.x;
			}


		} else {

			
			// Rotated items lie turned, so their y bounds are fitted against the box width. Y is
			// set from the inwardBox centre plus bounds.xMax.
			float shiftX = inwardBox.xMin + transform.position.x - dragable.bounds.yMin - dragable.transform.position.x;
			
			if (shiftX > 0) {
				p.x += shiftX;
			}
			
			shiftX = inwardBox.xMax + transform.position.x - dragable.bounds.yMax - dragable.transform.position.x;
			
			if (shiftX < 0) {
				p.x += shiftX;
			}
			if(dragable.bounds.height >= inwardBox.width){
				p.x = transform.position.x + inwardBox.center.x;
			}
			p.y =transform.position.y + inwardBox.center.y + dragable.bounds.xMax;
		}
		
		return p;
	}
	
	public void Activate (Collider2D c, Dragable drg)
	{
	}
	
	/// <summary>
	/// Toggles every collider on the box and the active flag of each item inside.
	/// </summary>
	public void SetActive (bool value)
	{
		_active = value;
		foreach (Collider2D c in coll) {
			c.enabled = value;
		}
		
		for (int i = 0; i < list.Count; i++) {
			if (list [i] != null) {
				Dragable _d = list [i].GetComponent<Dragable> ();
				_d.active = value;
			}
		}
	}
	
	public GameObject GetGameObject ()
	{
		return gameObject;
	}
	
	/// <summary>
	/// Refuses when inactive, when acceptId is set and differs, or when full. It also refuses when
	/// the id equals this box's own Dragable id while the box holds anything. Otherwise the tags
	/// decide.
	/// </summary>
	public bool CompareTag (ItemTag[] tags, string id, Collider2D collider = null)
	{
		if (!_active) {
			return false;
		}
		if (acceptId.Length > 0) {
			if (acceptId != id) {
				return false;
			}
		}
		
		if (list.Count >= maxItems) {
			return false;
		}
		if (id.Length > 0 && boxid.Length > 0 && id == boxid && list.Count >0) {
			return false;
		}
		return TagUtil.check (acceptTags, tags);
		
	}
	
	public bool NeedOverlap ()
	{
		return false;
	}
}
