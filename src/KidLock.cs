/*
 * Each time the object is enabled, it slides in from startPosition, picks a random entry from
 * questions and clears the typed answer. Digit buttons call Button with their Text. After two
 * presses the typed string is compared with the matching correctAnswers entry, and
 * activeILockEnabler, if set, hears AccessGranted or AccessDenied. Closing is only flagged; the
 * next Update tweens the lock out and deactivates it after timeToCome.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class KidLock : MonoBehaviour {

	public string[] questions;
	public int[] correctAnswers;
	public Text question;
	int currentQuestion = 0;
	public Text[] answers;
	public ILockable activeILockEnabler;
	
	public int randomMinNumber;
	public int randomMaxNumber = 30;
	public Text answerText;
	public int presedNums = 0;
	public Text lockTitle;

	public Vector3 startPosition = new Vector3(10.0f, 0.0f, -6.0f);
	public Vector3 endPosition = new Vector3(0.0f, 0.0f, -6.0f);
	public float timeToCome = 0.1f;
	public ButtonLockEnabler[] buttonLockEnablers;
	bool needToClose = false;
	
	void OnEnable () {
		transform.position = startPosition;
		Holoville.HOTween.HOTween.To(transform, timeToCome, new Holoville.HOTween.TweenParms().Prop("position", endPosition).Ease(Holoville.HOTween.EaseType.EaseOutBack));
		// The integer Range excludes its upper bound, so the index fits questions; correctAnswers
		// needs at least as many entries.
		currentQuestion = UnityEngine.Random.Range(0, questions.Length);

		question.text = questions[currentQuestion];
		answerText.text = string.Empty;
		presedNums = 0;

		// this 1 step just for localization
		lockTitle.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Grownups.kidlock");
	}
	public void Close()
	{
		if (activeILockEnabler != null) activeILockEnabler.AccessDenied();
		needToClose = true;
	}
	public void Button(Text pressedText)
	{
		// Input stops at two characters until OnEnable resets the count. Pressing "1" then "2"
		// gives "12", which matches an answer of 12.
		if (presedNums >= 2)
			return;
		answerText.text += pressedText.text;
		presedNums++;
		if (presedNums == 2)
		{
			print("..." + correctAnswers[currentQuestion].ToString() + ".." + answerText.text);
			if (answerText.text.Equals(correctAnswers[currentQuestion].ToString()))
			{
				print("...OK");

				if (activeILockEnabler != null) activeILockEnabler.AccessGranted();
				needToClose = true;
			}
			else
			{
				print("...NO");
				if (activeILockEnabler != null) activeILockEnabler.AccessDenied();
				needToClose = true;
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (needToClose)
		{
			needToClose = false;
			Holoville.HOTween.HOTween.To(transform, timeToCome, new Holoville.HOTween.TweenParms().Prop("position", startPosition).Ease(Holoville.HOTween.EaseType.EaseOutBack));
			StartCoroutine(DisableAfter(timeToCome));
		}
	}
	
	/// <summary>
	/// Waits for the tween length so the slide-out finishes before the object is deactivated.
	/// </summary>
	IEnumerator DisableAfter(float time)
	{
		yield return new WaitForSeconds(time);
		this.gameObject.SetActive(false);
		yield return null;
	}
}
