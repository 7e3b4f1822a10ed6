/*
 * Fills a Text or, failing that, a TextMesh with the localized string for m_TextKey. The text is
 * written once, on Start.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour 
{
    public Text m_Text;
    public TextMesh m_TextMesh;
    public string m_TextKey;
    public bool m_UseBold;

    bool m_Translated = false;

	protected virtual void Start()
    {
        if (m_Text == null)
        {
            m_Text = GetComponent<Text>();
        }
        if (m_TextMesh == null)
        {
            m_TextMesh = GetComponent<TextMesh>();
        }

        Translate();
	}

	/// <summary>
	/// A given language is switched on every call, even after the text has been written.
	/// </summary>
	public virtual void Translate(string language = null)
    {
        if(language != null)
        {
			LanguageManager.Instance.ChangeLanguage(language);
        }

        // After the first pass, later calls leave the text as it is.
        if (m_Translated) return;

        // When both a Text and a TextMesh are present, only the Text is filled.
        if (m_Text != null)
        {
            m_Text.text = LanguageManager.Instance.GetTextValue(m_TextKey);
            if (m_UseBold)
            {
                m_Text.text = "<b>" + m_Text.text + "</b>";
            }
        }
        else if (m_TextMesh != null)
        {
            m_TextMesh.text = LanguageManager.Instance.GetTextValue(m_TextKey);
            if (m_UseBold)
            {
                m_TextMesh.text = "<b>" + m_TextMesh.text + "</b>";
            }
        }

        // The flag is set even when neither component was found.
        m_Translated = true;
    }
}
