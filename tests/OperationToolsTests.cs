/*
 * Drives each surgery tool script through its drag-and-drop step and checks what it switches on,
 * moves, loads or destroys. Each test builds its tool with Tool from Play, which gives every unset
 * GameObject field a new object parked far off at y 50. The test then uses Place and Off to set
 * the start state the script expects. Drag presses on the tool, moves the touch onto a target and
 * releases, and Player.Run gives timed effects time to finish before positions and active flags
 * are checked. Tests share the scene load done by the Play constructor and never run in parallel.
 */
using UnityEngine;
using Xunit;

public class OperationToolsTests : Play
{
	[Fact]
	public void BothElectrodesOnBringTheXrayThenTheCheckUpTools()
	{
		// Each electrode's ElectrodeAfterPick2 is the other one, and the second is handed the
		// first's background, machine, X-ray and tools, so the shared objects checked below are
		// the ones both scripts act on.
		var first = Tool<DragElectrode1>(-0.9f, -3.67f);
		var second = Tool<DragElectrode2>(0.32f, -3.67f);
		(first.ElectrodeAfterPick2, second.ElectrodeAfterPick2) = (second.gameObject, first.gameObject);
		(second.Background, second.Machine, second.Xray, second.XrayPointer) = (first.Background, first.Machine, first.Xray, first.XrayPointer);
		(second.Bottle, second.Picker, second.Cotton, second.ToolParticle) = (first.Bottle, first.Picker, first.Cotton, first.ToolParticle);
		// These start hidden and the background starts transparent, so the later activeSelf and
		// alpha above 0.5 checks pass only if the scripts turn them on and fade the background in.
		Off(first.Xray, first.XrayPointer, first.ToolParticle);
		first.Background.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		Drag(first, first.Pointer);
		// The pointer was parked at y 50, so this fixed spot comes from the script, not from where
		// the touch ended.
		Assert.Equal(new Vector3(-1.02f, 0.6f, 0), first.transform.position);
		Player.Run(1);
		// One electrode alone must not move the machine; it reaches x -0.3 only after the second
		// drop.
		Assert.NotEqual(-0.3f, X(first.Machine));
		Drag(second, second.Pointer);
		Player.Run(1);
		Assert.Equal(-0.3f, X(first.Machine));
		Assert.True(first.Xray.activeSelf && first.Background.GetComponent<tk2dSprite>().color.a > 0.5f);
		Player.Run(1);
		Assert.True(first.XrayPointer.activeSelf);
		// After 3.6 more seconds the machine and both electrodes have slid to x -8, and the
		// bottle, picker and cotton have reached their own x values.
		Player.Run(3.6f);
		Assert.True(first.ToolParticle.activeSelf);
		Assert.False(first.Background.activeSelf);
		foreach (var (moved, x) in new[] { (first.Machine, -8f), (first.gameObject, -8f), (second.gameObject, -8f), (first.Bottle, -2.09f), (first.Picker, 1.66f), (first.Cotton, -0.33f) })
			Assert.Equal(x, X(moved));
	}

	[Fact]
	public void ThoracoscopeOntoThePointerLoadsTheOperation()
	{
		var scope = Tool<DragThorascope>(0, -4.17f);
		Off(scope.StarParticles);
		Drag(scope, scope.Pointer);
		Assert.True(scope.StarParticles.activeSelf);
		// A second after the drop, the Operation scene has replaced the MainMenu scene loaded by
		// Play.
		Player.Run(1);
		Assert.Equal("Operation", Application.loadedLevelName);
	}

	[Fact]
	public void MarkerDrawsTheLinesThenBringsTheScalpel()
	{
		var marker = Tool<DragMarker>(-3.03f, 0.735f);
		Off(marker.NextTool, marker.StarParticle);
		// The lines leave their parking spot for (1,1) and start at zero scale, so their growth is
		// measured from nothing.
		Place(marker.Lines, 1, 1);
		marker.Lines.transform.localScale = new Vector3(0, 0, 1);
		Drag(marker, marker.Lines);
		Player.Run(1.5f);
		// A y scale of 0.45 to 0.55 after 1.5 of the 3 seconds shows the lines grow gradually
		// rather than at once.
		Assert.InRange(marker.Lines.transform.localScale.y, 0.45f, 0.55f);
		Player.Run(1.5f);
		Assert.Equal(1, marker.Lines.transform.localScale.x);
		Assert.True(marker.StarParticle.activeSelf && marker.nextButton.GetComponent<ScaleTo>().enabled);
		Player.Run(1);
		Assert.True(marker.NextTool.activeSelf);
		Assert.False(marker.gameObject.activeSelf);
		Assert.Equal(-6.84f, X(Child(marker.Buttons, 0)));
		Assert.Equal(-3.96f, X(Child(marker.Buttons, 1)));
	}

