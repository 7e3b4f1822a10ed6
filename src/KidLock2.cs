/*
 * Works as a question-and-answer lock dialog. InitLock picks a random question, clears the input
 * and slides the panel in. Buttons 1 to 9 each append their digit, and after two digits the input
 * is compared with the answer at the same index. A match calls the unlock delegate and any other
 * input calls the locked delegate, and both then close the dialog. Back and the background close
 * it as denied. The world's play button is disabled while the dialog is open.
 */
using UnityEngine;
using UnityEngine.UI;


public class KidLock2 : MonoBehaviour
{
    static public KidLock2 _Instance = null;
    public bool m_Opened = false;
    public string[] m_Questions;
    public string[] m_Answers;

    int m_QuestionID;
    string m_CurrentAnswer;
    Text m_QuestionText;
    Text m_AnswerText;
    public Image m_Fade;
    public UnlockDelegate m_DelegateUnlock = null;
    public UnlockDelegate m_DelegateLocked = null;
    public Button m_PlayButton;
    bool m_PlayButtonWasActive;

    /// <summary>
    /// The play button is looked up again after each scene load, because this object survives scene
    /// changes.
    /// </summary>
    void OnLevelWasLoaded()
    {
        GameObject world = GameObject.Find("world");
        if (world != null)
        {
            m_PlayButton = world.transform.Find("playbutoon_h/playbutoon (1)").GetComponent<Button>();
        }
    }
    
    // Use this for initialization
	void Start () 
    {
        // The parent is made persistent, and _Instance points at the latest Start.
        DontDestroyOnLoad(transform.parent.gameObject);
        _Instance = this;

        // The children under Panel must be named "1" to "9". Each button's name is passed as the
        // digit, and because b is declared inside the loop, every listener keeps its own button.
        for (int i = 1; i <= 9; i++)
        {
            Transform b = transform.Find("Panel/" + i);
            b.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => { AddNumber(b.name); });
        }

        m_QuestionText = transform.Find("Panel/QuestionText").GetComponent<Text>();
        m_AnswerText = transform.Find("Panel/AnswerText").GetComponent<Text>();

        transform.Find("Panel/BackgroundBack").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            EnableDialog(false);
            if (m_DelegateLocked != null)
                m_DelegateLocked();
        });

        transform.Find("Panel/Back").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            EnableDialog(false);
            if (m_DelegateLocked != null)
                m_DelegateLocked();
        });
	}

    /// <summary>
    /// The play button is made inactive while the question shows, and gets its state back when the
    /// dialog closes.
    /// </summary>
    public void InitLock() 
    {
        // Range with ints excludes the upper bound, so the index is valid for m_Questions.
        // m_Answers must be aligned with it and at least as long.
        m_QuestionID = UnityEngine.Random.Range(0, m_Questions.Length);
        m_QuestionText.text = m_Questions[m_QuestionID];
        m_CurrentAnswer = string.Empty;
        RedrawInput();
        EnableDialog(true);
        if (m_PlayButton != null)
        {
            m_PlayButtonWasActive = m_PlayButton.isActive;
            m_PlayButton.isActive = false;
        }
    }

    public void EnableDialog(bool value)
    {
        // A half-transparent black overlay fades in when the dialog opens and fades out when it
        // closes.
        TweenTextColor.Begin(m_Fade.gameObject, 0.5f, value ? new Color(0, 0, 0, 0.5f) : new Color(0, 0, 0, 0f));

        var tap = transform.Find("Panel").GetComponent<TweenAnchorPosition>();
        // The panel slides between 500 units above its place and its place, depending on the
        // direction.
        tap.from = value ? new Vector3(0, 500f, 0) : Vector3.zero;
        tap.to = value ? Vector3.zero : new Vector3(0, 500f, 0);
        tap.Reset();
        tap.enabled = true;
        m_Opened = value;
        // The play button's state saved by InitLock is restored only on close.
        if (!value && m_PlayButton != null)
            m_PlayButton.isActive = m_PlayButtonWasActive;
    }
    
    public void SetAccessGrantedDelegate(UnlockDelegate del)
    {
        m_DelegateUnlock = del;
    }

    public void SetAccessDeniedDelegate(UnlockDelegate del)
    {
        m_DelegateLocked = del;
    }

	public void AddNumber(string value) 
    {
        m_CurrentAnswer += value;
        RedrawInput();
        CheckAnswer();
    }

    void RedrawInput()
    {
        m_AnswerText.text = m_CurrentAnswer;
    }

    void CheckAnswer()
    {
        // With the answer "12", pressing 1 waits for more input. Pressing 2 then unlocks, while
        // pressing 3 instead denies access and closes the dialog.
        if (m_CurrentAnswer.Length < 2)
            return;
        if (m_CurrentAnswer == m_Answers[m_QuestionID])
        {
            if (m_DelegateUnlock != null)
                m_DelegateUnlock();
            EnableDialog(false);
        }
        else
        {
            if (m_DelegateLocked != null)
                m_DelegateLocked();
            EnableDialog(false);
        }
    }
}
