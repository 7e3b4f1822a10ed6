/*
 * Orders draggable objects in depth by vertical position. setChild maps the object's bottom y to
 * one of 300 bands and moves the object out of its previous band list into the new one. It then
 * restacks that whole band, giving each member z = -band/100 minus 0.001 per list index, and calls
 * Move on its movers. removeFromList only detaches the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SortUtil
{


    internal List<Dragable>[] childs;

    public SortUtil()
    {
        childs = new List<Dragable>[300];
    }

    public void setChild(Dragable child,Vector3 destination)
    {

        // Example: a bottom y of 1 gives -2, so band = 16 and z = -0.16. The bottom y must stay
        // between about -34.5 and 3 to keep band within 0..299.
        float y = destination.y + child.bottom;
        y -= 3;
        int band = Mathf.FloorToInt(-(y) * 8.0f);

        if (childs[band] == null)
        {
            childs[band] = new List<Dragable>();
        }

   


        float z = (-band) / 100.0f;
        child.layer = band;
        List<Dragable> list = childs[band];

        // Leaving the old list first stops duplicates, and rejoining the same band puts the object
        // last, with the lowest z in that band.
        if (child.currentList != null)
        {
            child.currentList.Remove(child);
        }

        list.Add(child);

        // Example: in band 16 the first member gets z -0.16 and the second gets -0.161.
        for (int i = 0; i < list.Count; i++)
        {
            var v = list[i].transform.position;
            v.z = z-(i * 0.001f);

            list[i].transform.position = v;
            list[i].newPos = v;

            if (list[i].imoveable != null)
                list[i].imoveable.Move();

            if (list[i].imoveableChild != null)
                list[i].imoveableChild.Move();
        }

        child.currentList = list;

    }

    internal void removeFromList(Dragable child)
    {
        if (child.currentList != null)
        {
            child.currentList.Remove(child);
        }
    }
}