	[Fact]
	public void ScalpelCutsAlongTheLineThenBringsTheOpeners()
	{
		var scalpel = Tool<DragScalpel>(-3.97f, 0.042f);
		Off(scalpel.NextTool, scalpel.StarParticle);
		// ScalCollider is parented to the scalpel at its own position, so it follows the scalpel
		// through the drag.
		Place(scalpel.ScalCollider, -3.97f, 0.042f, scalpel.gameObject);
		Place(scalpel.Cut, 1, 1);
		scalpel.Cut.transform.localScale = scalpel.Blood.transform.localScale = new Vector3(0, 0, 1);
		Drag(scalpel, scalpel.Cut);
		// Make leaves the AudioSource disabled, so it being on right after the drop shows the
		// script started the sound.
		Assert.True(scalpel.GetComponent<AudioSource>().enabled);
		Player.Run(3);
		Assert.Equal(1, scalpel.Cut.transform.localScale.x);
		Assert.True(scalpel.NextTool.activeSelf && scalpel.StarParticle.activeSelf);
		Assert.False(scalpel.gameObject.activeSelf || scalpel.Lines.activeSelf);
		Player.Run(1);
		// Blood starts at zero scale and reaches full x scale one second after the cut has
		// finished.
		Assert.Equal(1, scalpel.Blood.transform.localScale.x);
		Assert.Equal(-6.77f, X(Child(scalpel.Buttons, 1)));
		Assert.Equal(-3.96f, X(Child(scalpel.Buttons, 2)));
	}

	// iTween turns the short way: picked up at rest and let go where it lies, the scalpel turns only between its two angles.
	[Fact]
	public void ScalpelPickedUpAndLetGoTurnsTheShortWay()
	{
		var scalpel = Tool<DragScalpel>(-3.97f, 0.042f);
		// -48.87 degrees reads back as eulerAngles.z 311.13; the range below allows 0.01 beyond
		// the two angles 311.13 and 316.
		scalpel.transform.rotation = Quaternion.Euler(0, 0, -48.87f);
		// The touch is pressed but never moved; it is held for 20 frames, released at frame 20,
		// and watched for 20 more.
		Player.Press(Screen(-3.97f, 0.042f));
		for (int frame = 0; frame < 40; frame++)
		{
			if (frame == 20)
				Player.Release();
			Player.Frame();
			// A value outside 311.12 to 316.01 on any frame would mean the turn went the long way,
			// through 0 degrees.
			Assert.InRange(scalpel.transform.rotation.eulerAngles.z, 360 - 48.88f, 360 - 43.99f);
			if (frame == 19 || frame == 39)
				Assert.Equal(frame == 19 ? 316 : 311.13f, scalpel.transform.rotation.eulerAngles.z, 2);
		}
	}

	[Fact]
	public void OpenersPlacedInTurnOpenTheSkin()
	{
		var opener = Tool<DragOpener>(-4, 0);
		(opener.posx, opener.posy) = (-4, 0);
		// Both openers become hidden children of openers at x 1 and -1, so each drop must show one
		// of them, in order.
		Place(Child(opener.openers, 0), 1, 0, opener.openers);
		Place(Child(opener.openers, 1), -1, 0, opener.openers);
		Off(Child(opener.openers, 0), Child(opener.openers, 1), opener.SkinOpening, opener.BaloonPart);
		Drag(opener, opener.Pointer);
		Assert.True(Child(opener.openers, 0).activeSelf);
		Assert.False(opener.SkinOpening.activeSelf);
		Player.Run(0.2f);
		Drag(opener, opener.Pointer);
		Assert.True(Child(opener.openers, 1).activeSelf && opener.SkinOpening.activeSelf && opener.BaloonPart.activeSelf);
		Assert.False(opener.Cut.activeSelf);
		Player.Run(1);
		Assert.Equal(new Vector3(1.91f, -0.24f, 0), Child(opener.openers, 0).transform.position);
		Assert.Equal(0.07f, X(Child(opener.openers, 1)));
		// Unity's overloaded == makes a destroyed component equal null, so this asserts the opener
		// was destroyed; its fields still hold the references read below.
		Assert.True(opener == null);
		Player.Run(1);
		Assert.Equal(4.24f, X(opener.NextButton));
	}

