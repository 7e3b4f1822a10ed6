/*
 * When the attached Button is released, opens the grown-ups dialog, first going through the
 * KidLock2 question if needKidlock is set. At Start it swaps the shown sprite for the one matching
 * the device language.
 */
using UnityEngine;
using SmartLocalization;

public class GrownupsButton : MonoBehaviour {

	
	public GrownUps m_GrownUps = null;
	public KidLock kidlock;
	Button button = null;
	public Transform window = null;

	public Vector3 startPosition = new Vector3();
	public Vector3 endPosition = new Vector3();

	public bool needKidlock = true;

	public SpriteRenderer sprite;
	public Sprite sprite_en;
	public Sprite sprite_fr;
	public Sprite sprite_it;
	public Sprite sprite_de;
	public Sprite sprite_ru;
	public Sprite sprite_pt;
	public Sprite sprite_es;

	public string TrackScreen;
	public string ReturnTrackScreen;

	public string allApsUrl;

	// Use this for initialization
	void Start () {
		button = GetComponent<Button>();
		button.OnRelease += Button_OnRelease;

		var languageManager = LanguageManager.Instance;
		SmartCultureInfo deviceCulture = languageManager.GetDeviceCultureIfSupported();
		if(deviceCulture!=null)
		{
			// English is the fallback for a supported culture with no case below. When no culture
			// is supported, the sprite set in the scene stays.
			var spriteForLanguage = sprite_en;
			switch(deviceCulture.languageCode)
			{
				case "en": spriteForLanguage = sprite_en; break;
				case "fr": spriteForLanguage = sprite_fr; break;
				case "it": spriteForLanguage = sprite_it; break;
				case "de": spriteForLanguage = sprite_de; break;
				case "ru": spriteForLanguage = sprite_ru; break;
				case "es": spriteForLanguage = sprite_es; break;
				case "pt": spriteForLanguage = sprite_pt; break;
			}
			sprite.sprite = spriteForLanguage;
		}
	}
	
	void Button_OnRelease(TouchInfo touchInfo)
	{
		if(needKidlock)
		{
			// Opening the dialog is handed to KidLock2 as its access-granted callback before the
			// lock starts.
			KidLock2._Instance.SetAccessGrantedDelegate(delegate {m_GrownUps.ShowDialog(true); } );
			KidLock2._Instance.InitLock();
		}
		else
		{
			m_GrownUps.ShowDialog(true);
		}
	}
}
