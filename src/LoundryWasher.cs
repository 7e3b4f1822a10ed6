/*
 * Runs a washing machine. StartWasher runs only while the doors are shut: it loops the animation,
 * locks the doors, starts the sound and particles, and cleans every Towel in the box. After 5.2 s,
 * StopWasher undoes these steps. When the doors next open after a wash that had items inside,
 * stars play for 3 s along with the clean sound.
 */
using UnityEngine;

public class LoundryWasher : MonoBehaviour {

    public Animation thisAnimation;
    public AnimationClip animation_clip;
    public BoxDoors doors;
    public AudioSource thisAudio;
    public ParticleSystem particle;

    public Box box;

    public bool isOn;

    bool washedSomething = false;

    public ParticleSystem particleStars;

    public AudioClip cleanSound;

	// Use this for initialization
	void Start () 
    {
        doors.OnDoorsOpen += Doors_OnDoorsOpen;
    }

    void Doors_OnDoorsOpen()
    {
        if (washedSomething)
        {
            var em = particleStars.emission;
            em.enabled = true;

            Invoke("StopParticles", 3);

            Moving.PlaySound(cleanSound);
        }
        // The flag is cleared on every opening, so the stars follow only the first opening after a
        // wash.
        washedSomething = false;
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void StartWasher()
    {
        if (!doors.isOpen)
        {

            thisAnimation.wrapMode = WrapMode.Loop;
            thisAnimation.Play(animation_clip.name); 
            doors.active = false;

            isOn = true;

            // StopWasher is called by name through Invoke, so renaming it breaks the timer.
            Invoke("StopWasher", 5.2f);
            thisAudio.Play();

            var em = particle.emission;
            em.enabled = true;

            // Any item in the box counts as washed, not only towels.
            if (box.list.Count > 0) 
                washedSomething = true;

            foreach (Transform item in box.list)
            {
                Towel towel = item.GetComponent<Towel>();

                if (towel)
                {
                    towel.Clean();
                }
            }
        }
    }

    void StopWasher()
    {
        // The animation's wrap mode is set to Once after the wash, replacing the Loop set in
        // StartWasher.
        thisAnimation.wrapMode = WrapMode.Once;
        doors.active = true;
        isOn = false;
        thisAudio.Stop();

        var em = particle.emission;
        em.enabled = false;
    }

    void StopParticles()
    {
        var em = particleStars.emission;
        em.enabled = false;
    }

    public void CloseOpenDors()
    {
    }
}
