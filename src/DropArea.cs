/*
 * Acts as a drop target that holds at most one Dragable. An item is accepted only while the area
 * is empty and its id equals acceptId. Add then tweens the item onto the area, and when the tween
 * finishes, CompleteDropAreaThis plays the sound, optionally reparents the item and fires
 * OnThisDroped. Remove clears the slot and fires OnThisPickedUp. SetActive toggles the held item
 * and can fade it.
 */
using UnityEngine;

[AddComponentMenu("Project/DropArea")]
public class DropArea : MonoBehaviour, IHolder {

	public delegate void ItemDroped();
    public event ItemDroped OnThisDroped;
    public event ItemDroped OnThisPickedUp;

    public string acceptId;
	public Dragable dragItem;
	public bool fade;
	public AudioClip DropSound;
	public float rotateTo;
	public float zOffset;
    public bool changeParent;
    public bool requireOverlaping = true;

    public void Start()
	{
		// An item assigned in the inspector is snapped to the area at start and claimed as held,
		// with no tween and no events fired.
		if (dragItem != null)
		{
            dragItem.gameObject.transform.position = transform.position + new Vector3(0f, 0f, zOffset);
            
			dragItem.holder = this;
            if (TagUtil.hasTag(ItemTag.rotateVertical, dragItem.tags))
            {
                dragItem.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
            }
		}
	}

    public bool CompareTag(ItemTag[] tags, string id, Collider2D collider = null)
    {
		// The result depends only on whether the area is empty and on the id.
		if (dragItem != null) {
			return false;
		}

        if (id == acceptId)
        {
            return true;
        }

        return false;
    }

    public bool Add(Dragable drg, Vector3 dstinationPoint)
    {
		if (dragItem != null) {
			return false;
		}

        dragItem = drg;
        dragItem.holder = this;

        print("StartDropArea" + DropSound);
        // The target z is a hair below the area's z, so the item sits just in front of it. Sound,
        // reparenting and the drop event all wait for the 0.3 s tween, which calls
        // CompleteDropAreaThis on this object when it ends.
        iTween.MoveTo(dragItem.gameObject, iTween.Hash("x", transform.position.x, "y", transform.position.y, "z", transform.position.z - 0.000001f, "time", 0.3f, "oncomplete", "CompleteDropAreaThis", "easetype", iTween.EaseType.easeOutQuad, "oncompletetarget", gameObject));

        // A rotateTo of 0 means the item keeps its current rotation.
        if(rotateTo != 0)
        {
            iTween.RotateTo(dragItem.gameObject, new Vector3(0f, 0f, rotateTo), 0.5f);
        }

        return true;
    }

    public void Remove(Dragable drg)
    {
        dragItem = null;

        if (OnThisPickedUp != null)
        {
            OnThisPickedUp();
        }
    }

    public void Activate(Collider2D c, Dragable drg)
    {
    }

    /// <summary>
    /// Runs as the iTween completion callback. It uses dragItem, so the slot must still be filled
    /// when the tween ends.
    /// </summary>
    void CompleteDropAreaThis()
    {
        print("CompleteDropArea" + DropSound);
        if (DropSound)
        {
			dragItem.MakeDropSound(DropSound);
        }

        if(changeParent)
        {
            // The previous parent is saved in defParent before the item is moved under this area.
            dragItem.defParent = dragItem.transform.parent;
            dragItem.transform.parent = transform;
        }

        if (OnThisDroped != null)
        {
            OnThisDroped();
        }
    }

    public void SetActive(bool active)
    {
        if(dragItem)
        {
            dragItem.active = active;

            // With fade set, the item's alpha tweens to 1 when active or 0 when inactive, over 0.3
            // s.
            if (fade)
            {
                var c = dragItem.GetComponent<SpriteRenderer>().color;

                if(active)
                {
                    c.a = 1;
                }
                else
                {
                    c.a = 0;
                }
                
                iTween.ColorTo(dragItem.gameObject, c, 0.3f);
            }
        }
    }

    public bool NeedOverlap()
    {
        return requireOverlaping;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
}
