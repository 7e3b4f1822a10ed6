using UnityEngine;

// The characters of the top floor (x 0..10): two children, the items they take or react to, and a bed.
public static partial class Scene
{
	public static Character girl, boy;
	public static Bed bed;

	static partial void BuildCharacters()
	{
		girl = BuildCharacter("girl", 5.8f);
		boy = BuildCharacter("boy", 7.3f);
		// Items on the floor, left of the characters; ids as HeadArea's and BodyArea's tables name them.
		Item(house, "food", 0.3f, -5.5f, 0.4f, 0.4f, "apple", ItemTag.food).color = new Color(1, 0.2f, 0.1f);
		Item(house, "hat", 0.8f, -5.5f, 0.5f, 0.3f, "hat", ItemTag.small);
		Item(house, "juice", 1.3f, -5.5f, 0.3f, 0.4f, "juice", ItemTag.juice);
		Item(house, "sponge", 1.8f, -5.5f, 0.4f, 0.3f, "sponge", ItemTag.simple);
		Item(house, "hairdryer", 2.3f, -5.5f, 0.45f, 0.4f, "fenas", ItemTag.simple);
		Item(house, "shampoo", 2.8f, -5.5f, 0.3f, 0.45f, "shampo", ItemTag.simple);
		Item(house, "wateringpot", 3.3f, -5.5f, 0.45f, 0.4f, "waterpot", ItemTag.simple);
		// The bed, in front of what stands on the floor, takes one character at a time.
		GameObject b = Obj("bed", house, 9, -5.2f, -0.75f);
		Render(b, "bed");
		BoxCollider2D bc = b.AddComponent<BoxCollider2D>();
		bc.size = new Vector2(2, 1.6f);
		bc.offset = new Vector2(0, 0.8f);
		bed = b.AddComponent<Bed>();
	}

	// A character: root (Character, Dragable), face (Glass) with head/eyes/nek boxes, mouth, lids and head area; body area.
	static Character BuildCharacter(string name, float x)
	{
		GameObject root = Obj(name, house, x, -4);
		Render(root, name);
		root.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 3);
		Character ch = root.AddComponent<Character>();
		Dragable d = root.AddComponent<Dragable>();
		d.id = name;
		d.tags = new[] { ItemTag.character };
		d.dropSound = Clip("drop_character");
		GameObject face = Obj("face", root, 0, 0.9f);
		face.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		face.AddComponent<Glass>();
		CharacterBox(face, "head", 0.5f, 1.2f, 0.3f, ItemTag.small);
		CharacterBox(face, "eyes", 0.1f, 0.9f, 0.25f, ItemTag.very_small);
		CharacterBox(face, "nek", -0.75f, 0.5f, 0.2f, ItemTag.medium);
		// The mouth: sprite, particles, animation, sounds.
		GameObject m = Obj("mouth", face, 0, -0.35f);
		m.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.3f);
		Mouth mouth = m.AddComponent<Mouth>();
		mouth.mouthSprite = Render(Obj("sprite", m, 0, 0.05f), "mouth_neutral");
		mouth.mouthNeutralSprite = mouth.mouthSprite.sprite;
		mouth.mouthEatingSprite = Sprite("mouth_eating");
		mouth.mouthOpenSprite = Sprite("mouth_open");
		mouth.mouthSmileSprite = Sprite("mouth_smile");
		mouth.particle = Obj("particles", m).AddComponent<ParticleSystem>();
		ParticleSystem.EmissionModule em = mouth.particle.emission;
		em.enabled = false;
		mouth._animation = m.AddComponent<Animation>();
		mouth.eating_animation_clip = new AnimationClip { name = "eating" };
		mouth.speeping_animation_clip = new AnimationClip { name = "sleeping", wrapMode = WrapMode.Loop };
		mouth._animation.AddClip(mouth.eating_animation_clip, "eating");
		mouth._animation.AddClip(mouth.speeping_animation_clip, "sleeping");
		mouth.audioSource = Source(m);
		mouth.valgoAc = Clip("valgo");
		mouth.atsidustaPoValgioAc = new[] { Clip("atsidusta_po_valgio") };
		mouth.geriaAc = Clip("geria", 2);
		mouth.atsidustaPoGerimoAc = new[] { Clip("atsidusta_po_gerimo") };
		mouth.miegaAc = Clip("miega", 3);
		mouth.juokiasiAc = Clip("juokiasi", 2);
		mouth.juokiasiFenasAc = Clip("juokiasi_fenas", 2);
		mouth.nustembaAca = new[] { Clip("nustemba", 1) };
		mouth.issiziojaAc = Clip("issizioja");
		mouth.isvalomDantisAc = Clip("isvalom_dantis");
		mouth.malonumojuokasAc = Clip("malonumo_juokas", 1);
		mouth.kikenimasAc = Clip("kikenimas", 1);
		mouth.neigimasAc = Clip("neigimas", 1);
		mouth.nuostabaAc = Clip("nuostaba");
		mouth.juokasidejusibaseinaAc = Clip("juokas_baseine");
		mouth.uostymasAc = Clip("uostymas");
		// Lids, closed while giggling or asleep; the head and body areas react to tools.
		GameObject closed = Obj("closed", Obj("lids", face, 0, 0.1f));
		Render(closed, "lids_closed");
		closed.SetActive(false);
		closed.transform.parent.gameObject.AddComponent<EyeCovers>().m_ClosedLids = closed;
		GameObject head = Obj("headArea", face, 0, 0.25f);
		head.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.7f);
		head.AddComponent<HeadArea>();
		GameObject body = Obj("bodyArea", root, 0, -0.75f);
		body.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1);
		body.AddComponent<BodyArea>();
		return ch;
	}

	// A dressing box on the face that takes items of one tag.
	static void CharacterBox(GameObject face, string name, float y, float w, float h, ItemTag tag)
	{
		GameObject go = Obj(name, face, 0, y);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		Box box = go.AddComponent<Box>();
		box.acceptId = "";
		box.acceptTags = new[] { tag };
		box.maxItems = 1;
		box.inwardBox = new Rect(-w / 2, -h / 2, w, 0);
	}
}
