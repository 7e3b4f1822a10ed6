using UnityEngine;
using System.Collections;

/// <summary>
/// Drive in menu objects.
/// </summary>
public class DriveInMenuObjects : MonoBehaviour 
{
	/// <summary>
	/// The start position.
	/// </summary>
	private Vector3 startPosition;
	/// <summary>
	/// The start scale.
	/// </summary>
	private Vector3 startScale;
	/// <summary>
	/// The movable object.
	/// </summary>
	private GameObject movableObject;

	/// <summary>
	/// The need to drive in.
	/// </summary>
	public bool needToDriveIn = true;
	/// <summary>
	/// The drive in delay time.
	/// </summary>
	public float driveInDelayTime = 0.0f;
	/// <summary>
	/// The drive in duration.
	/// </summary>
	public float driveInDuration = 0.0f;
	/// <summary>
	/// The drive in end position.
	/// </summary>
	public Vector3 driveInEndPosition;
	/// <summary>
	/// The need to scale in.
	/// </summary>
	public bool needToScaleIn;
	/// <summary>
	/// The scale in delay time.
	/// </summary>
	public float scaleInDelayTime = 0.0f;
	/// <summary>
	/// The scale in duration.
	/// </summary>
	public float scaleInDuration = 0.0f;
	/// <summary>
	/// The scale in end scale.
	/// </summary>
	public Vector3 scaleInEndScale;
	/// <summary>
	/// The main for sounds.
	/// </summary>
	public bool mainForSounds = false;
	/// <summary>
	/// The drive in sound.
	/// </summary>
	public AudioClip driveInSound;

	/// <summary>
	/// The need to play sou nd on drive in.
	/// </summary>
	public bool needToPlaySoundOnDriveIn = true;
	/// <summary>
	/// The need to drive out.
	/// </summary>
	public bool needToDriveOut = true;
	/// <summary>
	/// The need to play SO und on drive out.
	/// </summary>
	public bool needToPlaySOundOnDriveOut = false;
	/// <summary>
	/// The drive out sound.
	/// </summary>
	public AudioClip driveOutSound;

	/// <summary>
	/// The drive out delay time.
	/// </summary>
	public float driveOutDelayTime;
	/// <summary>
	/// The drive out duration.
	/// </summary>
	public float driveOutDuration;
	/// <summary>
	/// The override drive out position.
	/// </summary>
	public bool overrideDriveOutPosition;
	/// <summary>
	/// The drive out end position.
	/// </summary>
	public Vector3 driveOutEndPosition;
	/// <summary>
	/// The need to scale out.
	/// </summary>
	public bool needToScaleOut;
	/// <summary>
	/// The scale out delay time.
	/// </summary>
	public float scaleOutDelayTime;
	/// <summary>
	/// The scale out duration.
	/// </summary>
	public float scaleOutDuration;

	public string whichScreen;

	public bool moreAppsButton;

	/// <summary>
	/// Update checks this flag every frame while it is false.
	/// </summary>
	public bool updatedScreen = false;

	/// <summary>
	/// Button2.LoadInSameScene calls this on every group member to bring it back to its start
	/// state.
	/// </summary>
	public void Reset()
	{
		transform.localPosition = startPosition;
		transform.localScale = startScale;
		if (needToDriveIn)
		{
			DriveInScaleIn();
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		startPosition = transform.localPosition;
		startScale = transform.localScale;
		if (needToDriveIn)
		{
			DriveInScaleIn();
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if (!updatedScreen)
		{
		}
	}

	/// <summary>
	/// Drives the in scale in.
	/// </summary>
	private void DriveInScaleIn()
	{
		Holoville.HOTween.HOTween.To(transform, driveInDuration, new Holoville.HOTween.TweenParms().Prop("localPosition", driveInEndPosition).Delay(driveInDelayTime));
		if (needToScaleIn)
		{
			Holoville.HOTween.HOTween.To(transform, scaleInDuration, new Holoville.HOTween.TweenParms().Prop("localScale", scaleInEndScale).Delay(scaleInDelayTime));
		}
	}

	/// <summary>
	/// Drives the out scale out.
	/// </summary>
	public void DriveOutScaleOut()
	{
		if (needToDriveOut)
		{
			DriveOut();
		}
		if (needToScaleOut)
		{
			ScaleOut();
		}
	}

	/// <summary>
	/// Drives the out.
	/// </summary>
	private void DriveOut()
	{
		Holoville.HOTween.HOTween.To(transform, driveOutDuration, new Holoville.HOTween.TweenParms().Prop("localPosition", overrideDriveOutPosition ? driveOutEndPosition : startPosition).Delay(driveOutDelayTime));
	}

	/// <summary>
	/// Scales the out.
	/// </summary>
	private void ScaleOut()
	{
		Holoville.HOTween.HOTween.To(transform, scaleOutDuration, new Holoville.HOTween.TweenParms().Prop("localScale", Vector3.zero).Delay(scaleOutDelayTime));
	}

	/// <summary>
	/// Forses the zero scale.
	/// </summary>
	/// <returns>The zero scale.</returns>
	/// <param name="time">Time.</param>
	IEnumerator ForseZeroScale(float time)
	{
		// Yields a single frame and then ends.
		yield return null;
	}
}