	[Fact]
	public void PickerPullsTheLayersAsideAndBringsEachNextTool()
	{
		var picker = Tool<DragPicker>(-4.27f, 0.23f);
		Place(picker.Pointer, -1, 0);
		Off(picker.Cutter, picker.Scissor, picker.Baloons);
		float layer1 = X(Child(picker.layers, 1));
		// Each of the 8 drops on the pointer is given 2.5 seconds before the checks.
		for (int step = 0; step < 8; step++)
		{
			Drag(picker, picker.Pointer);
			Player.Run(2.5f);
			if (step == 0)
				Assert.Equal(layer1 + 4.75f, X(Child(picker.layers, 1)), 3);
			// After every second drop the picker has switched itself off; the test turns it back
			// on so the same script takes the next drop.
			if (step % 2 == 1)
			{
				Assert.False(picker.gameObject.activeSelf);
				picker.gameObject.SetActive(true);
			}
			// Worked through: step 0 shows no new tool, steps 1 to 2 show the cutter, steps 3 to 6
			// add the scissor, and only step 7 adds the balloons.
			Assert.Equal(step >= 1, picker.Cutter.activeSelf);
			Assert.Equal(step >= 3, picker.Scissor.activeSelf);
			Assert.Equal(step >= 7, picker.Baloons.activeSelf);
		}
		Player.Run(1);
		Assert.Equal(-2f, X(picker.ribstray));
		Assert.Equal(-4.086f, X(picker.ScissorButton));
		Assert.Equal(4.24f, X(picker.NextButton));
	}

	[Fact]
	public void RibCutterCutsEachPointerThenTraysTheRibs()
	{
		var cutter = Tool<DragCutter>(-4.1f, -0.04f);
		// Pointers becomes an object with 3 children, each with one child of its own as Make
		// gives, laid out at x -1, 0 and 1, y 2.
		cutter.Pointers = Make("Pointers", 3);
		for (int i = 0; i < 3; i++)
			Place(Child(cutter.Pointers, i), i - 1, 2, cutter.Pointers);
		Off(cutter.NextTool, cutter.CutterAnim);
		for (int i = 0; i < 3; i++)
		{
			Drag(cutter, Child(cutter.Pointers, i));
			Assert.True(cutter.CutterAnim.activeSelf);
			Assert.False(Child(cutter.Pointers, i).activeSelf);
			Player.Run(1.5f);
		}
		Player.Run(1);
		Assert.True(cutter.NextTool.activeSelf && cutter.StarParticles.activeSelf);
		Assert.False(cutter.Lines.activeSelf);
		Player.Run(1);
		// Two seconds after the last cut, the ribs and the cutter are destroyed and the tray's
		// first child shows.
		Assert.True(cutter.Ribs == null && cutter == null && Child(cutter.Tray, 0).activeSelf);
		Player.Run(1);
		Assert.Equal(-10f, X(cutter.Tray));
		Assert.Equal(-4.086f, X(cutter.NextButton));
	}

	[Fact]
	public void RibsBackOntoThePointerBringTheNextButtonAndPin()
	{
		var ribs = Tool<DragRibs>(-2, -2.71f);
		Off(ribs.pin, ribs.StarParticles);
		Drag(ribs, ribs.Pointer);
		// The sorting order changes at once, before any time passes.
		Assert.Equal(6, ribs.GetComponent<tk2dSprite>().SortingOrder);
		Player.Run(1);
		Assert.True(ribs.StarParticles.activeSelf && ribs.pin.activeSelf && ribs.nextbutton.GetComponent<ScaleTo>().enabled);
		Assert.False(ribs.GetComponent<BoxCollider>().enabled);
		Player.Run(1);
		Assert.Equal(-10f, X(ribs.tray));
		Assert.Equal(-4.086f, X(ribs.nextbutton));
	}

