/*
 * Turns touch callbacks into a button press. MouseDown plays a sound, flags the shared touch
 * checker and shrinks the button with a tween. MouseUp restores the size and, if the press began
 * on the button and the release point lies inside its collider, locks every button in allButtons
 * and marks the press. Update then waits until no button in the group is tweening and calls
 * OnPressEnd. That either drives the group out or unlocks it and leaves through LoadLevel or
 * LoadInSameScene. After a drive-out, Update waits again for the tweens to end before unlocking
 * and leaving.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Button2.
/// </summary>
[RequireComponent (typeof(Touch))]
public class Button2 : MonoBehaviour, TouchableInterface
{
	#region Analytics var
	/// <summary>
	/// The needto send analytics.
	/// </summary>
	public bool needToSendAnalytics = false;
	public string analyticsEventId;
	public List<string> analyticsKeys = new List<string>();
	public List<string> analyticsKeysValues = new List<string>();
	#endregion

	public bool pressable = true;
	private bool onButtonNow = false;

	/// <summary>
	/// The group locked on press and watched for tweens before acting; if it is empty nothing is
	/// locked and every wait ends at once.
	/// </summary>
	public List<Button2> allButtons = new List<Button2>();

	/// <summary>
	/// Shared by the shrink tween in MouseDown and the restore tweens in MouseUp and MouseExit.
	/// </summary>
	private float onMouseDownAnimationDuration = 0.5f; //tweens
	public Vector3 onMouseDownSize = new Vector3(0.8f,0.8f,0.8f);
	public Vector3 normalSize = new Vector3(1f,1f,1f);

	public AudioClip buttonPress;
	public GameObject buttonObject;
	public DriveInMenuObjects driveInMenuComp;

	public bool needToCheckForCollider = true;

	bool pressed = false;
	bool firstUpdate = true;

	public bool needToDriveOutButtons = false;

	bool drivingOutButtonsNow = false;

	public bool changeScene = true; 
	public string levelName;

	public bool checkForOtherTweenings = true;
	/// <summary>
	/// The need to go to loading screen.
	/// </summary>
	public bool needToGoToLoadingScreen = false;

	/// <summary>
	/// Mouses the over.
	/// </summary>
	/// <param name="InputPosition">Input position.</param>
	public void MouseOver(Vector3 InputPosition)
	{
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start()
	{
		if(buttonObject == null)
		{
			// All tweens and collider checks act on buttonObject, so without a separate target the
			// button animates and hit-tests itself.
			buttonObject = gameObject;
		}
		if(driveInMenuComp == null)
		{
			if(buttonObject.GetComponent<DriveInMenuObjects>() != null)
			{
				driveInMenuComp = buttonObject.GetComponent<DriveInMenuObjects>();
			}
		}
		// Only logs setup problems; the collider, Touch2 and layer checks run on this object, but
		// the message names buttonObject.
		if(GetComponent<CircleCollider2D>() != null || GetComponent<BoxCollider2D>() != null)
		{
			if(GetComponent<Touch2>() == null)
			{
				print("TOUCHABLEINTERFACE: " + buttonObject.name);
			}
			if(buttonObject.layer != LayerMask.NameToLayer("Touch"))
			{
				print("LAYER NOT \"TOUCH\": " + buttonObject.name);
			}
		}
	}

	public void MouseDrag ()
	{
		MouseDrag (new Vector3 (0, 0, 0));
	}

	/// <summary>
	/// Mouses the drag.
	/// </summary>
	public void MouseDrag (Vector3 inputPosition)
	{
	}

	/// <summary>
	/// Mouses the down.
	/// </summary>
	public void MouseDown ()
	{
		MouseDown (new Vector3 (0, 0, 0));
	}

	/// <summary>
	/// Mouses the down.
	/// </summary>
	/// <param name="inputPosition">Input position.</param>
	public void MouseDown (Vector3 inputPosition)
	{
		if (pressable)
		{
			PlayMouseDownSound();
			// Tells the shared checker that a UI element is under the finger; MouseUp clears the
			// flag again.
			if (InAirChecker.instance != null && !InAirChecker.instance.isTouchingUIElement)
			{
				InAirChecker.instance.isTouchingUIElement = true;
			}
			// A release fires only if this is set, so a MouseUp without a prior MouseDown on this
			// button, or after MouseExit, does nothing.
			onButtonNow = true;
			Holoville.HOTween.HOTween.To (buttonObject.transform, onMouseDownAnimationDuration, new Holoville.HOTween.TweenParms ().Prop ("localScale", onMouseDownSize).Ease (Holoville.HOTween.EaseType.EaseOutBack));
		}
	}

	public void PlayMouseDownSound()
	{
		if (AudioPlayer.instance != null && buttonPress != null)
		{
			AudioPlayer.instance.PlayOneShot(buttonPress);
		}
	}

	/// <summary>
	/// Mouses the exit.
	/// </summary>
	public void MouseExit ()
	{
		MouseExit (new Vector3 (0, 0, 0));
	}

	/// <summary>
	/// Mouses the exit.
	/// </summary>
	/// <param name="InputPosition">Input position.</param>
	public void MouseExit (Vector3 InputPosition)
	{
        // Runs even when not pressable, so an exit always cancels a pending press and restores the
        // size.
        onButtonNow = false;

        Holoville.HOTween.HOTween.To (buttonObject.transform, onMouseDownAnimationDuration, new Holoville.HOTween.TweenParms ().Prop ("localScale", normalSize).Ease (Holoville.HOTween.EaseType.EaseOutBack));
    }

	/// <summary>
	/// Mouses the up.
	/// </summary>
	public void MouseUp ()
	{
		MouseUp (new Vector3 (0, 0, 0));
	}

	/// <summary>
	/// Mouses the up.
	/// </summary>
	/// <param name="inputPosition">Input position.</param>
	public void MouseUp (Vector3 inputPosition)
	{
		if (pressable)
		{
			Holoville.HOTween.HOTween.To (buttonObject.transform, onMouseDownAnimationDuration, new Holoville.HOTween.TweenParms ().Prop ("localScale", normalSize).Ease (Holoville.HOTween.EaseType.EaseOutBack));
			if (InAirChecker.instance != null && InAirChecker.instance.isTouchingUIElement)
			{
				InAirChecker.instance.isTouchingUIElement = false;
			}
			// Starts true so buttons with needToCheckForCollider off fire on any release after a
			// press on them.
			bool inCollider = true;
			if (needToCheckForCollider)
			{
				inCollider = false;
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (inputPosition);
				if (buttonObject.GetComponent<Collider2D>() != null)
				{
					// The depth is copied from the bounds centre so Bounds.Contains effectively
					// tests only x and y, whatever depth the screen conversion produced.
					worldPoint.z = buttonObject.GetComponent<Collider2D>().bounds.center.z;
					if (buttonObject.GetComponent<Collider2D>().bounds.Contains (worldPoint))
					{
						inCollider = true;
					}
				}
				else if (buttonObject.GetComponent<Collider>() != null)
				{
					worldPoint.z = buttonObject.GetComponent<Collider>().bounds.center.z;
					if (buttonObject.GetComponent<Collider>().bounds.Contains (worldPoint))
					{
						inCollider = true;
					}
				}
			}

            if (inCollider && onButtonNow)
			{
				// The whole group is locked before the press is handled, so no second button can
				// fire while this action waits for tweens; the paths that finish the press unlock
				// it again.
				foreach (Button2 tempButtonComp in allButtons)
				{
					tempButtonComp.pressable = false;
				}
					OnPressAction();
			}
			onButtonNow = false;
		}
	}

	/// <summary>
	/// Raises the press action.
	/// </summary>
	public void OnPressAction()
	{
		// Only raises the flag; the real work is deferred to Update so it can wait for running
		// tweens.
		pressed = true;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void Update()
	{
		if (firstUpdate)
		{
			firstUpdate = false;
			if(buttonPress == null)
			{
			}
		}
		if (pressed)
		{
			// With checkForOtherTweenings off the action runs on the next frame; otherwise it
			// waits, for example for the 0.5 s restore tween from MouseUp when this button is in
			// allButtons.
			if (!checkForOtherTweenings || !IsTweaningAnything())
			{
                pressed = false;
				OnPressEnd();
			}
		}
		// Second waiting stage, entered from DriveOutButtons: leaves only after every drive-out
		// tween in the group has finished.
		if(drivingOutButtonsNow)
		{
			if (!IsTweaningAnything())
			{
				foreach (Button2 tempButtonComp in allButtons)
				{
					tempButtonComp.pressable = true;
				}
				drivingOutButtonsNow = false;

				if (changeScene)
				{
					LoadLevel();
				}
				else
				{
					LoadInSameScene();
				}
			}
		}
	}

	/// <summary>
	/// Ises the tweaning anything.
	/// </summary>
	/// <returns><c>true</c>, if tweaning anything was ised, <c>false</c> otherwise.</returns>
	private bool IsTweaningAnything()
	{
		// Checks each button's own transform, its target and its drive-in component, and stops at
		// the first one still animating.
		bool toReturn = false;
		foreach (Button2 buttonComp in allButtons)
		{
			if (Holoville.HOTween.HOTween.IsTweening(buttonComp.gameObject.transform) || Holoville.HOTween.HOTween.IsTweening(buttonComp.buttonObject.transform))
			{
				toReturn = true;
				break;
			}
			if (buttonComp.driveInMenuComp != null && Holoville.HOTween.HOTween.IsTweening(buttonComp.driveInMenuComp.transform))
			{
				toReturn = true;
				break;
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Raises the press end event.
	/// </summary>
	public virtual void OnPressEnd()
	{
		// Unlocks and leaves at once unless the group must drive out first, in which case Update
		// finishes the job later.
		GatherAnalytics();
		if (needToDriveOutButtons)
		{
			DriveOutButtons();
		}
		else
		{
			foreach (Button2 tempButtonComp in allButtons)
			{
				tempButtonComp.pressable = true;
			}
			if (changeScene)
			{
				LoadLevel();
			}
			else
			{
				LoadInSameScene();
			}
		}
	}

	/// <summary>
	/// Gathers the analytics.
	/// </summary>
	private void GatherAnalytics()
	{
		if (needToSendAnalytics)
		{
		}
	}

	/// <summary>
	/// Drives the out buttons.
	/// </summary>
	public void DriveOutButtons()
	{
		// Update takes over from here; if no button in the group has a drive-in component, nothing
		// animates and it proceeds on the next idle frame.
		drivingOutButtonsNow = true;
		foreach (Button2 tempButtonComp in allButtons)
		{
			if (tempButtonComp.driveInMenuComp != null)
			{
				tempButtonComp.driveInMenuComp.DriveOutScaleOut();
			}
		}
	}

	/// <summary>
	/// Loads the level.
	/// </summary>
	public virtual void LoadLevel()
	{
		// No scene is loaded here: the name is only handed to the shared NextLevelName holder, and
		// overrides can do the loading.
		NextLevelName.nextLevelName = levelName;
		if (needToGoToLoadingScreen)
		{
			StopAllSounds();
		}
		else
		{
			StopAllSounds();
		}
	}

	/// <summary>
	/// Stops all sounds.
	/// </summary>
	private void StopAllSounds()
	{
		// Guards against scenes without an AudioPlayer, where the static instance is null.
		if (AudioPlayer.instance != null)
		{
			AudioPlayer.instance.StopAllSounds();
		}
	}

	/// <summary>
	/// Loads in same scene.
	/// </summary>
	public virtual void LoadInSameScene()
	{
		// Puts each drive-in element back to its stored start position and scale and replays its
		// drive-in animation if enabled.
		foreach (Button2 tempButtonComp in allButtons)
		{
			if (tempButtonComp.driveInMenuComp != null)
			{
				tempButtonComp.driveInMenuComp.Reset();
			}
		}
	}
}
