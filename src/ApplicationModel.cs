/*
 * Static values shared between scenes, with no instance state.
 */
using UnityEngine;

public class ApplicationModel : MonoBehaviour { 



	public static bool goto2ndScreen;


	public static float floorX;

	public static int nextFloor = 0;



}
