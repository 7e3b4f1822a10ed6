using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
public class LocalizedText : MonoBehaviour
{

	// Reference to the Text component.
	private Text textObject = null;

	// The string the component was initialized with.
	public string localizedKey = "INSERT_KEY_HERE";

	/// <summary>
	/// Requires a Text component on this object, and sets the text once right away.
	/// </summary>
	void Start ()
	{
		// Cache components.
		textObject = GetComponent<Text>();

		// Get instance of language manager.
		LanguageManager languageManager = LanguageManager.Instance;

		// Register change language delegate.
		languageManager.OnChangeLanguage += OnChangeLanguage;

		// Initalize text.
		OnChangeLanguage(languageManager);
	}

	void OnDestroy ()
	{
		//Remove delegate to prevent memory leak.
		if (LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	private void OnChangeLanguage(LanguageManager languageManager)
	{

		// Runs at start and on every language change, always reading localizedKey.
		textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
	}
}
}
