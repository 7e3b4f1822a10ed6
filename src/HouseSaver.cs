/*
 * Keeps a single copy of this object across scene loads. When a second copy wakes up, it finds
 * more than one instance and destroys itself.
 */
using UnityEngine;

public class HouseSaver : MonoBehaviour {
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
}
