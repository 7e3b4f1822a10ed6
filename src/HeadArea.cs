/*
 * Turns an item id passed to Activate into a facial reaction on the Mouth. Several ids share one
 * reaction, for example soap and sponge both trigger the closed-eyes laugh loop. An id not listed
 * does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeadArea : TrigerArea
{
    public Mouth mouth;
    static Dictionary<string, int> fw;

    // Use this for initialization
    void Start()
    {
        // The search starts at the parent, so the Mouth may be a sibling or sit on the parent
        // itself. Activate needs it to be found.
        mouth = transform.parent.GetComponentInChildren<Mouth>();
    }

    public override void Activate(string id)
    {
        switch (id)
        {
            case "fenas":
                mouth.juokiasiUzsimerkusiFenasLoop();
                break;
            case "kvepalai":
            case "sukos":
            case "shampo":
            case "towel":
                mouth.malonumasSypsena();
                break;
            case "colorspray":
            case "notrigger":
            case "lawnmover":
            case "waterpot":
                mouth.neigimas();
                break;
            case "pompa":
            case "slanga":
                mouth.kikenimas();
                break;
            case "sponge":
            case "soap":
                mouth.juokiasiUzsimerkusiLoop();
                break;
            case "tooth":
                mouth.isvalomDantisSypsena();
                break;
        }
    }
}
