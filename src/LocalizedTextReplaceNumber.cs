/*
 * Runs the localized text, then swaps one number inside it for a value from remote config. The
 * config value is read before base.Start, so the first Translate already uses it.
 */
using Firebase.RemoteConfig;
using UnityEngine;

public class LocalizedTextReplaceNumber : LocalizedText
{
    public int m_NumberToReplace = 20;
    public int m_NewNumber = 20;

    protected override void Start()
    {
        m_NewNumber = (int) FirebaseRemoteConfig.GetValue("CrossPromoteUnlockTime").LongValue;
        base.Start();
    }

    public override void Translate(string language = null)
    {
        base.Translate(language);

        if (m_Text != null)
        {
            // Every occurrence of the number's digits is replaced. With 20 and 30, "wait 20 min"
            // becomes "wait 30 min", and "120" would become "130".
            m_Text.text = m_Text.text.Replace(m_NumberToReplace.ToString(), m_NewNumber.ToString());
        }
        if (m_TextMesh != null)
        {
            m_TextMesh.text = m_TextMesh.text.Replace(m_NumberToReplace.ToString(), m_NewNumber.ToString());
        }
    }
}
