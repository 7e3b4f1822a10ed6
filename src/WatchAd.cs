using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

/// <summary>
/// Both methods are empty, so attaching this component changes nothing.
/// </summary>
public class WatchAd : MonoBehaviour {
    public void Start() { }

    // Update is called once per frame
    void Update() {
    }
}
