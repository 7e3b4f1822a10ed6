/*
 * Runs an elevator box between four cabin stops, with floor indexes 0 to 3, starting at 3.
 * chageFloor closes the current cabin and tweens the box to the target cabin over 2 s. During the
 * ride, moveAll calls box.Move on every tween update. At the end, openCurrent opens the new cabin,
 * gives the box the floor area under it and reactivates it.
 */
using UnityEngine;

public class LiftasManager : MonoBehaviour
{
    int currentFloor = 3;

    GameObject[] kabins;
    Box box;

    public AudioSource sourse;

    void Awake()
    {
        kabins = new GameObject[4];
		// The cabins are found by child name, and their order sets the floor index.
		kabins[0] = transform.Find ("Liftas 1").gameObject;
		kabins[1] = transform.Find ("Liftas 2").gameObject;
		kabins[2] = transform.Find ("Liftas 3").gameObject;
        kabins[3] = transform.Find("Liftas 4").gameObject;
		box = transform.Find ("elevator_box").GetComponent<Box> ();
    }

    void Start()
    {
        kabins[currentFloor].GetComponent<ElevatorStop>().Open();
    }

    void Update()
    {
    }

    public void CloseCurrentCabin()
    {
        kabins[currentFloor].GetComponent<ElevatorStop>().Close();
    }

    /// <summary>
    /// A floor outside 0 to 3 throws when indexing kabins. Requesting the current floor does
    /// nothing.
    /// </summary>
    public void chageFloor(int floor)
    {
        if (currentFloor == floor)
            return;

        kabins[currentFloor].GetComponent<ElevatorStop>().Close();
        
        currentFloor = floor;

        Vector3 targetPosition = kabins[currentFloor].transform.position;
        // Stopping the box first lets a new request interrupt a ride in progress, which then
        // restarts from the box's current spot.
        iTween.Stop(box.gameObject);
        sourse.Play();
        box.SetActive(false);
        iTween.MoveTo(box.gameObject, iTween.Hash("position", targetPosition, "time", 2, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "openCurrent", "oncompletetarget", this.gameObject, "onupdate", "moveAll", "onupdatetarget", this.gameObject));
    }

    public void moveAll()
    {
        box.Move();
    }

    public void openCurrent()
    {
        kabins[currentFloor].GetComponent<ElevatorStop>().Open();
        // The floor is resolved by the first Moving found in the scene, using where the box ended
        // up.
        var area = FindObjectOfType<Moving>().GetArea(box.gameObject.transform.position);
        box.SetFloor(area);
        box.SetActive(true);
    }
}