	[Fact]
	public void ScissorCutsTheHeartOutAndBringsTheNewHeart()
	{
		var scissor = Tool<DragScissor>(-4.01f, 0.66f);
		// Only the first of the generated pointers is brought into reach, so one cut completes the
		// scissor step.
		Place(Child(scissor.Pointers, 0), 1, 1, scissor.Pointers);
		Off(scissor.ScissorAnim, scissor.StarParticle);
		Drag(scissor, Child(scissor.Pointers, 0));
		Assert.True(scissor.ScissorAnim.activeSelf);
		Player.Run(2);
		Assert.True(scissor.StarParticle.activeSelf);
		Player.Run(2);
		Assert.True(scissor.Heart == null && scissor == null);
		Player.Run(1);
		Assert.Equal(-10f, X(scissor.Tray));
		Assert.Equal(3.02f, X(scissor.VeinsTray));
		Assert.Equal(3.08f, X(scissor.NewHeart));
	}

	[Fact]
	public void NewHeartPlacedBeatsAndBringsTheNextTool()
	{
		var heart = Tool<DragHeart>(3.06f, -1.72f);
		Off(heart.pin, heart.Nextttool);
		Drag(heart, heart.Pointer);
		Player.Run(1);
		// Make leaves both of these disabled, so they being on shows the script started the beat.
		Assert.True(heart.GetComponent<Animator>().enabled && heart.GetComponent<AudioSource>().enabled);
		Player.Run(2);
		Assert.Equal(10f, X(heart.tray));
		Assert.Equal(-4.086f, X(heart.nextbutton));
		Assert.True(heart.pin.activeSelf && heart.Nextttool.activeSelf);
	}

	[Fact]
	public void FourVeinsOnTheirPointsShowTheEcgLine()
	{
		// veinCounter is a shared GameManager value, so it is zeroed before the four veins are
		// counted.
		GameManager.Instance.veinCounter = 0;
		var veins = new DragVein[4];
		for (int i = 0; i < 4; i++)
		{
			// The veins start at x -4 to -1, y -3, and each targets its own point at x -1.5, -0.5,
			// 0.5 or 1.5, y 2.
			veins[i] = Tool<DragVein>(i - 4, -3);
			(veins[i].pointposx, veins[i].pointposy) = (i - 1.5f, 2);
			Off(veins[i].heartvein);
			// Veins 1 to 3 take vein 0's trays, ECG, heart and particles, so all four act on one
			// shared set.
			if (i > 0)
				(veins[i].veintray, veins[i].ecg, veins[i].hearttray, veins[i].heart, veins[i].StarParticles) = (veins[0].veintray, veins[0].ecg, veins[0].hearttray, veins[0].heart, veins[0].StarParticles);
		}
		Off(Child(veins[0].ecg, 0));
		foreach (var vein in veins)
		{
			Drag(vein, vein.Pointer);
			Assert.True(vein.heartvein.activeSelf);
		}
		Assert.False(veins[0].gameObject.activeSelf);
		Player.Run(1);
		Assert.True(Child(veins[0].ecg, 0).activeSelf && veins[0].StarParticles.activeSelf);
		// The counter is back at 0 after the fourth vein, so it resets once all four are placed.
		Assert.Equal(0, GameManager.Instance.veinCounter);
		Assert.Equal(-3.25f, X(veins[0].ecg));
		Player.Run(1);
		Assert.True(veins[0].veintray == null);
		Assert.Equal(3.06f, X(veins[0].heart));
	}

	[Fact]
	public void TongsOnTheHeartRestartItsBeat()
	{
		var tongs = Tool<DragTong>(-4.33f, 0.87f);
		Place(tongs.Heart, 1, 1);
		Off(tongs.TongonHeart);
		// A drop away comes first, with 0.3 seconds to return, so the real drop starts after a
		// failed try.
		DropAway(tongs);
		Player.Run(0.3f);
		Drag(tongs, tongs.Heart);
		Assert.True(tongs.TongonHeart.activeSelf);
		Player.Run(1);
		Assert.True(tongs.TongonHeart.GetComponent<Animator>().enabled);
		Player.Run(2);
		Assert.True(tongs.Heart.GetComponent<Animator>().enabled && tongs.Heart.GetComponent<AudioSource>().enabled);
		Assert.False(tongs.TongonHeart.activeSelf);
		Player.Run(2);
		Assert.Equal(-4.086f, X(tongs.nextbutton));
		Assert.True(tongs.nextbutton.GetComponent<ScaleTo>().enabled);
	}

