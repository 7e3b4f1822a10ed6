/*
 * On Start, fills the Text with the localized string for textId, using the one on this object if
 * none is assigned. The string is wrapped in rich-text bold tags when bold is set.
 */
using SmartLocalization;
using UnityEngine;

public class LocalisedText : MonoBehaviour {

    public UnityEngine.UI.Text text;
	public string textId;

	public bool bold;

	void Start () {

		if (text == null) {
			text = GetComponent<UnityEngine.UI.Text> ();
		}

        text.text = LanguageManager.Instance.GetTextValue(textId);
        if(bold)
        {
            text.text = "<b>" + text.text + "</b>";
        }
    }
}
