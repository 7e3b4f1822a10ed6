/*
 * Fills a grown-ups panel in two steps: localized labels at Start, then the downloaded title,
 * footer and two content blocks when LoadGrownUps is called. LoadGrownUps also hands store links
 * to the rate button and RateNative. Both entry points record the download outcome in
 * NextLevelName.downloadedGrownUpsSuccesfully. After a load, a two-frame countdown lets the Text
 * components relayout before Update runs ScrollableAreaResizer once. That method sizes this
 * RectTransform to the span from firstObject to lastObject.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class GrownUpsManager : MonoBehaviour {

	public string grownUpsTitle;
	public string grownUpsContent;
	public string grownUpsContent2;
	public string grownUpsFooter;
	public string grownUpsIOS;
	public string grownUpsGoogle;
	public string grownUpsAmazon;
	public string grownUpsWP8;
	
	public Text content = null;
	public Text content2 = null;
	public Text title = null;
	public Text footer = null;	

	// 5 text array for various tutorial contents
	public Text grDone = null;
	public Text grFacebookInvite = null;
	public Text grNewsletterInvite = null;
	public Text grRateAndReview = null;
	public Text grSubscribe = null;

	public GoToWebPage rateAndReview = null;
	public RateNative rateNative;

	/// <summary>
	/// 0 means resize on the next Update and -1 means idle, so one resize also runs on the very
	/// first Update.
	/// </summary>
	int framesUntilResize = 0;
	public RectTransform firstObject = null;
	public RectTransform lastObject = null;

	// Use this for initialization
	void Start () {
		// these 4 steps just for localization
		var languageManager = LanguageManager.Instance;
		grFacebookInvite.text = languageManager.GetTextValue("Grownups.facebookInvite");
		grRateAndReview.text = languageManager.GetTextValue("Grownups.rateAndReview");
		grNewsletterInvite.text = languageManager.GetTextValue("Grownups.newsletterInvite");
		grSubscribe.text = languageManager.GetTextValue("Grownups.subscribe");

	}
	
	public void NoInternetAndBackup(){ //	 called when there is no internet connection, downloadedGrownUpsSuccesfully -> false
		NextLevelName.downloadedGrownUpsSuccesfully = false;
		if(rateNative)
			rateNative.RateChecker();
	}

	public void LoadGrownUps(){ // called when network returns some data, downloadedGrownUpsSuccesfully -> true
		rateAndReview.urlAndroid = grownUpsGoogle;
		rateAndReview.urlIOS = grownUpsIOS;
		rateAndReview.urlWP8 = grownUpsWP8;
		if(rateNative)
		{
			rateNative.SetLink(grownUpsGoogle, grownUpsAmazon, grownUpsIOS, grownUpsWP8);
			rateNative.RateChecker();
		}
		NextLevelName.downloadedGrownUpsSuccesfully = true;
		title.text = grownUpsTitle;
		footer.text = grownUpsFooter;
		//NEW LINE IN ".....@@.....@@......" AND REMOVE "<p>"
		grownUpsContent = grownUpsContent.Replace("<p>","\n");
		grownUpsContent = grownUpsContent.Replace("</p>", string.Empty);
		content.text = grownUpsContent;
		
		grownUpsContent2 = grownUpsContent2.Replace("<p>","\n");
		grownUpsContent2 = grownUpsContent2.Replace("</p>", string.Empty);
		content2.text = grownUpsContent2;

		framesUntilResize = 2; // time to update the "UI"
	}

	
	// Update is called once per frame
	void Update () {
	
		// With 2 from LoadGrownUps, frame one leaves 1 and frame two leaves 0. Frame three resizes
		// and leaves -1, so nothing more happens until the next load.
		if(framesUntilResize > 0)
			framesUntilResize--;
		else if(framesUntilResize == 0)
		{
			ScrollableAreaResizer();
			framesUntilResize--;
		}
	}

	void ScrollableAreaResizer () {
		ResizeScrollRect resizer = GetComponentInParent<ResizeScrollRect>();
		
		Vector2 lastObjectTranslation = lastObject.anchoredPosition;
		// Subtracting this vector sets lastObject's anchored x to 0 and lowers its anchored y by
		// its world y minus 2.
		lastObjectTranslation.y = lastObject.position.y - 2f;
		lastObject.anchoredPosition -= lastObjectTranslation;
		
		float firstObjectTop = firstObject.position.y;
		float lastObjectBottom = lastObject.position.y;

		RectTransform thisrt = gameObject.GetComponent<RectTransform>();
	
		Vector2 newRtSize = thisrt.sizeDelta;
		newRtSize.x = thisrt.parent.GetComponent<RectTransform>().sizeDelta.x;
		// The world span is converted by the parent's ResizeScrollRect.Scale, and the parent's
		// height is the floor. For example, a span of 8 with Scale 100 gives 800.
		newRtSize.y = Mathf.Abs(lastObjectBottom - firstObjectTop) * resizer.Scale;
		if(newRtSize.y < thisrt.parent.GetComponent<RectTransform>().sizeDelta.y) newRtSize.y = thisrt.parent.GetComponent<RectTransform>().sizeDelta.y;
		thisrt.sizeDelta = newRtSize;

		Vector2 newRtPosition = thisrt.localPosition;
		float parentHeight = (thisrt.parent.GetComponent<RectTransform>().sizeDelta.y);
		// Moves the centre down by half the extra height. With height 800 and parent 600, y = -400
		// + 300 = -100.
		newRtPosition.y = (-1f) * newRtSize.y / 2 + parentHeight / 2;
		thisrt.localPosition = newRtPosition;
	}
}
