using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builds, in code, the one scene that holds the whole game, with the inspector fields and onClick wired as a scene
// would wire them. Each part of the game adds its objects in its own file (partial methods below); no art:
// sprites and clips are named blank placeholders.
public static partial class Scene
{
	public static Camera camera;
	public static Moving moving;
	public static GameObject house, world, ui, systems;
	public static global::Button playButton;
	public static KidLock kidLock;
	public static KidLock2 kidLock2;
	public static AudioPlayer audioPlayer;

	// The floors of the house, bottom to top: the strip that items stand on.
	public static readonly Rect[] Floors = {
		new Rect(0, -30, 22, 1.5f), new Rect(0, -22, 22, 1.5f), new Rect(0, -14, 22, 1.5f), new Rect(0, -6, 22, 1.5f)
	};

	public static void Build()
	{
		Engine.LoadScene(() =>
		{
			Core();
			BuildHouse();
			BuildCharacters();
			BuildMenus();
			BuildGrownUps();
			BuildPromotion();
			BuildSmallParts();
		});
	}

	static partial void BuildHouse();
	static partial void BuildCharacters();
	static partial void BuildMenus();
	static partial void BuildGrownUps();
	static partial void BuildPromotion();
	static partial void BuildSmallParts();

	static void Core()
	{
		GameObject cam = Obj("Main Camera", null, 11, Floors[3].yMin + ZoomManager.defaultZoom, -10);
		cam.tag = "MainCamera";
		camera = cam.AddComponent<Camera>();
		camera.orthographicSize = ZoomManager.defaultZoom;

		house = Obj("house");
		moving = house.AddComponent<Moving>();
		moving.floors = Floors;

		world = Obj("world");
		GameObject play = Obj("playbutoon (1)", Obj("playbutoon_h", world, 0, 2), 0, 0);
		Touchable(play, 2, 1);
		playButton = play.AddComponent<global::Button>();

		ui = Obj("UI");
		systems = Obj("Systems");
		audioPlayer = systems.AddComponent<AudioPlayer>();
		audioPlayer.musicPlayer = Source(Obj("Music", systems));
		audioPlayer.voicePlayer = Source(Obj("Voice", systems));
		audioPlayer.sfxLoopingPlayer = Source(Obj("SfxLoop", systems));
		audioPlayer.sfxLoopingPlayer2 = Source(Obj("SfxLoop2", systems));
		audioPlayer.sfxPlayer = Source(Obj("Sfx", systems));
		audioPlayer.sfxPlayer2 = Source(Obj("Sfx2", systems));
		Field(audioPlayer, "defaultMusic", Clip("music", 60));
		systems.AddComponent<InitRemoteConfig>();
		systems.AddComponent<GameData>();

		BuildKidLock();
		BuildParentGate();
	}

	// The grown-ups lock: a random sum answered with two digit buttons, sliding in from the right.
	static void BuildKidLock()
	{
		GameObject go = UIObj("KidLock", ui);
		kidLock = go.AddComponent<KidLock>();
		kidLock.questions = new[] { "7 + 5 = ?", "9 + 9 = ?", "8 + 6 = ?" };
		kidLock.correctAnswers = new[] { 12, 18, 14 };
		kidLock.question = Label(go, "Question", "");
		kidLock.answerText = Label(go, "Answer", "");
		kidLock.lockTitle = Label(go, "Title", "");
		kidLock.answers = new Text[10];
		GameObject digits = UIObj("Digits", go);
		for (int i = 0; i < 10; i++)
		{
			UnityEngine.UI.Button b = UIButton(digits, i.ToString(), null);
			Text label = kidLock.answers[i] = Label(b.gameObject, "Text", i.ToString());
			b.onClick.AddListener(() => kidLock.Button(label));
		}
		UIButton(go, "Close", kidLock.Close);
		go.SetActive(false);
	}

	// The parent gate: a question answered with the digit buttons 1 to 9; the panel slides down to show.
	static void BuildParentGate()
	{
		GameObject go = UIObj("KidLock2", UIObj("ParentGate", ui));
		kidLock2 = go.AddComponent<KidLock2>();
		kidLock2.m_Questions = new[] { "3 x 4 = ?", "6 + 7 = ?", "5 x 5 = ?" };
		kidLock2.m_Answers = new[] { "12", "13", "25" };
		kidLock2.m_Fade = UIObj("Fade", go).AddComponent<Image>();
		kidLock2.m_Fade.color = new Color(0, 0, 0, 0);
		GameObject panel = UIObj("Panel", go, 0, 500);
		panel.AddComponent<TweenAnchorPosition>().enabled = false;
		for (int i = 1; i <= 9; i++)
		{
			Label(UIButton(panel, i.ToString(), null).gameObject, "Text", i.ToString());
		}
		Label(panel, "QuestionText", "");
		Label(panel, "AnswerText", "");
		UIButton(panel, "BackgroundBack", null);
		UIButton(panel, "Back", null);
	}

	// Building blocks of the scene.

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject UIObj(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	// A collider on the Touch layer that the engine's pointer events reach, with the Touch2 relay.
	public static BoxCollider2D Touchable(GameObject go, float w, float h)
	{
		go.layer = LayerMask.NameToLayer("Touch");
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		if (go.GetComponent<Touch>() == null)
		{
			go.AddComponent<Touch2>();
		}
		return c;
	}

	// A draggable item with its collider about its position, id, tags and drop sound.
	public static Dragable Item(GameObject parent, string name, float x, float y, float w, float h, string id, params ItemTag[] tags)
	{
		GameObject go = Obj(name, parent, x, y);
		Render(go, name);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		Dragable d = go.AddComponent<Dragable>();
		d.id = id;
		d.tags = tags;
		d.dropSound = Clip("drop");
		return d;
	}

	public static Sprite Sprite(string name)
	{
		Sprite s = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	public static SpriteRenderer Render(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Sprite(sprite);
		return r;
	}

	public static AudioClip Clip(string name, float seconds = 0.5f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.playOnAwake = false;
		s.clip = clip;
		return s;
	}

	public static Text Label(GameObject parent, string name, string text)
	{
		Text t = UIObj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static UnityEngine.UI.Button UIButton(GameObject parent, string name, UnityAction onClick)
	{
		GameObject go = UIObj(name, parent);
		go.AddComponent<Image>();
		UnityEngine.UI.Button b = go.AddComponent<UnityEngine.UI.Button>();
		if (onClick != null)
		{
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	// A data file shipped with the game (src/Resources), as the TextAsset a scene names.
	public static TextAsset Resource(string file)
	{
		TextAsset t = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file)));
		t.name = Path.GetFileNameWithoutExtension(file);
		return t;
	}

	// An inspector field that the class keeps private ([SerializeField]), set as a scene would set it; as in Unity,
	// a private field without [SerializeField] is not one.
	public static void Field(object target, string name, object value)
	{
		System.Reflection.FieldInfo f = target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
		if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
		{
			throw new ArgumentException(name + " is not an inspector field");
		}
		f.SetValue(target, value);
	}
}
