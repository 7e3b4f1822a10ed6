/*
 * Component carrying a single public z sort value.
 */
using UnityEngine;

public class SortOrder : MonoBehaviour
{

    public float sortZ;
       
}
