/*
 * Drives the girl, her face and the house items with the pointer and the command runner, then
 * checks the mouth sprite, the closed-lids object, printed "sound" lines and positions. Each test
 * calls Start first. Hold, Over and Release keep the pointer pressed across frames, so the state
 * while an item touches a target, or just after it leaves, can be checked. Clear empties Output so
 * a later assertion sees only what followed.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Feeding, reactions to tools, dressing, drinking and sleep of the example's characters, and the mouth and bed rules.
/// </summary>
public class CharacterTests : GameTest
{
	/// <summary>
	/// Path prefixes ending in '/', so part names append directly; tests trim the slash when the
	/// face object itself is the target.
	/// </summary>
	const string Girl = "house/girl/", Face = Girl + "face/";

	static string MouthSprite => Find(Face + "mouth/sprite").GetComponent<SpriteRenderer>().sprite.name;

	static bool LidsClosed => Find(Face + "lids/closed").activeSelf;

	static Mouth Mouth => Find(Face + "mouth").GetComponent<Mouth>();

	/// <summary>
	/// Substring(6) drops the leading "house/", so "house/food" looks up the child "food" under the
	/// house; gives true when no such child exists, and only fits paths under house.
	/// </summary>
	static bool Gone(string path) => !Commands.Find("house").transform.Find(path.Substring(6));

	/// <summary>
	/// Screen point of the centre of the object's 2D collider bounds, used wherever the pointer
	/// must land on an object.
	/// </summary>
	static Vector3 At(string path) => Camera.main.WorldToScreenPoint(Find(path).GetComponent<Collider2D>().bounds.center);

	// Presses on an item and holds it over a target (an object or a world point) for that long.
	static void Hold(string item, string target, float seconds)
	{
		Engine.SetPointer(At(item), true);
		// One frame with the pointer down on the item runs before the pointer moves to the target.
		Engine.Frame();
		Over(target, seconds);
	}

	/// <summary>
	/// A target with a space is read as world x and y: "2 -3" gives the screen point of (2, -3, 0),
	/// the spot the tests use away from the face. The pointer stays down while Engine.Run advances
	/// the time.
	/// </summary>
	static void Over(string target, float seconds)
	{
		string[] p = target.Split(' ');
		Engine.SetPointer(p.Length > 1 ? Camera.main.WorldToScreenPoint(new Vector3(float.Parse(p[0]), float.Parse(p[1]), 0)) : At(target), true);
		Engine.Run(seconds);
	}

	/// <summary>
	/// Lifts the pointer where it already is and runs one frame so the drop is handled there.
	/// </summary>
	static void Release()
	{
		Engine.SetPointer(Input.mousePosition, false);
		Engine.Frame();
	}

	[Fact]
	public void FoodIsEatenAndOtherItemsAreNot()
	{
		Start();
		Hold("house/food", Face + "mouth", 0.2f);
		Assert.Equal("mouth_open", MouthSprite);
		Assert.Contains("sound issizioja (mouth)", Output);
		Release();
		Assert.Equal("mouth_eating", MouthSprite);
		Assert.Contains("sound valgo (mouth)", Output);
		Assert.Equal(new Color(1, 0.2f, 0.1f), Mouth.particle.startColor);
		Assert.True(Mouth.particle.emission.enabled);
		Run("wait 0.5");
		Assert.True(Gone("house/food"));
		// Clear drops the food's lines, so the check for "issizioja" below sees only the sponge's
		// run.
		Clear();
		Run("drag house/sponge " + Face + "mouth", "wait 0.5");
		Assert.DoesNotContain("issizioja", Output);
		Assert.False(Gone("house/sponge"));
		Assert.True(Find("house/sponge").transform.position.y < -4);
	}

	[Fact]
	public void EatingTiming()
	{
		Start();
		// The open mouth closes once the food stops touching it.
		Hold("house/food", Face + "mouth", 0.2f);
		// Moving to (2, -3) takes the food off the mouth: 0.05 s later it is still open, and after
		// 0.1 s it is neutral.
		Over("2 -3", 0.05f);
		Assert.Equal("mouth_open", MouthSprite);
		Run("wait 0.05");
		Assert.Equal("mouth_neutral", MouthSprite);
		Release();
		// Taken: gone after 0.3 s, particles for 0.6 s, the eating face kept meanwhile.
		Run("wait 0.5", "drag house/food " + Face + "mouth", "wait 0.25");
		Assert.False(Gone("house/food"));
		Assert.Equal("mouth_eating", MouthSprite);
		Run("wait 0.1");
		Assert.True(Gone("house/food"));
		Assert.True(Mouth.eating);
		Run("wait 0.3");
		Assert.False(Mouth.eating);
		Assert.False(Mouth.particle.emission.enabled);
		Assert.Equal("mouth_eating", MouthSprite);
	}

	[Fact]
	public void ToolsMakeTheirFaces()
	{
		Start();
		Run("drag house/sponge " + Girl + "bodyArea");
		Assert.Contains("sound juokiasi (mouth)", Output);
		Assert.True(LidsClosed);
		Assert.Equal("mouth_smile", MouthSprite);
		Run("wait 0.5");
		Assert.False(LidsClosed);
		Assert.Equal("mouth_neutral", MouthSprite);
		Run("drag house/hairdryer " + Face + "headArea");
		Assert.Contains("sound juokiasi_fenas (mouth)", Output);
		Assert.True(LidsClosed);
		Run("wait 0.5", "drag house/shampoo " + Face + "headArea");
		Assert.Contains("sound malonumo_juokas (mouth)", Output);
		Assert.Equal("mouth_smile", MouthSprite);
		Assert.False(LidsClosed);
		// The shampoo and the wateringpot each get 1.5 s before the next step, while 0.5 s is
		// enough for the sponge's face to clear.
		Run("wait 1.5", "drag house/wateringpot " + Face + "headArea");
		Assert.Contains("sound neigimas (mouth)", Output);
		Assert.Equal("mouth_eating", MouthSprite);
		Run("wait 1.5");
		Assert.Equal("mouth_neutral", MouthSprite);
	}

	[Fact]
	public void ReactionsLastWhileTheToolTouches()
	{
		Start();
		AudioSource voice = Mouth.audioSource;
		// The giggle loop outlasts its 0.3 s timer while the sponge stays, then ends 0.3 s after it leaves.
		Hold("house/sponge", Face + "headArea", 1);
		Assert.True(LidsClosed);
		Assert.True(voice.isPlaying && voice.loop);
		// Off the head, the lids are still closed after 0.25 s and open after 0.35 s, with the
		// voice stopped, matching the 0.3 s end.
		Over("2 -3", 0.25f);
		Assert.True(LidsClosed);
		Over("2 -3", 0.1f);
		Assert.False(LidsClosed);
		Assert.False(voice.isPlaying);
		Assert.Equal("mouth_neutral", MouthSprite);
		Release();
		// The negative face plays once per clip length (1 s) plus delay: twice in 1.5 s of calls.
		Clear();
		Hold("house/wateringpot", Face + "headArea", 1.5f);
		// Split gives one more piece than there are matches, so 3 pieces means exactly two
		// neigimas lines.
		Assert.Equal(3, Output.Split("sound neigimas").Length);
		Release();
		Clear();
		// The shampoo's smile also outlasts its touch: held 0.1 s, it is still smiling 0.2 s after
		// leaving and neutral by 0.35 s.
		Hold("house/shampoo", Face + "headArea", 0.1f);
		Over("2 -3", 0.2f);
		Assert.Equal("mouth_smile", MouthSprite);
		Over("2 -3", 0.15f);
		Assert.Equal("mouth_neutral", MouthSprite);
		Release();
	}

	[Fact]
	public void HatOnTheHeadSurprises()
	{
		Start();
		Run("drag house/hat " + Face + "head", "wait 0.5");
		Box head = Find(Face + "head").GetComponent<Box>();
		Dragable hat = Find("house/hat").GetComponent<Dragable>();
		Assert.Same(head, hat.holder);
		Assert.Equal(5.8f, hat.transform.position.x, 3);
		Assert.Contains("sound nustemba (mouth)", Output);
		Assert.Equal("mouth_smile", MouthSprite);
		Run("wait 1");
		Assert.Equal("mouth_neutral", MouthSprite);
		Near(new Vector3(0, 0.05f, 0), Find(Face + "mouth/sprite").transform.localPosition);
		// Dragging the girl to (3, -4) carries the held hat with her: its x becomes 3 and the head
		// still holds it.
		Run("drag house/girl 3 -4", "wait 1");
		Assert.Equal(3, hat.transform.position.x, 3);
		Assert.Same(head, hat.holder);
	}

	[Fact]
	public void DrinkingOverASecondEndsWithASigh()
	{
		Start();
		// TrimEnd makes the target the face object itself, "house/girl/face"; holding for 1.2 s
		// keeps the drink over a second.
		Hold("house/juice", Face.TrimEnd('/'), 1.2f);
		Assert.Contains("sound geria (mouth)", Output);
		Assert.Equal("mouth_open", MouthSprite);
		Assert.True(Find(Face + "mouth/sprite").transform.localScale.x < 0.5f);
		Over("2 -3", 0.1f);
		Assert.Equal("mouth_neutral", MouthSprite);
		Assert.Contains("sound atsidusta_po_gerimo (mouth)", Output);
		Release();
	}

	[Fact]
	public void ShortDrinkHasNoSigh()
	{
		Start();
		// The drag and 0.5 s wait make a drink shorter than a second, so no sigh follows.
		Run("drag house/juice " + Face.TrimEnd('/'), "wait 0.5");
		Assert.Contains("sound geria (mouth)", Output);
		Assert.Equal("mouth_neutral", MouthSprite);
		Assert.DoesNotContain("atsidusta_po_gerimo", Output);
		// The face never takes the glass: it falls to the floor.
		Assert.Null(Find("house/juice").GetComponent<Dragable>().holder);
		Assert.True(Find("house/juice").transform.position.y < -4);
	}

	[Fact]
	public void BedSleepsOneCharacter()
	{
		Start();
		Dragable girl = Find("house/girl").GetComponent<Dragable>();
		EyeCovers eyes = Find(Face + "lids").GetComponent<EyeCovers>();
		Run("send house/bed SetActive false");
		Assert.DoesNotContain("Exception", Output);
		Run("drag house/girl house/bed", "wait 1");
		Assert.Same(girl, Scene.bed.characterInBed);
		// Lying down is a z rotation of 270 degrees, with her x set to the bed's x.
		Assert.Equal(270, girl.transform.eulerAngles.z, 1);
		Assert.Equal(Scene.bed.transform.position.x, girl.transform.position.x, 3);
		Assert.True(eyes.isSleeping && LidsClosed);
		Assert.Contains("sound miega (mouth)", Output);
		Assert.Equal("mouth_open", MouthSprite);
		// A second character is refused while the girl is in bed: the boy is not held and stays
		// upright.
		Run("drag house/boy house/bed", "wait 1");
		Assert.Same(girl, Scene.bed.characterInBed);
		Assert.Null(Find("house/boy").GetComponent<Dragable>().holder);
		Assert.Equal(0, Find("house/boy").transform.eulerAngles.z, 1);
		// Dragging the girl away empties the bed, stands her up and wakes her.
		Run("drag house/girl 3 -4", "wait 1");
		Assert.Null(Scene.bed.characterInBed);
		Assert.Equal(0, girl.transform.eulerAngles.z, 1);
		Assert.False(eyes.isSleeping || LidsClosed);
		Assert.Equal("mouth_neutral", MouthSprite);
	}

	[Fact]
	public void BedTakesOnlyCharactersOnTheirSide()
	{
		Start();
		Run("drag house/shampoo house/bed", "wait 1");
		Assert.Null(Scene.bed.characterInBed);
		Assert.Null(Find("house/shampoo").GetComponent<Dragable>().holder);
		// With LeftSide false the boy is taken and lies at 90 degrees, not the 270 the girl gets
		// in BedSleepsOneCharacter.
		Scene.bed.LeftSide = false;
		Run("drag house/boy house/bed", "wait 1");
		Assert.Same(Scene.boy.gameObject, Scene.bed.characterInBed.gameObject);
		Assert.Equal(90, Scene.boy.transform.eulerAngles.z, 1);
	}
}