	[Fact]
	public void SkinCutterCutsThenClearsTheWayForTheSuction()
	{
		var cutter = Tool<DragSkinCutter>(0, -4.28f);
		Off(cutter.StarParticles);
		Drag(cutter, cutter.Pointer);
		Assert.True(cutter.GetComponent<Animator>().enabled && cutter.GetComponent<AudioSource>().enabled);
		// Seven seconds of cutting pass before the particles show and the sound and animation are
		// back off.
		Player.Run(7);
		Assert.True(cutter.StarParticles.activeSelf);
		Assert.False(cutter.GetComponent<AudioSource>().enabled || cutter.GetComponent<Animator>().enabled);
		Player.Run(1);
		foreach (var (moved, x) in new[] { (cutter.SkinLayer, 9f), (cutter.Hook, 9f), (cutter.SkinToHold, 9f), (cutter.Suction, 0f), (cutter.gameObject, -8f) })
			Assert.Equal(x, X(moved));
	}

	[Fact]
	public void NeedleStitchesEachPointThenBringsTheTongs()
	{
		var needle = Tool<DragNeedle>(-4.21f, 0.18f);
		needle.stitches = Make("stitches", 3);
		for (int i = 0; i < 3; i++)
			Place(Child(needle.stitches, i), i - 1, 1, needle.stitches);
		// All three stitches start hidden; each drop, given 1.2 seconds, must show the one it
		// landed on.
		Off(Child(needle.stitches, 0), Child(needle.stitches, 1), Child(needle.stitches, 2), needle.Tongs, needle.StarParticle);
		for (int i = 0; i < 3; i++)
		{
			Drag(needle, Child(needle.stitches, i));
			Player.Run(1.2f);
			Assert.True(Child(needle.stitches, i).activeSelf);
		}
		Assert.True(needle.StarParticle.activeSelf);
		Player.Run(1);
		Assert.True(needle.Tongs.activeSelf);
		Assert.False(needle.gameObject.activeSelf);
		Player.Run(1);
		Assert.Equal(-4.086f, X(needle.NextButton));
	}

	[Fact]
	public void StitchingEachNeedlePointThenTheBandage()
	{
		var leaf = Tool<LeafDragScript>(-4.06f, -2.4f);
		// WoundS gets four children; child 0 is left alone, and children 1 to 3 are each hidden
		// and must appear after one drop, so the bandage comes only after the third.
		leaf.WoundS = Make("WoundS", 4);
		Place(leaf.Cut, 0, 2);
		Off(leaf.Bandage, leaf.StarParticles);
		for (int i = 1; i < 4; i++)
		{
			Off(Child(leaf.WoundS, i));
			Assert.False(leaf.Bandage.activeSelf);
			Drag(leaf, leaf.NeedelPoint);
			Assert.True(Child(leaf.WoundS, i).activeSelf);
		}
		Assert.True(leaf.Bandage.activeSelf && leaf.StarParticles.activeSelf);
		Assert.False(leaf.gameObject.activeSelf || leaf.Cut.activeSelf);
		Player.Run(1);
		Assert.Equal(4.24f, X(leaf.nextButton));
	}

	/// <summary>
	/// DroppedElsewhere makes each tool at (-1,-1), so only the script's own return can put it at
	/// these coordinates, checked to 3 decimals. It also checks that any button's renderer and
	/// ScaleTo are on and that pointer fields are hidden, except a ToolPointer, which must show.
	/// </summary>
	[Theory]
	[InlineData(typeof(DragElectrode1), -0.9f, -3.67f)]
	[InlineData(typeof(DragElectrode2), 0.32f, -3.67f)]
	[InlineData(typeof(DragThorascope), 0f, -4.17f)]
	[InlineData(typeof(DragMarker), -3.03f, 0.735f)]
	[InlineData(typeof(DragScalpel), -3.97f, 0.042f)]
	[InlineData(typeof(DragOpener), 0f, 0f)]
	[InlineData(typeof(DragPicker), -4.27f, 0.23f)]
	[InlineData(typeof(DragCutter), -4.1f, -0.04f)]
	[InlineData(typeof(DragRibs), -2f, -2.71f)]
	[InlineData(typeof(DragScissor), -4.01f, 0.66f)]
	[InlineData(typeof(DragHeart), 3.06f, -1.72f)]
	[InlineData(typeof(DragVein), 0f, 0f)]
	[InlineData(typeof(DragTong), -4.33f, 0.87f)]
	[InlineData(typeof(DragSkinCutter), 0f, -4.28f)]
	[InlineData(typeof(DragNeedle), -4.21f, 0.18f)]
	[InlineData(typeof(LeafDragScript), -4.06f, -2.4f)]
	public void ToolDroppedElsewhereGoesBack(System.Type type, float x, float y) => DroppedElsewhere(type, x, y);
}
