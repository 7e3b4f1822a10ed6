/*
 * Extension that lets any MonoBehaviour log text through Debug.Log.
 */
using UnityEngine;

public static class MonoBehaviorExtension
{
    public static void prints(this MonoBehaviour mb, string text)
    {
        Debug.Log(text);
    }
}
