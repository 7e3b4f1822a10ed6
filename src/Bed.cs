/*
 * Holds at most one dragged character. CompareTag accepts only character-tagged items, and only
 * while the bed is empty. Add then stores the character, stops it taking items and tweens it onto
 * the bed lying down. Remove clears the slot so another character can be accepted, and SetActive
 * passes through to the occupant.
 */
using UnityEngine;

public class Bed : MonoBehaviour, IHolder
{

    public Dragable characterInBed;
    public bool LeftSide = true;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Activate(Collider2D c, Dragable drg)
    {
    }

    public bool Add(Dragable drg, Vector3 dstinationPoint)
    {
        characterInBed = drg;
        characterInBed.charakter.isTakingItems = false;

        // LeftSide true turns the character to -90 degrees about z and false to 90; the same flag
        // goes to LayDown.
        int rot = LeftSide ? -90: 90;
        iTween.RotateTo(characterInBed.gameObject, new Vector3(0,0,rot),0.5f);
        iTween.MoveTo(characterInBed.gameObject, transform.position + new Vector3(0,0,-0.001f),0.5f);
        drg.charakter.LayDown(LeftSide);
        return true;
    }

    public bool CompareTag(ItemTag[] tags, string id, Collider2D collider = null)
    {
        if (characterInBed)
        {
            return false;
        }

        if (TagUtil.hasTag(ItemTag.character, tags))
        {
            return true;
        }

        return false;
    }

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }

    public bool NeedOverlap()
    {
        return true;
    }

    public void Remove(Dragable drg)
    {
        characterInBed = null;
    }

    public void SetActive(bool active)
    {
        if (characterInBed)
        {
            characterInBed.charakter.SetActive(active);
        }
    }
}
