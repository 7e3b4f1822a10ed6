/*
 * Tag matching helpers. hasTag reports whether one tag appears in an array, and check reports
 * whether two arrays share any tag. Both return false when an array is empty.
 */
using UnityEngine;

public class TagUtil
{
    public static bool hasTag(ItemTag tag, ItemTag[] itemsTags)
    {
        for (int i = 0; i < itemsTags.Length; i++)
        {
            if (tag.Equals( itemsTags[i]))
            {
                return true;
            }
        }

        return false;
    }

    public static bool check(ItemTag[] tagsAble, ItemTag[] tagsHaven)
    {
        for (int i = 0; i < tagsAble.Length; i++)
        {
            for (int j = 0; j < tagsHaven.Length; j++)
            {
                if (tagsAble[i].Equals( tagsHaven[j]))
                {
                    return true;
                }
            }
        }

        return false;
    }

    
}
