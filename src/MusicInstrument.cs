/*
 * Plays looping music audible only while its Box holds an item. The AudioSource starts in Start,
 * and drops and removals only switch its volume between 1 and 0, so the track keeps running in
 * sync. An optional animation, falling back to the object's own Animation component and its
 * default clip, plays and stops alongside the sound.
 */
using UnityEngine;

public class MusicInstrument : MonoBehaviour
{
    public AudioSource sourse;
    Box box;
    public Animation _animation;
    public AnimationClip animation_clip;
    public bool hasAnimation;
    // Use this for initialization
    void Start()
    {
        box = GetComponent<Box>();
        box.OnItemDroped += Box_OnItemDroped;
        box.OnItemRemoved += Box_OnItemRemoved;
        sourse.Play();
        if (!_animation)
        {
            _animation = GetComponent<Animation>();
        }
        if (_animation)
        {
            if (!animation_clip)
            {
                animation_clip = _animation.clip;
            }
            if (animation_clip)
            {
                hasAnimation = true;
            }
        }
    }

    private void Box_OnItemRemoved(Dragable item)
    {
        Play(false);
        if (hasAnimation)
        {
            _animation.Stop(animation_clip.name);
        }
    }

    private void Box_OnItemDroped(Dragable item)
    {
        Play(true);
        if (hasAnimation)
        {
            _animation.Play(animation_clip.name);
        }
    }

    void Play(bool value)
    {
        sourse.volume = value ? 1 : 0;
    }


}
