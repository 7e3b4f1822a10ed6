/*
 * Drives a character's mouth. It swaps mouth sprites, plays iTween scale pops, runs an Animation,
 * and plays voice clips through a single AudioSource. Food dropped on the mouth goes through Add,
 * the IHolder entry point. Drops on sibling boxes and Glass drink events arrive as event callbacks
 * wired in Start. Many reactions are meant to be triggered every frame; each of these refreshes a
 * short countdown, and Update returns the face to neutral through GotoNeutral once the calls stop.
 */
using UnityEngine;


public class Mouth : MonoBehaviour, IHolder
{
    public ParticleSystem particle;
    /// <summary>
    /// True from Add until StopEmmision runs 0.6 s later. While it is set, Update ends an
    /// activation without calling GotoNeutral, so the eating sprite stays.
    /// </summary>
    public bool eating;
    public bool enableEating = true;
    public SpriteRenderer mouthSprite;
    public Sprite mouthNeutralSprite;
    public Sprite mouthEatingSprite;
    public Sprite mouthOpenSprite;
    public Sprite mouthSmileSprite;
    /// <summary>
    /// Local position that GotoNeutral restores. It is captured in Start and again on every
    /// Activate call.
    /// </summary>
    Vector3 mouthDefPos;
    public Animation _animation;
    public AnimationClip eating_animation_clip;
    public AnimationClip speeping_animation_clip;
    /// <summary>
    /// Countdown in seconds. Each Activate resets it to 0.07, so the open mouth persists only while
    /// Activate keeps being called.
    /// </summary>
    float deactivate;
    bool activated;
    public AudioClip valgoAc;
    public AudioClip[] atsidustaPoValgioAc;
    public AudioClip geriaAc;
    public AudioClip[] atsidustaPoGerimoAc;
    [Tooltip("Miegojimo loopas")]
    public AudioClip miegaAc;
    [Tooltip("kikenimas kai valom su kempine  ar muilu")]
    public AudioClip juokiasiAc;
    [Tooltip("kikenimas kai puciam su fenu")]
    public AudioClip juokiasiFenasAc;
    [Tooltip("Kai uždedam daiktus iš spintos")]
    public AudioClip[] nustembaAca;
    [Tooltip("Išsižioja kai užvedam maistą ant burnos")]
    public AudioClip issiziojaAc;
    [Tooltip("Kai išvalom dantis")]
    public AudioClip isvalomDantisAc;
    [Tooltip("Kai pilamas sampunas, valoma su rankšluosčiu, [Žalias]")]
    public AudioClip malonumojuokasAc;
    public float malonumoDelay;
    [Tooltip("Kai pilamas vanduo, poma, [Oranžinis]")]
    public AudioClip kikenimasAc;
    public float kikenimoDelay;
    [Tooltip("Kai pilamas benzinas, zoliapjove, [raudona]")]
    public AudioClip neigimasAc;
    public float neigimoDelay;
    [Tooltip("Nuostaba, kai isodinam i vaikiska kėdutę")]
    public AudioClip nuostabaAc;
    [Tooltip("Kia idedam i baseina ar į vonią")]
    public AudioClip juokasidejusibaseinaAc;
    [Tooltip("uostymo garsas kai kvepalai")]
    public AudioClip uostymasAc;



    public AudioSource audioSource;
    float drinkingStartTime;
    /// <summary>
    /// These timers are countdowns in seconds, decremented in Update. Zero means idle; Update
    /// clamps each one to exactly zero, so the == 0 checks below detect the first call of a burst.
    /// </summary>
    float juokiasiTimer;
    float uostymasTimer;
    float juokiasiDelayTimer;
    float malonumasDelayTimer;
    float kinenimasDelayTimer;
    float neigimasDelayTimer;
    float isvalomDantisDelayTimer;
    float valomdantisTm;
    /// <summary>
    /// Ignored entirely when enableEating is false. Only the first call after the mouth returns to
    /// neutral opens it and plays the clip; later calls just keep the 0.07 s countdown fresh.
    /// </summary>
    public void Activate(Collider2D c, Dragable drg)
    {
        if (!enableEating)
        {
            return;
        }
        if (!activated)
        {
            if (mouthOpenSprite)
            {
                mouthSprite.sprite = mouthOpenSprite;
            }
            iTween.ScaleTo(mouthSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f));
            PlaySound(issiziojaAc);
        }
        activated = true;
        deactivate = 0.07f;

