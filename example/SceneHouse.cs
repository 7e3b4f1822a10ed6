using UnityEngine;

// The house: living room (items, shelf, drop slot, instrument, book, aquarium), laundry (washer, towel, fan) and the
// elevator at the right end, with its buttons.
public static partial class Scene
{
	static partial void BuildHouse()
	{
		// Living room, Floors[2]: items stand on the floor strip; the shelf lines its items up left to right.
		GameObject living = Obj("living", house);
		float y = Floors[2].yMin + 0.5f;
		Item(living, "car", 1.5f, y, 0.6f, 0.6f, "car", ItemTag.small);
		Item(living, "teddy", 2.5f, y, 0.6f, 0.6f, "teddy", ItemTag.small);
		Item(living, "picture", 6, y, 0.6f, 0.6f, "picture", ItemTag.simple);
		Item(living, "picture2", 7.5f, y, 0.6f, 0.6f, "picture", ItemTag.simple);
		Item(living, "ball", 10, y, 0.6f, 0.6f, "ball", ItemTag.small);
		Item(living, "lamp", 12, y, 0.6f, 0.6f, "lamp", ItemTag.furniture);
		Box shelf = HouseBox(living, "shelf", 3, Floors[2].yMin + 3, new Vector2(3, 1.2f), new Rect(-1.4f, 0, 2.8f, 0.1f), ItemTag.small);
		shelf.maxItems = 3;
		shelf.ornizeByX = true;
		shelf.depth = 0.5f;
		shelf.dropInSound = Clip("shelf_drop");

		// The drop slot: a hook on the wall that takes one picture.
		GameObject hook = Obj("hook", living, 7, Floors[2].yMin + 3.5f, 0.1f);
		Render(hook, "hook");
		hook.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		DropArea slot = hook.AddComponent<DropArea>();
		slot.acceptId = "picture";
		slot.rotateTo = 10;
		slot.DropSound = Clip("hook_drop");

		// The instrument: a piano that plays while it holds an item.
		Box piano = HouseBox(living, "piano", 15.5f, Floors[2].yMin + 0.2f, new Vector2(1.6f, 1.2f), new Rect(-0.6f, 0.8f, 1.2f, 0.2f), ItemTag.small, ItemTag.character, ItemTag.small_character);
		MusicInstrument music = piano.gameObject.AddComponent<MusicInstrument>();
		music.sourse = Source(piano.gameObject, Clip("piano_music", 8));
		music.sourse.loop = true;
		music.sourse.volume = 0;
		music._animation = piano.gameObject.AddComponent<Animation>();
		music.animation_clip = new AnimationClip { name = "piano_play", wrapMode = WrapMode.Loop };
		music._animation.AddClip(music.animation_clip, "piano_play");

		// The book: stands on the floor, opens while held.
		Book book = Item(living, "book", 13.5f, y, 0.6f, 0.6f, "book", ItemTag.small).gameObject.AddComponent<Book>();
		book.standing = Render(Obj("standing", book.gameObject), "book_standing");
		book.open = Render(Obj("open", book.gameObject), "book_open");
		book.BookInHand = Clip("book_open");

		// Aquarium with a fish swimming across it.
		GameObject aquarium = Obj("aquarium", living, 17.5f, Floors[2].yMin + 3, 0.5f);
		Render(aquarium, "aquarium");
		Fish fish = Obj("fish", aquarium, 0, 0, -0.1f).AddComponent<Fish>();
		Render(fish.gameObject, "fish");
		fish.MinX = -1;
		fish.MaxX = 1;

		// Laundry, Floors[1]: the washer with its doors, drum, button, bubbles and stars; a dirty towel; the fan.
		GameObject laundry = Obj("laundry", house);
		GameObject washerGo = Obj("washer", laundry, 5, Floors[1].yMin + 0.2f, 0.5f);
		Render(washerGo, "washer");
		LoundryWasher washer = washerGo.AddComponent<LoundryWasher>();
		washer.thisAnimation = washerGo.AddComponent<Animation>();
		washer.animation_clip = new AnimationClip { name = "washing" };
		washer.thisAnimation.AddClip(washer.animation_clip, "washing");
		washer.thisAudio = Source(washerGo, Clip("washer", 5.2f));
		washer.cleanSound = Clip("clean");
		washer.box = HouseBox(washerGo, "drum", 0, 0.2f, new Vector2(1.4f, 1.4f), new Rect(-0.5f, 0, 1, 0.2f), ItemTag.small);
		GameObject doorsGo = Obj("doors", washerGo, 0.8f, 0.9f, -0.3f);
		Render(doorsGo, "washer_doors_closed");
		Touchable(doorsGo, 0.4f, 1.4f);
		washer.doors = doorsGo.AddComponent<BoxDoors>();
		washer.doors.m_OpenSprite = Sprite("washer_doors_open");
		washer.doors.m_ClosedSprite = Sprite("washer_doors_closed");
		GameObject button = Obj("button", washerGo, 0.5f, 1.9f, -0.3f);
		Render(button, "washer_button");
		Touchable(button, 0.4f, 0.3f);
		button.AddComponent<WasherButton>().lw = washer;
		washer.particle = HouseParticles(washerGo, "bubbles");
		washer.particleStars = HouseParticles(washerGo, "stars");
		Towel towel = Item(laundry, "towel", 8, Floors[1].yMin + 0.5f, 0.6f, 0.6f, "towel", ItemTag.small).gameObject.AddComponent<Towel>();
		towel.m_CleanSprite = Sprite("towel_clean");
		GameObject fan = Obj("fan", laundry, 12, Floors[1].yMin + 3.5f);
		Render(fan, "fan");
		fan.AddComponent<Rotate>();

		// The elevator: four stops with sliding doors, the box that rides between them, up/down buttons beside it.
		GameObject elevator = Obj("elevator", house, 20.5f, 0);
		LiftasManager lift = elevator.AddComponent<LiftasManager>();
		lift.sourse = Source(elevator, Clip("elevator", 2));
		for (int i = 0; i < 4; i++)
		{
			GameObject stop = Obj("Liftas " + (i + 1), elevator, 0, Floors[i].yMin + 0.1f, 0.5f);
			Render(Obj("liftas_durys_L", stop, -0.5f, 0, -0.5f), "liftas_durys_L");
			Render(Obj("liftas_durys_R", stop, 0.5f, 0, -0.5f), "liftas_durys_R");
			stop.AddComponent<ElevatorStop>().audio_beep = Clip("beep");
		}
		Box cabin = HouseBox(elevator, "elevator_box", 0, Floors[3].yMin + 0.1f, new Vector2(2, 2.6f), new Rect(-0.8f, 0, 1.6f, 0.3f), ItemTag.small, ItemTag.simple, ItemTag.medium, ItemTag.character, ItemTag.small_character, ItemTag.food, ItemTag.glass, ItemTag.juice);
		cabin.maxItems = 4;
		cabin.transform.localPosition += new Vector3(0, 0, 0.5f);
		string[] dirs = { "up", "down" };
		for (int i = 0; i < 2; i++)
		{
			GameObject sign = Obj(dirs[i], elevator, -1.7f, Floors[3].yMin + 2.6f - 0.7f * i, -0.2f);
			Render(sign, "elevator_" + dirs[i]);
			GameObject b = Obj("button", sign);
			Touchable(b, 0.5f, 0.5f);
			Source(b, Clip("elevator_button"));
			b.AddComponent<ElevatorButton>().goUp = i == 0;
		}
	}

	// A holder box whose collider (the drop zone) rises from its position.
	static Box HouseBox(GameObject parent, string name, float x, float y, Vector2 size, Rect inward, params ItemTag[] tags)
	{
		GameObject go = Obj(name, parent, x, y);
		Render(go, name);
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = size;
		c.offset = new Vector2(0, size.y / 2);
		Box box = go.AddComponent<Box>();
		box.inwardBox = inward;
		box.acceptTags = tags;
		box.acceptId = "";
		return box;
	}

	static ParticleSystem HouseParticles(GameObject parent, string name)
	{
		ParticleSystem p = Obj(name, parent, 0, 0.9f, -0.4f).AddComponent<ParticleSystem>();
		ParticleSystem.EmissionModule em = p.emission;
		em.enabled = false;
		return p;
	}
}
