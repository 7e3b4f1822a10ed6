/*
 * Drives a grown-ups info panel that opens only after KidLock2 grants access. Start looks up UI
 * pieces by their hierarchy paths and wires the button listeners. It then parses the bundled paid
 * or free JSON into per-language text, fills the labels and arms the entry button. ShowDialog
 * slides the panel in or out with a TweenAnchorPosition and re-arms the entry button once the
 * panel is closed. CloseDialog first reports to Firebase whether Instagram, Facebook or the
 * newsletter signup were used during that opening, and a MailChimp plugin handles the signup, with
 * child texts of the subscribe button showing its progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using MailChimp;
using Firebase.Analytics;

/// <summary>
/// Shape read by JsonUtility; GrownUpStuff holds one entry per language, and its first entry is the
/// fallback when the matched entry has no content.
/// </summary>
[System.Serializable]
public class GrownUpData
{
    public string CacheVersion;
    public GrownUpLanguage[] GrownUpStuff;
}

public class GrownUps : MonoBehaviour
{
    /// <summary>
    /// Set by ShowDialog; while it is true, Escape closes the panel.
    /// </summary>
    public bool m_Opened;
    public GameObject m_Button;
    public TextAsset m_JsonData;
    /// <summary>
    /// Used instead of m_JsonData when m_IsFree is set.
    /// </summary>
    public TextAsset m_JsonDataFree;
    public MailchimpPlugin m_MailChimp;

    private Text m_Title;
    private Text m_TextPart1;
    private Text m_TextPart2;

    private Text m_HowToPlay1;
    private Text m_HowToPlay2;
    private Text m_HowToPlay3;
    private Text m_HowToPlay4;

    private Text m_Footer;
    private Text m_Instructions;

    private Camera m_Camera;
    private RectTransform m_Panel;
    private RectTransform m_SlideContent;
    private UnityEngine.UI.Button m_InstagramButton;
    private UnityEngine.UI.Button m_FaceBookButton;
    private UnityEngine.UI.Button m_BackButton;
    private UnityEngine.UI.Button m_SubscribeButton;
    private InputField m_MailInput;
    private UnityEngine.UI.Button m_FooterButton;
	
	/// <summary>
	/// Refers to the last GrownUps whose Start has run and stays null until then.
	/// </summary>
	public static GrownUps m_Instance;

    private GrownUpData m_GrownUpInfo;
    public bool m_Amazon;
    public bool m_IsFree;

    private string m_DataUrl = "https://www.studio.example/moreapps/shop_GrownUp_update20180206.json";
    private string m_DataUrlFree = "https://www.studio.example/moreapps/shop_GrownUp_Free_update20180206.json";
    private string m_WebsiteLink = "https://www.studio.example";


    /// <summary>
    /// Usage flags that are cleared on each opening and sent with the close event, so the report
    /// covers one opening only.
    /// </summary>
    bool m_FaceBookPressed;
    bool m_InstagramPressed;
    bool m_SubscribePressed;

    // Use this for initialization
    IEnumerator Start()
    {
		// Start runs as a coroutine: lookups and listeners happen at once, while the labels and
		// the entry button's lock handler wait for the data coroutine, so the button only gets its
		// handler after the labels are filled.
		m_Instance = this;
		
        // Every Find path must match the prefab hierarchy exactly; a missing child makes
        // GetComponent run on null, which throws and stops the rest of Start.
        m_Camera = transform.Find("Camera").GetComponent<Camera>();
        m_Panel = transform.Find("UI/Panel").GetComponent<RectTransform>();
        m_SlideContent = m_Panel.Find("Scroll View/SlideContent").GetComponent<RectTransform>();

        m_Title = m_Panel.Find("Title").GetComponent<Text>();
        m_BackButton = m_Panel.Find("Back").GetComponent<UnityEngine.UI.Button>();
        m_TextPart1 = m_SlideContent.Find("Text1").GetComponent<Text>();
        m_TextPart2 = m_SlideContent.Find("Text2").GetComponent<Text>();

        m_HowToPlay1 = m_SlideContent.Find("HowToPlay1/Text").GetComponent<Text>();
        m_HowToPlay2 = m_SlideContent.Find("HowToPlay2/Text").GetComponent<Text>();
        m_HowToPlay3 = m_SlideContent.Find("HowToPlay3/Text").GetComponent<Text>();
        m_HowToPlay4 = m_SlideContent.Find("HowToPlay4/Text").GetComponent<Text>();
        m_FooterButton = m_SlideContent.Find("Footer/Footer").GetComponent<UnityEngine.UI.Button>();
        m_Footer = m_SlideContent.Find("Footer/Text").GetComponent<Text>();
        m_Instructions = m_SlideContent.Find("Instructions").GetComponent<Text>();

        m_InstagramButton = m_SlideContent.Find("Instagram/ButtonInstagram").GetComponent<UnityEngine.UI.Button>();
        m_FaceBookButton = m_SlideContent.Find("Facebook/ButtonFacebook").GetComponent<UnityEngine.UI.Button>();

        m_FooterButton.onClick.AddListener(WebsiteOpen);
        m_BackButton.onClick.AddListener(CloseDialog);
        m_FaceBookButton.onClick.AddListener(FacebookLike);
        m_InstagramButton.onClick.AddListener(InstagramLike);

        //Save mail
        InitMail();

        // Picks the free or paid source by m_IsFree and waits for parsing to finish before
        // ApplyText reads m_GrownUpInfo.
        yield return StartCoroutine(DownloadGrownUpInfo(m_IsFree ? m_DataUrlFree : m_DataUrl));

        ApplyText();
        ActivateGrownUpButton();
    }

    /// <summary>
    /// The input field and subscribe button must be found before ShowDialog or Subscribe runs,
    /// since both use m_SubscribeButton.
    /// </summary>
    void InitMail()
    {
        m_MailInput = m_SlideContent.Find("Subscribe/InputSubscribe").GetComponent<InputField>();
        m_SubscribeButton = m_SlideContent.Find("Subscribe/ButtonSubscribe").GetComponent<UnityEngine.UI.Button>();
        m_SubscribeButton.onClick.AddListener(Subscribe);
    }

    /// <summary>
    /// Does nothing when no entry button is assigned. Removing all listeners first keeps repeated
    /// calls, from Start and from each close, from stacking handlers; a click starts the kid lock,
    /// and only a granted lock opens the panel.
    /// </summary>
    public void ActivateGrownUpButton()
    {
        if (m_Button == null)
            return;

        m_Button.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        m_Button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
            {
                KidLock2._Instance.SetAccessGrantedDelegate(() =>
                    {
                        ShowDialog(true);
                    });
                KidLock2._Instance.InitLock();
            });
    }

    void Update()
    {
        if (m_Opened && Input.GetKeyDown(KeyCode.Escape))
        {
            CloseDialog();
        }
    }

    /// <summary>
    /// Logs one event with the three usage flags as True/False strings before sliding the panel
    /// out, so the flags are read before the next opening resets them.
    /// </summary>
    public void CloseDialog()
    {
        FirebaseAnalytics.LogEvent("GrownUps_Open", new Parameter[] {
            new Parameter("Instagram", m_InstagramPressed ? "True" : "False"),
            new Parameter("Facebook", m_FaceBookPressed ? "True" : "False"),
            new Parameter("Subscribe", m_SubscribePressed ? "True" : "False")
        });
        ShowDialog(false);
    }

    /// <summary>
    /// Follows the same lock path as the entry button, but is started by a direct call instead of a
    /// click.
    /// </summary>
    public void SaveDialogOpen()
    {
        KidLock2._Instance.SetAccessGrantedDelegate(() =>
        {
            ShowDialog(true);
            EnableIntroButtons(false);
        });
        KidLock2._Instance.InitLock();
    }

    private void ResetFirebseEvents()
    {
        m_InstagramPressed = false;
        m_FaceBookPressed = false;
        m_SubscribePressed = false;
    }

    void EnableIntroButtons(bool value)
    {
    }

    /// <summary>
    /// Opening clears the usage flags and turns the camera and panel on before the slide; closing
    /// leaves them on until the tween finishes.
    /// </summary>
    public void ShowDialog(bool value)
    {
        m_Opened = value;

        if (value)
        {
            ResetFirebseEvents();
        }
        else
        {
            EnableIntroButtons(true);
        }

        TweenAnchorPosition tap = m_Panel.GetComponent<TweenAnchorPosition>();


        if (value)
        {
            m_Camera.enabled = true;
			tap.gameObject.SetActive (true);
        }

        // The slide distance scales with the aspect ratio: at 1920x1080, 700 × 1920 / 1080 gives
        // about 1244.4 units to the side.
        float xOff = ((700.0f * Screen.width) / Screen.height);
        
        tap.from = value ? new Vector3(xOff, 0) : Vector3.zero;
        tap.to = value ? Vector3.zero : new Vector3(xOff, 0);

        // On close the callback turns the camera and panel off and re-arms the entry button; the
        // lambda captures this call's value.
        tap.onFinished = () =>
        {
            if (value == false)
            {
                m_Camera.enabled = false;
                tap.gameObject.SetActive(false);
                ActivateGrownUpButton();
            }
        };

        // Reset and enable restart the tween with the from and to values just set.
        tap.Reset();
        tap.enabled = true;

        if (value)
        {
            // Resizes the scroll area half a second after opening, reading the child heights at
            // that later time.
            Invoke("ResizeScroll", 0.5f);
        }
        // Any subscribe status message left from a previous opening is hidden on both open and
        // close.
        HideSubscribeCallbackText();

    }

    /// <summary>
    /// Yields one frame and then parses the bundled TextAsset picked by m_IsFree into
    /// m_GrownUpInfo.
    /// </summary>
    IEnumerator DownloadGrownUpInfo(string url)
    {
        yield return null;
        m_GrownUpInfo = JsonUtility.FromJson<GrownUpData>(m_IsFree ? m_JsonDataFree.text : m_JsonData.text);
    }

    /// <summary>
    /// Takes the entry whose Language equals the device code, such as "de", switches to the first
    /// entry when that entry has no Content, then fills every label from it.
    /// </summary>
    private void ApplyText()
    {
        var data = m_GrownUpInfo.GrownUpStuff.
                FirstOrDefault(x => x.Language == GetLanguegeType());
        //find english text if needed
        if (data.Content == null)
        {
            data = m_GrownUpInfo.GrownUpStuff.First();
        }

        m_Title.text = data.Title;

        m_TextPart1.text = data.Content;
        m_TextPart2.text = data.Content2;

        m_HowToPlay1.text = data.HowToPlay1;
        m_HowToPlay2.text = data.HowToPlay2;
        m_HowToPlay3.text = data.HowToPlay3;
        m_HowToPlay4.text = data.HowToPlay4;

        m_Footer.text = data.Footer;
        m_Instructions.text = data.Instructions;

        Invoke("ResizeScroll", 0.5f);
    }

    /// <summary>
    /// Sets the content height to the sum of its direct children's heights, so children of 200, 300
    /// and 150 give 650, with the width unchanged.
    /// </summary>
    void ResizeScroll()
    {
        float total = 0;
        foreach (Transform t in m_SlideContent.transform)
        {
            total += t.GetComponent<RectTransform>().rect.height;
        }
        m_SlideContent.sizeDelta = new Vector2(m_SlideContent.sizeDelta.x, total);
    }

    private string m_FaceBookLink
    {
        get
        {
            return "https://social.example/facebook";
        }
    }

    private string m_InstagramLink
    {
        get
        {
            return "https://social.example/instagram";
        }
    }


    /// <summary>
    /// Marks Facebook as used for the close event, then opens the page.
    /// </summary>
    void FacebookLike()
    {
        m_FaceBookPressed = true;
        Application.OpenURL(m_FaceBookLink);
    }
    void WebsiteOpen()
    {
        Application.OpenURL(m_WebsiteLink);
    }

    void InstagramLike()
    {
        m_InstagramPressed = true;
        Application.OpenURL(m_InstagramLink);
    }

    private string GetLanguegeType()
    {
        // The null-conditional together with ?? returns "en" when the device culture is not
        // supported.
        return SmartLocalization.LanguageManager.Instance.GetDeviceCultureIfSupported()?.languageCode ?? "en";
    }

    /// <summary>
    /// Checks run in order, first no internet and then a bad address, each showing its own message
    /// and stopping; only an address that passes is sent, and the sending message is then shown.
    /// </summary>
    private void Subscribe()
    {
        HideSubscribeCallbackText();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            m_SubscribeButton.transform.Find("TextNoInternet").gameObject.SetActive(true);
            return;
        }

        if (!m_MailChimp.IsEmail(m_MailInput.text))
        {
            m_SubscribeButton.transform.Find("TextBadEmail").gameObject.SetActive(true);
            return;
        }

        m_MailChimp.AddEmail(m_MailInput.text, SubscribeCallback);
        m_SubscribeButton.transform.Find("TextSending").gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the sending message and shows one result text; only the branch for a true argument
    /// sets the subscribe flag reported on close.
    /// </summary>
    void SubscribeCallback(bool subscribed)
    {
        HideSubscribeCallbackText();
        if (!subscribed)
        {
            FirebaseAnalytics.LogEvent("GrownUps_Subscribe");
            m_SubscribeButton.transform.Find("TextSubscribed").gameObject.SetActive(true);
        }
        else
        {
            m_SubscribePressed = true;
            m_SubscribeButton.transform.Find("TextDone").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides each child named Text plus a SubscribeState name, stepping the enum by value from
    /// NoInternet through Done; every value in that range needs a matching child, or Find returns
    /// null and the call throws.
    /// </summary>
    private void HideSubscribeCallbackText()
    {
        for (SubscribeState state = SubscribeState.NoInternet;
           state <= SubscribeState.Done; ++state)
        {
            m_SubscribeButton.transform.Find("Text" + state.ToString())
                .gameObject.SetActive(false);
        }
    }
}