        mouthDefPos = mouthSprite.transform.localPosition;

    }

    public Box headBox;
    public EyeCovers eyecovers;
    Character character;
    /// <summary>
    /// Shared handler for drops on the head, eyes and optional neck boxes. It smiles for as long as
    /// the randomly picked clip lasts; an empty clip array yields 0, which leaves the smile with no
    /// automatic return.
    /// </summary>
    private void HeadBox_OnItemDroped(Dragable item)
    {
        var t = PlaySound(nustembaAca);
        Smile(t);
    }

    /// <summary>
    /// The only tag this holder accepts; CompareTag checks incoming items against it.
    /// </summary>
    ItemTag[] acceptTags = new ItemTag[] { ItemTag.food };

    /// <summary>
    /// Always succeeds. It takes ownership of the item, tweens it to the mouth over 0.2 s, and
    /// tints the particles with the item's colour. The item is destroyed at 0.3 s, and emission is
    /// stopped at 0.6 s by StopEmmision.
    /// </summary>
    public bool Add(Dragable drg, Vector3 dstinationPoint)
    {

        drg.holder = this;
        iTween.ScaleTo(drg.gameObject, iTween.Hash("x", 0.2f, "y", 0.2f, "z", 0.2f, "time", 0.2f, "easetype", iTween.EaseType.easeOutSine));
        // z is nudged a tiny amount below the mouth's own z so the item does not share exactly the
        // same depth.
        iTween.MoveTo(drg.gameObject, iTween.Hash("x", this.transform.position.x, "y", this.transform.position.y, "z", this.transform.position.z - 0.000001f, "time", 0.2f, "easetype", iTween.EaseType.easeOutSine));
        particle.startColor = drg.color;
        eating = true;
        this.Invoke("StopEmmision", 0.6f);
        ParticleSystem.EmissionModule em = particle.emission;
        em.enabled = true;
        DestroyObject(drg.gameObject, 0.3f);
        StartEating();
        PlaySound(valgoAc);
        return true;
    }

    /// <summary>
    /// Does nothing while the eye covers report sleeping. The sprite is set to 0.7 scale and
    /// tweened back to 1 over 0.2 s.
    /// </summary>
    public void Smile(float returnTime = 1f)
    {
        if (eyecovers.isSleeping)
        {
            return;
        }

        mouthSprite.sprite = mouthSmileSprite;
        mouthSprite.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        iTween.ScaleTo(mouthSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f));
        // A returnTime of 0 or less keeps the smile until something else calls GotoNeutral. For
        // example, a 2.5 s clip length returns to neutral after 2.5 s.
        if (returnTime > 0)
        {

            this.Invoke("GotoNeutral", returnTime);
        }
    }
    /// <summary>
    /// Same flow as Smile, but it shows the eating sprite instead of the smile sprite.
    /// </summary>
    public void NeigiamaEmocija(float returnTime = 1f)
    {
        if (eyecovers.isSleeping)
        {
            return;
        }

        mouthSprite.sprite = mouthEatingSprite;
        mouthSprite.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        iTween.ScaleTo(mouthSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f));
        if (returnTime > 0)
        {
            this.Invoke("GotoNeutral", returnTime);
        }
    }
    /// <summary>
    /// Meant to be called repeatedly. The first call of a burst records the start time, and each
    /// call re-arms a 0.2 s timer. Example: calls each frame for 1.5 s; 0.2 s after the last call,
    /// Update measures about 1.7 s, which is over 1 s, so it plays the clip and smiles.
    /// </summary>
    public void isvalomDantisSypsena()
    {
        if (isvalomDantisDelayTimer == 0)
        {
            valomdantisTm = Time.realtimeSinceStartup;
        }
        isvalomDantisDelayTimer = 0.2f;
    }

    public void nuostabaSypsena()
    {
        var t = PlaySound(nuostabaAc);
        Smile(t);
    }
    public void dziaugsmasSypsena()
    {
        var t = PlaySound(juokasidejusibaseinaAc);
        Smile(t);
    }
    /// <summary>
    /// Plays the clip only on the first call of a burst. Update calls GotoNeutral 0.3 s after the
    /// last call, which also stops the clip.
    /// </summary>
    public void UostymasSypsena()
    {
        if (uostymasTimer == 0)
        {
            PlaySound(uostymasAc);
        }
        uostymasTimer = 0.3f;
    }
    public void malonumasSypsena()
    {
        if (malonumasDelayTimer == 0)
        {
            var t = PlaySound(malonumojuokasAc);
            malonumasDelayTimer = t + malonumoDelay;
            Smile(t);
        }        
        malonumasDelayTimer = 0.3f;
    }

    
    /// <summary>
    /// Acts as a cooldown rather than a hold. Further calls are ignored until clip length plus
    /// neigimoDelay has elapsed, and the face returns through NeigiamaEmocija's own Invoke.
    /// </summary>
    public void neigimas()
    {
        if (neigimasDelayTimer == 0)
        {
            var t = PlaySound(neigimasAc);
            neigimasDelayTimer = t + neigimoDelay;
            NeigiamaEmocija(t);
        }
    }
    /// <summary>
    /// Loops the clip from the first call of a burst. The 0.3 s timer is re-armed on every call, so
    /// GotoNeutral stops the loop 0.3 s after calls cease.
    /// </summary>
    public void kikenimas()
    {
        if (kinenimasDelayTimer == 0)
        {
            var t = PlaySound(kikenimasAc, true);
            Smile(t);
        }
        kinenimasDelayTimer = 0.3f;
    }

    /// <summary>
    /// Smile(0) holds the smile indefinitely, and the eyes are closed on every call. GotoNeutral
    /// reopens them 0.3 s after the last call.
    /// </summary>
    public void juokiasiUzsimerkusiFenasLoop()
    {


        if (juokiasiTimer == 0)
        {
            PlaySound(juokiasiFenasAc, true);
            Smile(0);
        }
        juokiasiTimer = 0.3f;

        if (eyecovers)
        {
            eyecovers.Close();
        }

    }
    /// <summary>
    /// Shares juokiasiTimer with the method above, so switching between the two mid-burst keeps the
    /// clip that was started first.
    /// </summary>
    public void juokiasiUzsimerkusiLoop()
    {


        if (juokiasiTimer == 0)
        {
            PlaySound(juokiasiAc, true);
            Smile(0);
        }
        juokiasiTimer = 0.3f;

        if (eyecovers)
        {
            eyecovers.Close();
        }

    }

    /// <summary>
    /// The sleep loop plays as a looping clip with full 3D spatial blend. Smile and NeigiamaEmocija
    /// are ignored while the eye covers report sleeping.
    /// </summary>
    public void Sleep()
    {
        eyecovers.Sleep(true);
        PlaySound(miegaAc, true,true);
        StartSleeping();
    }

    /// <summary>
    /// Resets every mouth effect: pending return, sound, animation, position, sprite, scale and
    /// eyes. Timers in Update and several callers rely on it to end their effect.
    /// </summary>
    public void GotoNeutral()
    {

        // Clears any return scheduled by Smile or NeigiamaEmocija so a stale Invoke cannot reset a
        // later expression.
        CancelInvoke("GotoNeutral");
        StopSound();

        if (_animation)
        {
            _animation.Stop();
        }

        // Puts the sprite back to the position recorded in Start or the last Activate.
        mouthSprite.transform.localPosition = mouthDefPos;

        mouthSprite.sprite = mouthNeutralSprite;
        mouthSprite.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        iTween.ScaleTo(mouthSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.2f));

        if (eyecovers)
        {
            eyecovers.Open();
        }
    }
    /// <summary>
    /// Switches to the neutral sprite and plays one clip picked at random from atsidustaPoValgioAc.
    /// </summary>
    public void EatingFinishes()
    {
        mouthSprite.sprite = mouthNeutralSprite;
        PlaySound(atsidustaPoValgioAc);
    }

    void StartEating()
    {
        mouthSprite.sprite = mouthEatingSprite;

        if (_animation)
        {
            _animation.Play(eating_animation_clip.name);
        }
    }

    /// <summary>
    /// Shows the open sprite and plays the sleep clip when an Animation is assigned.
    /// </summary>
    public void StartSleeping()
    {
        mouthSprite.sprite = mouthOpenSprite;

        if (_animation)
        {
            _animation.Play(speeping_animation_clip.name);
        }
    }

    /// <summary>
    /// Invoked 0.6 s after Add. It clears eating, so the next Update also clears any activation.
    /// </summary>
    void StopEmmision()
    {
        eating = false;
        ParticleSystem.EmissionModule em = particle.emission;
        em.enabled = false;
    }

    #region IHolder implementation
    /// <summary>
    /// Only the item tags are checked against acceptTags; id and collider are ignored.
    /// </summary>
    public bool CompareTag(ItemTag[] tags, string id, Collider2D collider = null)
    {
        return TagUtil.check(acceptTags, tags);
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool NeedOverlap()
    {
        return true;
    }

    public void Remove(Dragable drg)
    {

    }

    public void SetActive(bool active)
    {

    }
    #endregion

    /// <summary>
    /// Expects the parent to have children named "head" and "eyes" with Box components, and a Glass
    /// component on the parent itself. A "nek" child is optional.
    /// </summary>
    void Start()
    {
        mouthSprite.sprite = mouthNeutralSprite;
        mouthDefPos = mouthSprite.transform.localPosition;
        headBox = transform.parent.Find("head").GetComponent<Box>();
        headBox.OnItemDroped += HeadBox_OnItemDroped;
        if (transform.parent.Find("nek"))
        {
            Box nekbox = transform.parent.Find("nek").GetComponent<Box>();
            if (nekbox)
            {
                nekbox.OnItemDroped += HeadBox_OnItemDroped;
            }
        }
        // Taken from the grandparent. PlaySound reads its disableSounds flag, so every sound path
        // depends on this lookup.
        character = transform.parent.parent.GetComponent<Character>();
        Box eyesBox = transform.parent.Find("eyes").GetComponent<Box>();
        eyesBox.OnItemDroped += HeadBox_OnItemDroped;


        eyecovers = transform.parent.GetComponentInChildren<EyeCovers>();
        Glass glass = transform.parent.GetComponent<Glass>();
        glass.onStart += Glass_onStart;
        glass.onEnd += Glass_onEnd;

    }

    /// <summary>
    /// Logs the drink duration, then resets the face. The clip is played only when drinking lasted
    /// over 1 s; for example, 0.8 s of drinking ends silently.
    /// </summary>
    private void Glass_onEnd()
    {
        StopSound();
        var drinkTime = Time.realtimeSinceStartup - drinkingStartTime;
        print("dr+" + drinkTime);
        GotoNeutral();
        if (drinkTime > 1)
        {
            PlaySound(atsidustaPoGerimoAc);
        }
    }

    /// <summary>
    /// Loops the drinking clip and shrinks the open mouth from 0.5 to 0.3 scale while drinking.
    /// </summary>
    private void Glass_onStart()
    {
        drinkingStartTime = Time.realtimeSinceStartup;
        PlaySound(geriaAc, true);
        mouthSprite.sprite = mouthOpenSprite;
        mouthSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        iTween.ScaleTo(mouthSprite.gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "z", 0.3f, "time", 0.2f));
    }

    /// <summary>
    /// Returns 0 for an empty array without playing anything. Otherwise it picks an index from 0 to
    /// Length - 1, because the integer Random.Range excludes its upper bound.
    /// </summary>
    float PlaySound(AudioClip[] clips)
    {
        if (clips.Length == 0)
        {
            return 0;
        }
        int index = Random.Range(0, clips.Length);
        return PlaySound(clips[index]);
    }

    /// <summary>
    /// Every call first stops the current sound, so a new effect cuts off the previous one.
    /// spacial3d chooses between a spatialBlend of 1 (fully 3D) and 0 (2D).
    /// </summary>
    float PlaySound(AudioClip clip, bool loop = false, bool spacial3d = false)
    {
        StopSound();

        if (audioSource)
        {
            if (spacial3d)
            {
                audioSource.spatialBlend = 1;
            } 
            else
            {
                audioSource.spatialBlend = 0;
            }
            if (!loop)
            {
                if (!character.disableSounds)
                {
                    audioSource.PlayOneShot(clip);
                }                
            }

            else
            {
                audioSource.clip = clip;
                audioSource.loop = loop;
                if (!character.disableSounds)
                {
                    audioSource.Play();
                }
            }
        }
        // The clip length is returned even when sounds are disabled, so expression timings stay
        // the same when muted.
        return clip.length;
    }
    void StopSound()
    {
        if (audioSource)
        {
            audioSource.Stop();
        }
    }
    /// <summary>
    /// Advances the effect timers, then the activation countdown. A timer that reaches zero is
    /// clamped to exactly 0 so the callers' == 0 checks fire again.
    /// </summary>
    void Update()
    {
        #region audioefectsTimers
        if (uostymasTimer > 0)
        {
            uostymasTimer -= Time.deltaTime;
            if (uostymasTimer <= 0)
            {
                uostymasTimer = 0;
                GotoNeutral();
            }
        }
        if (malonumasDelayTimer > 0)
        {
            malonumasDelayTimer -= Time.deltaTime;
            if (malonumasDelayTimer <= 0)
            {
                malonumasDelayTimer = 0;
                GotoNeutral();
            }
        }
        if (kinenimasDelayTimer > 0)
        {
            kinenimasDelayTimer -= Time.deltaTime;
            if (kinenimasDelayTimer <= 0)
            {
                kinenimasDelayTimer = 0;
                GotoNeutral();
            }
        }

        // This one only expires the cooldown; it never calls GotoNeutral.
        if (neigimasDelayTimer > 0)
        {
            neigimasDelayTimer -= Time.deltaTime;
            if (neigimasDelayTimer <= 0)
            {
                neigimasDelayTimer = 0;
            }
        }
        if (juokiasiDelayTimer > 0)
        {
            juokiasiDelayTimer -= Time.deltaTime;
            if (juokiasiDelayTimer <= 0)
            {
                juokiasiDelayTimer = 0;
            }
        }
        if (isvalomDantisDelayTimer > 0)
        {
            isvalomDantisDelayTimer -= Time.deltaTime;
            if (isvalomDantisDelayTimer <= 0)
            {
                isvalomDantisDelayTimer = 0;
                float brushingTime = Time.realtimeSinceStartup - valomdantisTm;
                if (brushingTime > 1)
                {
                    var t = PlaySound(isvalomDantisAc);
                    Smile(t);
                }

            }
        }
        if (juokiasiTimer > 0)
        {
            juokiasiTimer -= Time.deltaTime;
            if (juokiasiTimer <= 0)
            {
                juokiasiTimer = 0;
                GotoNeutral();
            }
        }

        #endregion
        // While eating, the activation ends at once without GotoNeutral. Otherwise the face
        // returns to neutral after 0.07 s with no Activate call.
        if (deactivate > 0)
        {



            if (eating)
            {
                deactivate = 0;
                activated = false;
            }
            else
            {
                deactivate -= Time.deltaTime;
                if (deactivate < 0)
                {
                    deactivate = 0;
                    activated = false;
                    GotoNeutral();
                }
            }

        }
    }
}
