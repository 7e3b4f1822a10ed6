/*
 * Drives the house scene with scripted drags, taps, waits and pointer frames, then checks where
 * items end up and what the scene logs. Each scene test calls Start first, feeds commands through
 * Run or Engine, and reads back positions, holders, layers and the Output text, where sounds
 * appear. The helpers below look objects up under the house root and measure an item's lower edge,
 * the value that floor tops, shelf heights and depth bands are all compared with.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The house through the example's scene: shelf and boxes, the drop slot, falling and depth bands, the elevator, the
/// washer, the instrument, the book and the ambient motion.
/// </summary>
public class HouseTests : GameTest
{
	/// <summary>
	/// Every path is relative to the house root, so "living/car" looks up "house/living/car".
	/// </summary>
	static T Get<T>(string path) => Find("house/" + path).GetComponent<T>();

	static Dragable Item(string path) => Get<Dragable>(path);

	/// <summary>
	/// World y of the item's lower edge: its position plus its own bottom offset.
	/// </summary>
	static float Bottom(Dragable d) => d.transform.position.y + d.bottom;

	// The depth band of an item standing where it is, as SortUtil computes it.
	static int Band(Dragable d) => Mathf.FloorToInt(-(Bottom(d) - 3) * 8);

	[Fact]
	public void ShelfTakesItemsLeftToRightInFrontOfIt()
	{
		Start();
		Box shelf = Get<Box>("living/shelf");
		int dropped = 0;
		shelf.OnItemDroped += d => dropped++;
		// The car is dropped right of the teddy and earlier, so the list order checked below
		// follows x, not drop order.
		Run("drag house/living/car 3.5 -10.4", "wait 1", "drag house/living/teddy 2.2 -10.4", "wait 1");
		Dragable car = Item("living/car"), teddy = Item("living/teddy");
		Assert.Equal(2, dropped);
		Assert.Contains("sound shelf_drop (house)", Output);
		// Left to right: teddy at x 2.2 before car at x 3.5.
		Assert.Equal(new[] { "teddy", "car" }, shelf.list.ConvertAll(t => t.name));
		for (int i = 0; i < 2; i++)
		{
			Dragable d = shelf.list[i].GetComponent<Dragable>();
			Assert.Same(shelf, d.holder);
			// Both rest between -11.0 and -10.9 and stay inside the shelf's width.
			Assert.InRange(Bottom(d), -11.001f, -10.899f);
			Assert.InRange(d.transform.position.x, 1.9f, 4.1f);
			// Each further item sits 0.001 nearer the camera, so the first is at z -0.001 and the
			// second at -0.002.
			Assert.Equal(-0.001f * (i + 1), d.transform.position.z, 4);
		}
		// The drop x is kept as given, not snapped to a slot.
		Assert.Equal(3.5f, car.transform.position.x, 2);
	}

	[Fact]
	public void BoxRefusesATagItDoesNotAcceptAndWhenFull()
	{
		Start();
		Box shelf = Get<Box>("living/shelf");
		// The lamp is refused, so it has no holder and falls to the floor top instead.
		Run("drag house/living/lamp 3 -10.4", "wait 1");
		Dragable lamp = Item("living/lamp");
		Assert.Null(lamp.holder);
		Assert.Empty(shelf.list);
		Assert.Equal(Scene.Floors[2].yMax, Bottom(lamp), 2);

		// Three accepted items fill the shelf; the fourth, the book, is then refused and also ends
		// on the floor.
		Run("drag house/living/car 2 -10.4", "wait 1", "drag house/living/teddy 3 -10.4", "wait 1", "drag house/living/ball 4 -10.4", "wait 1");
		Assert.Equal(3, shelf.list.Count);
		Run("drag house/living/book 3 -10.4", "wait 1");
		Dragable book = Item("living/book");
		Assert.Null(book.holder);
		Assert.Equal(3, shelf.list.Count);
		Assert.Equal(Scene.Floors[2].yMax, Bottom(book), 2);
	}

	[Fact]
	public void BoxStacksByHeightLowerItemsInFront()
	{
		Start();
		Box drum = Get<Box>("laundry/washer/drum");
		// The ball ends slightly lower than the towel, so it takes the frontmost z, the drum's z
		// minus 0.002, with the towel at minus 0.001.
		Run("drag house/living/ball 5 -21.2", "wait 1", "drag house/laundry/towel 4.8 -20.6", "wait 1");
		Dragable ball = Item("living/ball"), towel = Item("laundry/towel");
		Assert.Equal(new[] { "towel", "ball" }, drum.list.ConvertAll(t => t.name));
		Assert.True(Bottom(towel) > Bottom(ball));
		Assert.InRange(Bottom(ball), -21.601f, -21.399f);
		Assert.InRange(Bottom(towel), -21.601f, -21.399f);
		float z = drum.transform.position.z;
		Assert.Equal(z - 0.001f, towel.transform.position.z, 4);
		Assert.Equal(z - 0.002f, ball.transform.position.z, 4);
	}

	[Fact]
	public void TagUtilNeedsASharedTag()
	{
		// check is true when the two lists share any tag; an empty list on either side gives
		// false.
		Assert.True(TagUtil.check(new[] { ItemTag.shelf, ItemTag.small }, new[] { ItemTag.food, ItemTag.small }));
		Assert.False(TagUtil.check(new[] { ItemTag.small }, new[] { ItemTag.furniture }));
		Assert.False(TagUtil.check(new ItemTag[0], new[] { ItemTag.small }));
		Assert.False(TagUtil.check(new[] { ItemTag.small }, new ItemTag[0]));
		Assert.True(TagUtil.hasTag(ItemTag.small, new[] { ItemTag.food, ItemTag.small }));
		Assert.False(TagUtil.hasTag(ItemTag.food, new[] { ItemTag.small }));
		Assert.False(TagUtil.hasTag(ItemTag.small, new ItemTag[0]));
	}

	[Fact]
	public void DropSlotTakesItsItemAndRefusesASecond()
	{
		Start();
		DropArea hook = Get<DropArea>("living/hook");
		int dropped = 0, picked = 0;
		hook.OnThisDroped += () => dropped++;
		hook.OnThisPickedUp += () => picked++;
		// The hook snaps the picture to its own position, tilts it to 10 degrees about z and
		// raises OnThisDroped once.
		Run("drag house/living/picture house/living/hook", "wait 1");
		Dragable picture = Item("living/picture");
		Assert.Same(hook, picture.holder);
		Assert.Same(picture, hook.dragItem);
		Near(hook.transform.position, picture.transform.position);
		Assert.Equal(10, picture.transform.eulerAngles.z, 1);
		Assert.Contains("sound hook_drop (house)", Output);
		Assert.Equal(1, dropped);

		// A second picture is refused while the slot is taken and falls to the floor; the first
		// stays attached.
		Run("drag house/living/picture2 house/living/hook", "wait 1");
		Assert.Null(Item("living/picture2").holder);
		Assert.Same(picture, hook.dragItem);
		Assert.Equal(Scene.Floors[2].yMax, Bottom(Item("living/picture2")), 2);

		// Dragging the picture away raises OnThisPickedUp once and clears both sides of the link.
		Run("drag house/living/picture 5 -12", "wait 1");
		Assert.Equal(1, picked);
		Assert.Null(hook.dragItem);
		Assert.Null(picture.holder);
	}

	[Fact]
	public void DropSlotAcceptsOnlyItsIdIntoAnEmptySlot()
	{
		Start();
		DropArea hook = Get<DropArea>("living/hook");
		// The ball's id does not match, so it is refused; picture2 is then accepted because the
		// slot is empty.
		Run("drag house/living/ball house/living/hook", "wait 1");
		Assert.Null(hook.dragItem);
		Assert.Null(Item("living/ball").holder);
		Run("drag house/living/picture2 house/living/hook", "wait 1");
		Assert.Same(Item("living/picture2"), hook.dragItem);
	}

	[Fact]
	public void ItemFallsToItsFloorAndTakesItsDepthBand()
	{
		Start();
		// After 0.1 s the ball is still above -10, so it falls over time rather than snapping
		// down.
		Run("drag house/living/ball 10 -9", "wait 0.1");
		Dragable ball = Item("living/ball");
		Assert.True(Bottom(ball) > -10);
		Run("wait 1");
		Assert.Equal(Scene.Floors[2].yMax, Bottom(ball), 2);
		Assert.Equal(Scene.Floors[2], ball.moveArea);
		Assert.Contains("sound drop (house)", Output);
		// On the floor top the band is 123 or 124; the layer equals it and z is -layer/100, so
		// layer 123 sits at z -1.23.
		Assert.InRange(Band(ball), 123, 124);
		Assert.Equal(Band(ball), ball.layer);
		Assert.Equal(-ball.layer / 100f, ball.transform.position.z, 4);
	}

	[Fact]
	public void DepthBandsPutLowerItemsInFrontAndStackWithinABand()
	{
		Start();
		// Ball and teddy land in one band and stack 0.001 apart; the car is released lower, gets a
		// larger band and a more negative z, nearer the camera than both.
		Run("drag house/living/ball 10 -9", "drag house/living/teddy 11 -9", "drag house/living/car 9 -13.6", "wait 1");
		Dragable ball = Item("living/ball"), teddy = Item("living/teddy"), car = Item("living/car");
		Assert.Equal(ball.layer, teddy.layer);
		Assert.Equal(ball.transform.position.z - 0.001f, teddy.transform.position.z, 4);
		Assert.Equal(Band(car), car.layer);
		Assert.True(car.layer > ball.layer);
		Assert.True(car.transform.position.z < teddy.transform.position.z);

		// Dropped between two floors, an item lands on the one below.
		Run("drag house/laundry/towel 3 -17", "wait 1");
		Dragable towel = Item("laundry/towel");
		Assert.Equal(Scene.Floors[1], towel.moveArea);
		Assert.Equal(Scene.Floors[1].yMax, Bottom(towel), 2);
		Assert.Equal(Band(towel), towel.layer);
	}

	[Fact]
	public void ElevatorCarriesItsItemToTheNextStop()
	{
		Start();
		// After this tap and wait the box stands at stop index 2, where the car is loaded.
		Run("wait 2", "tap house/elevator/down/button", "wait 3");
		Box box = Get<Box>("elevator/elevator_box");
		Transform[] stops = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Stops are named from 1, so stops[0] is "Liftas 1".
			stops[i] = Find("house/elevator/Liftas " + (i + 1)).transform;
		}
		Near(stops[2].position, box.transform.position);
		Run("drag house/living/car house/elevator/elevator_box", "wait 1");
		Dragable car = Item("living/car");
		Assert.Same(box, car.holder);
		// The car's offset from the box is kept so the checks below can show it rides along
		// unchanged.
		Vector3 offset = car.transform.position - box.transform.position;

		// Output is cleared so the elevator sound is checked for this trip alone.
		Clear();
		Run("tap house/elevator/down/button", "wait 1");
		Assert.Contains("sound elevator (elevator)", Output);
		// While moving, box and car are inactive and the stop left behind is closed, its left door
		// 0.5 left of the stop; at arrival the open door sits 1.97 left.
		Assert.False(box.isActive);
		Assert.False(car.active);
		Assert.False(stops[2].GetComponent<ElevatorStop>().isOpen);
		Near(stops[2].position + new Vector3(-0.5f, 0, -0.5f), stops[2].Find("liftas_durys_L").position);
		Assert.True(box.transform.position.y < stops[2].position.y - 1);
		Near(offset, car.transform.position - box.transform.position);

		Run("wait 3");
		Near(stops[1].position, box.transform.position);
		Near(offset, car.transform.position - box.transform.position);
		Assert.True(stops[1].GetComponent<ElevatorStop>().isOpen);
		Near(stops[1].position + new Vector3(-1.97f, 0, -0.5f), stops[1].Find("liftas_durys_L").position);
		Assert.True(box.isActive);
		Assert.True(car.active);
		// On arrival the car's move area becomes the floor of the new stop.
		Assert.Equal(Scene.Floors[1], car.moveArea);

		Run("tap house/elevator/down/button", "wait 3");
		Near(stops[0].position, box.transform.position);
		Clear();
		// At the lowest stop a further down tap plays no sound and leaves elevatorStop at 0.
		Run("tap house/elevator/down/button", "wait 3");
		Assert.DoesNotContain("sound elevator (elevator)", Output);
		Near(stops[0].position, box.transform.position);
		Assert.Equal(0, Scene.moving.elevatorStop);
	}

	[Fact]
	public void WasherCleansTheTowelWithDoorsClosed()
	{
		Start();
		const string W = "house/laundry/washer/";
		LoundryWasher w = Get<LoundryWasher>("laundry/washer");
		BoxDoors doors = w.doors;
		// The towel goes into the drum first, so the wash has something to clean.
		Run("drag house/laundry/towel " + W + "drum", "wait 1");
		Assert.Same(w.box, Item("laundry/towel").holder);
		// With the doors open the button is ignored: the washer stays off and silent.
		Run("tap " + W + "doors", "tap " + W + "button");
		Assert.True(doors.isOpen);
		Assert.False(w.isOn);
		Assert.False(w.thisAudio.isPlaying);

		Run("tap " + W + "doors");
		Clear();
		// With the doors closed the button starts the wash; the doors tap right after is ignored
		// because the doors are inactive while washing.
		Run("tap " + W + "button", "wait 1", "tap " + W + "doors");
		Assert.Contains("sound washer (washer)", Output);
		Assert.True(w.thisAnimation.IsPlaying("washing"));
		Assert.True(w.particle.emission.enabled);
		Assert.False(doors.active);
		Assert.False(doors.isOpen);
		// The towel's sprite is already the clean one once the wash starts.
		Assert.Equal("towel_clean", Get<SpriteRenderer>("laundry/towel").sprite.name);

		// By 4.5 s the wash has ended: animation, sound and bubbles stop and the doors respond
		// again.
		Run("wait 4.5");
		Assert.False(w.thisAnimation.isPlaying);
		Assert.False(w.thisAudio.isPlaying);
		Assert.False(w.particle.emission.enabled);
		Assert.True(doors.active);
		Clear();
		Run("tap " + W + "doors");
		Assert.True(doors.isOpen);
		Assert.Equal("washer_doors_open", doors.GetComponent<SpriteRenderer>().sprite.name);
		// Opening after a wash starts the star particles and the clean sound; the stars stop
		// within 3.1 s.
		Assert.True(w.particleStars.emission.enabled);
		Assert.Contains("sound clean (house)", Output);
		Run("wait 3.1");
		Assert.False(w.particleStars.emission.enabled);
	}

	[Fact]
	public void InstrumentPlaysWhileItHoldsAnItem()
	{
		Start();
		MusicInstrument m = Get<MusicInstrument>("living/piano");
		// Volume switches the sound: 0 while empty, 1 while the ball is held, back to 0 with the
		// animation stopped once it is taken out.
		Assert.Equal(0, m.sourse.volume);
		Run("drag house/living/ball house/living/piano", "wait 1");
		Assert.Same(m.GetComponent<Box>(), Item("living/ball").holder);
		Assert.Equal(1, m.sourse.volume);
		Assert.True(m.sourse.isPlaying);
		Assert.True(m._animation.IsPlaying("piano_play"));
		Run("drag house/living/ball 10 -13", "wait 1");
		Assert.Equal(0, m.sourse.volume);
		Assert.False(m._animation.isPlaying);
	}

	[Fact]
	public void BookOpensWhileHeld()
	{
		Start();
		Book book = Get<Book>("living/book");
		Run("wait 0.5");
		Vector3 p = Camera.main.WorldToScreenPoint(book.transform.position);
		// Pressing, moving 40 pixels and running two frames makes a held drag; the book shows its
		// open sprite only while held.
		Engine.SetPointer(p, true);
		Engine.Frame();
		Engine.SetPointer(p + new Vector3(40, 40, 0), true);
		Engine.Frame();
		Engine.Frame();
		Assert.True(book.open.enabled);
		Assert.False(book.standing.enabled);
		Engine.SetPointer(p + new Vector3(40, 40, 0), false);
		Engine.Frame();
		Assert.False(book.open.enabled);
		Assert.True(book.standing.enabled);
		// Split giving two parts means the open sound was logged exactly once, not again on
		// release.
		Assert.Equal(2, Output.Split("sound book_open (house)").Length);
	}

	[Fact]
	public void FishSwimsBetweenItsEndsAndFanTurns()
	{
		Start();
		Fish fish = Get<Fish>("living/aquarium/fish");
		Transform fan = Find("house/laundry/fan").transform;
		float angle = fan.eulerAngles.y, t = Time.time, min = 0, max = 0;
		// Over 300 frames each step must move against the sign of localScale.x, stay within 0.05
		// of the ends, and reach both ends.
		for (int i = 0; i < 300; i++)
		{
			float x = fish.transform.localPosition.x, facing = fish.transform.localScale.x;
			Engine.Frame();
			float nx = fish.transform.localPosition.x;
			Assert.Equal(-facing, Mathf.Sign(nx - x));
			Assert.InRange(nx, fish.MinX - 0.05f, fish.MaxX + 0.05f);
			min = Mathf.Min(min, nx);
			max = Mathf.Max(max, nx);
		}
		Assert.True(min < fish.MinX + 0.05f && max > fish.MaxX - 0.05f);
		// The fan turns about y at 100 degrees per second; DeltaAngle compares the expected and
		// actual angles modulo 360.
		Assert.Equal(0, Mathf.DeltaAngle(angle + 100 * (Time.time - t), fan.eulerAngles.y), 0);
	}
}
