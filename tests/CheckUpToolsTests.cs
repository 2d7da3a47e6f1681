/*
 * Builds each check-up tool and decoration script on plain objects, plays the player's part with
 * drags, presses and the game clock, then asserts on what the script changed. Most tests run in
 * the same order: create the script with Tool, pass to Off the objects the tool is expected to
 * switch on, set targets with Place, drag the tool with Drag, step time with Player.Run, then
 * check active flags, positions, scales, text and sound. X, Y and Child read back positions and
 * children of the built objects. BpMachineOnTheArm and Spray hold setup that two tests each share.
 */
using UnityEngine;
using Xunit;

public class CheckUpToolsTests : Play
{
	[Fact]
	public void DecorationsBobSwingAndPulse()
	{
		var hand = Tool<HandPointer>(0, 1);
		var swing = Tool<RotationItween>();
		var pulse = new GameObject("Button").AddComponent<ScaleTo>();
		var doctor = new GameObject("Doctor").AddComponent<DoctorScaleTo>();
		pulse.ScaleDown = doctor.ScaleDown = 0.8f;
		pulse.ScaleUp = doctor.ScaleUp = 1.2f;
		pulse.Speed = doctor.Speed = 0.01f;
		// low and high both start at 1, so they record only how far the scale goes below or above
		// 1. low follows the x scale and high the y scale of both pulsing objects.
		float low = 1, high = 1;
		for (int frame = 0; frame < 90; frame++)
		{
			Player.Frame();
			low = System.Math.Min(low, System.Math.Min(pulse.transform.localScale.x, doctor.transform.localScale.x));
			high = System.Math.Max(high, System.Math.Max(pulse.transform.localScale.y, doctor.transform.localScale.y));
			// The hand pointer's y is expected between -0.55 and -0.45 on both frame 29 and frame
			// 89. The swing is expected at 180 degrees on frame 59 but at 90 at the end, so the
			// two decorations move on different cycles.
			if (frame == 29)
				Assert.InRange(Y(hand.gameObject), -0.55f, -0.45f);
			if (frame == 59)
				Assert.Equal(180f, swing.transform.rotation.eulerAngles.z, 3);
		}
		Assert.InRange(Y(hand.gameObject), -0.55f, -0.45f);
		Assert.Equal(90f, swing.transform.rotation.eulerAngles.z, 3);
		// The ranges allow each pulse to pass its limit by at most 0.01: low must land in 0.79 to
		// 0.801 and high in 1.2 to 1.21, against the ScaleDown of 0.8 and ScaleUp of 1.2 set
		// above.
		Assert.InRange(low, 0.79f, 0.801f);
		Assert.InRange(high, 1.2f, 1.21f);
	}

	[Fact]
	public void GermWandersInsideTheMarkers()
	{
		// Four markers named xMin, xMax, yMin and yMax sit one unit out on each axis, and the germ
		// is expected to wander between them.
		foreach (var (name, x, y) in new[] { ("xMin", -1f, 0f), ("xMax", 1f, 0f), ("yMin", 0f, -1f), ("yMax", 0f, 1f) })
			new GameObject(name).transform.localPosition = new Vector3(x, y, 0);
		var germ = new GameObject("Germ").AddComponent<Germ>();
		float farthest = 0;
		for (int frame = 0; frame < 600; frame++)
		{
			Player.Frame();
			farthest = System.Math.Max(farthest, System.Math.Max(System.Math.Abs(X(germ.gameObject)), System.Math.Abs(Y(germ.gameObject))));
		}
		// farthest is the largest |x| or |y| seen over 600 frames. At least 0.5 shows the germ
		// moved; at most 1.05 allows 0.05 past a marker.
		Assert.InRange(farthest, 0.5f, 1.05f);
	}

	[Fact]
	public void SmashingAllEightGermsStopsTheirSoundAndBringsTheHook()
	{
		var germs = new GameObject("Germs");
		GameObject hook = Make("Hook", 0, 5, 3), star = Make("Star"), sound = Make("GermSound", 0, 9, 9);
		Off(star);
		sound.GetComponent<AudioSource>().enabled = true;
		// The eight germs go under Germs at x = i - 3.5, from -3.5 to 3.5 in steps of one, and the
		// press below aims at that same point for germ i.
		for (int i = 0; i < 8; i++)
		{
			var germ = Make("Germ", 0, i - 3.5f, 0, germs).AddComponent<GermSmashing>();
			(germ.Germs, germ.Hook, germ.StarParticle, germ.GermSound) = (germs, hook, star, sound);
		}
		for (int i = 0; i < 8; i++)
		{
			// Each smash starts that germ's sound at once. Half a second later the germ is
			// expected to be inactive with an x scale of 0.
			Player.Press(Screen(i - 3.5f, 0));
			Player.Release();
			Assert.True(Child(germs, i).GetComponent<AudioSource>().isPlaying);
			Player.Run(0.5f);
			Assert.False(Child(germs, i).activeSelf);
			Assert.Equal(0, Child(germs, i).transform.localScale.x);
		}
		// After the eighth germ, the star shows and the shared germ sound is disabled. The hook,
		// made away from x 0, is expected at x 0 half a second later.
		Assert.True(star.activeSelf);
		Assert.False(sound.GetComponent<AudioSource>().enabled);
		Player.Run(0.5f);
		Assert.Equal(0, X(hook));
	}

	[Fact]
	public void BottleCapTouchedMakesThePickerTouchable()
	{
		var cap = Tool<BottleCap>(1, 1);
		// The picker's collider is switched off first, so the check after the press shows that the
		// cap turned it back on. No time is stepped, so the cap hides itself within the press.
		cap.Picker.GetComponent<BoxCollider>().enabled = false;
		Player.Press(Screen(1, 1));
		Assert.True(cap.Picker.GetComponent<BoxCollider>().enabled && cap.Picker.GetComponent<ScaleTo>().enabled);
		Assert.True(cap.GetComponent<AudioSource>().enabled);
		Assert.False(cap.gameObject.activeSelf);
	}

	[Fact]
	public void TongueDepressorOntoThePointerOpensTheMouthAndShowsTheNextTool()
	{
		var leaf = Tool<CheckUpLeaf>(-4, 0);
		// Each object given to Off is one that the assertions later expect the tool to have
		// switched on.
		Off(leaf.SadMouth, leaf.Nexttool, leaf.StarParticles);
		Place(leaf.SteelPointer, 1, 1);
		Drag(leaf, leaf.SteelPointer);
		// Right after the drag, the leaf's BoxCollider is gone, so the leaf cannot be picked up
		// again.
		Assert.True(leaf.SadMouth.activeSelf && leaf.StarParticles.activeSelf && leaf.GetComponent<AudioSource>().enabled);
		Assert.Null(leaf.GetComponent<BoxCollider>());
		// Half a second on, the sad mouth is off, the next tool shows and its button pulses. The
		// leaf's button ends at x -6.77 and the next one's at -3.96, the same pair of x values the
		// later tool tests expect.
		Player.Run(0.5f);
		Assert.False(leaf.SadMouth.activeSelf);
		Assert.True(leaf.Nexttool.activeSelf && Child(leaf.Buttons, 1).GetComponent<ScaleTo>().enabled);
		Assert.Equal(-6.77f, X(Child(leaf.Buttons, 0)));
		Assert.Equal(-3.96f, X(Child(leaf.Buttons, 1)));
	}

	[Fact]
	public void ThermometerOntoThePointerCountsToAHundred()
	{
		var thermometer = Tool<DragThermometer>(-4.11f, 0.15f);
		Off(thermometer.StethoScop, thermometer.StarParticle);
		Place(thermometer.Pointer, 1, 1);
		Drag(thermometer, thermometer.Pointer);
		// The reading climbs about 20 a second: 2.5 seconds give a value between 40 and 60. By 5.6
		// seconds it reads 100, the stethoscope and stars are on, and the thermometer has hidden
		// itself.
		Player.Run(2.5f);
		Assert.InRange(int.Parse(Child(thermometer.gameObject, 0).GetComponent<tk2dTextMesh>().text), 40, 60);
		Player.Run(3.1f);
		Assert.Equal("100", Child(thermometer.gameObject, 0).GetComponent<tk2dTextMesh>().text);
		Assert.True(thermometer.StarParticle.activeSelf && thermometer.StethoScop.activeSelf);
		Assert.True(thermometer.nextButton.GetComponent<ScaleTo>().enabled);
		Assert.False(thermometer.gameObject.activeSelf);
	}

	[Fact]
	public void StethoscopeOntoThePointListensToTheHeartThenBringsTheBpMachine()
	{
		var stetho = Tool<StethoScript>(-4.14f, -2.95f);
		Off(stetho.BPMachine);
		Drag(stetho, stetho.StethoPoint);
		// One second after the drag, the machine is at x 3.79 with its first child's sound on.
		// Five seconds later that sound is off and the BP machine shows. One more second moves the
		// machine out to x 8.
		Player.Run(1);
		Assert.Equal(3.79f, X(stetho.StethoMachine));
		Assert.True(Child(stetho.StethoMachine, 0).GetComponent<AudioSource>().enabled);
		Player.Run(5);
		Assert.False(Child(stetho.StethoMachine, 0).GetComponent<AudioSource>().enabled);
		Assert.True(stetho.BPMachine.activeSelf && stetho.StarParticle.activeSelf);
		Player.Run(1);
		Assert.Equal(8f, X(stetho.StethoMachine));
		Assert.Equal(-6.77f, X(Child(stetho.Buttons, 1)));
		Assert.Equal(-3.96f, X(Child(stetho.Buttons, 3)));
		Assert.False(stetho.gameObject.activeSelf);
	}

	/// <summary>
	/// Shared start of both BP tests: drags the tool onto its pointer and expects, half a second
	/// later, the machine at y -2.37 and the gauge object shown.
	/// </summary>
	static DragBpMachine BpMachineOnTheArm()
	{
		var bp = Tool<DragBpMachine>(-3.92f, -0.03f);
		Off(bp.BpMachine, bp.Cotton, bp.StarParticle);
		Drag(bp, bp.Pointer);
		Player.Run(0.5f);
		Assert.Equal(-2.37f, Y(bp.Machine));
		Assert.True(bp.BpMachine.activeSelf);
		return bp;
	}

	[Fact]
	public void BpMachineAfterEightPumpsDropsAndShowsTheCotton()
	{
		var bp = BpMachineOnTheArm();
		Transform needle = bp.BpMachine.transform.GetChild(0);
		for (int pump = 1; pump <= 8; pump++)
		{
			bp.ShowBpAnim();
			Player.Run(0.5f);
			// Each pump turns the gauge's first child 45 degrees the negative way. Pump 1 expects
			// 315, pump 2 expects 270, and pump 8 expects (360 - 360) % 360 = 0. The % 360 on the
			// angle read back turns a 360 into 0, so the last pump still matches.
			Assert.Equal((360 - 45 * pump) % 360, needle.localRotation.eulerAngles.z % 360, 2);
		}
		// Half a second after the eighth pump, the cotton and stars show, the tool and gauge are
		// hidden, and the machine drops to y -10.
		Player.Run(0.5f);
		Assert.True(bp.Cotton.activeSelf && bp.StarParticle.activeSelf);
		Assert.False(bp.gameObject.activeSelf || bp.BpMachine.activeSelf);
		Assert.Equal(-10f, Y(bp.Machine));
	}

	[Fact]
	public void BpMachineDisplayCountsUpByFifteen()
	{
		var bp = BpMachineOnTheArm();
		bp.ShowAnim();
		Player.Run(1);
		Assert.Equal("14", Child(bp.Machine, 0).GetComponent<tk2dTextMesh>().text);
		Assert.True(bp.Machine.GetComponent<AudioSource>().enabled);
	}

	static DragSpray Spray(bool stitching)
	{
		var spray = Tool<DragSpray>(-4.09f, -0.03f);
		spray.isStitching = stitching;
		Off(spray.Injection, spray.NextTool, spray.StarParticle);
		Place(spray.SprayAfterPick, -4.09f, -0.03f, spray.gameObject);
		Place(spray.SprayEffect, 1, 1);
		// The effect starts fully transparent. The plain spray test can then see its alpha raised
		// to 1, and the stitching test can see it fade back to 0.
		spray.SprayEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		// A disabled fadingoutobj is added for the stitching path to switch on. The stitching test
		// expects it disabled again once the alpha reaches 0.
		spray.SprayEffect.AddComponent<fadingoutobj>().enabled = false;
		// The bar's child starts at a y scale of 0. With 1.7 given to Drag, the bar is expected
		// full (0.99 to 1.02) and hidden right after.
		Child(spray.pbar, 0).transform.localScale = new Vector3(1, 0, 1);
		Drag(spray, spray.SprayEffect, 1.7f);
		Assert.True(spray.Injection.activeSelf && spray.StarParticle.activeSelf);
		Assert.False(spray.pbar.activeSelf);
		Assert.InRange(Child(spray.pbar, 0).transform.localScale.y, 0.99f, 1.02f);
		return spray;
	}

	[Fact]
	public void SprayHeldOverTheSpotFillsTheBarThenBringsTheInjection()
	{
		var spray = Spray(false);
		// Without stitching, one more second slides the buttons, shows the next tool, and hides
		// the spray and the sad mouth.
		Player.Run(1);
		Assert.Equal(-6.77f, X(Child(spray.Buttons, 1)));
		Assert.Equal(-3.96f, X(Child(spray.Buttons, 2)));
		Assert.True(spray.NextTool.activeSelf);
		Assert.False(spray.gameObject.activeSelf || spray.SadMouth.activeSelf);
		Assert.True(spray.SprayEffect.GetComponent<tk2dSprite>().color.a >= 1);
	}

	[Fact]
	public void SprayWhileStitchingFadesItsEffectOut()
	{
		var spray = Spray(true);
		// With stitching, the spray is already inactive right after the drag. Its effect's alpha
		// is between 0.4 and 0.7 one second later and at 0 after 2.5 seconds.
		Assert.False(spray.gameObject.activeSelf);
		Player.Run(1);
		Assert.InRange(spray.SprayEffect.GetComponent<tk2dSprite>().color.a, 0.4f, 0.7f);
		Player.Run(1.5f);
		Assert.True(spray.SprayEffect.GetComponent<tk2dSprite>().color.a <= 0);
		Assert.False(spray.SprayEffect.GetComponent<fadingoutobj>().enabled);
	}

	[Fact]
	public void TissueWipesTheBloodAwayThenBringsTheNextTool()
	{
		var tissue = Tool<DragTissue>(-4.16f, -1.93f);
		Off(tissue.NextTool, tissue.StarParticle);
		// As with the spray, the bar starts at 0 and Drag gets 1.7. The blood's alpha must be 0 by
		// the end of the drag, one second before the buttons slide and the tool and bar hide.
		Place(tissue.Blood, 1, 1);
		Child(tissue.pbar, 0).transform.localScale = new Vector3(1, 0, 1);
		Drag(tissue, tissue.Blood, 1.7f);
		Assert.True(tissue.Blood.GetComponent<tk2dSprite>().color.a <= 0);
		Assert.InRange(Child(tissue.pbar, 0).transform.localScale.y, 0.99f, 1.02f);
		Assert.True(tissue.NextTool.activeSelf && tissue.StarParticle.activeSelf);
		Player.Run(1);
		Assert.Equal(-6.77f, X(Child(tissue.Buttons, 3)));
		Assert.Equal(-3.96f, X(Child(tissue.Buttons, 4)));
		Assert.False(tissue.gameObject.activeSelf || tissue.pbar.activeSelf);
	}

	[Fact]
	public void InjectionGoesInEmptiesAndFadesTheSpot()
	{
		var injection = Tool<DragInjection>(-4.08f, 0.14f);
		Off(injection.BaloonParticles, injection.StarParticle);
		Place(injection.InjectionCollider, -4.08f, 0.14f, injection.gameObject);
		Place(injection.DetEffect, 1, 1);
		Drag(injection, injection.DetEffect);
		Assert.True(injection.SadMouth.activeSelf);
		// One second after the drag, the injection stands at exactly (2, 1.8, 0). After 1.7 more
		// seconds, the spot's alpha is below 0.35, and the tool, sad mouth and spot are all
		// hidden.
		Player.Run(1);
		Assert.Equal(new Vector3(2, 1.8f, 0), injection.transform.position);
		Player.Run(1.7f);
		Assert.True(injection.DetEffect.GetComponent<tk2dSprite>().color.a < 0.35f);
		Assert.True(injection.BaloonParticles.activeSelf && injection.StarParticle.activeSelf);
		Assert.False(injection.gameObject.activeSelf || injection.SadMouth.activeSelf || injection.DetEffect.activeSelf);
		// Half a second later, the next button sits at x 4.24 and the filler's y scale is 0.
		Player.Run(0.5f);
		Assert.Equal(4.24f, X(injection.nextButton));
		Assert.Equal(0, injection.Filler.transform.localScale.y);
	}

	[Fact]
	public void OxygenMaskOnTheFaceBringsTheOxygenMachine()
	{
		var mask = Tool<DragMask>(-4.01f, -2.98f);
		Off(mask.Steam, mask.StarParticle);
		Place(mask.MaskCollider, -4.01f, -2.98f, mask.gameObject);
		// The eye animator is enabled before the drag, so that the mask switching it off can be
		// seen. One second later, the oxygen machine is expected at x -1.76, the point where the
		// next test starts OxiScript.
		mask.EyeBlinking.GetComponent<Animator>().enabled = true;
		Drag(mask, mask.Pointer);
		Assert.False(mask.EyeBlinking.GetComponent<Animator>().enabled);
		Assert.True(mask.Steam.activeSelf && mask.StarParticle.activeSelf);
		Player.Run(1);
		Assert.Equal(-1.76f, X(mask.OxyMachine));
	}

	[Fact]
	public void OxygenMachineTouchedShowsTheScreenThenCleansUp()
	{
		var oxygen = Tool<OxiScript>(-1.76f, 0);
		Off(oxygen.Baloons, oxygen.PopUp, Child(oxygen.OxiScreen, 0), Child(oxygen.OxiScreen, 2));
		Player.Press(Screen(-1.76f, 0));
		Player.Release();
		// Touching the machine shows screen children 0 and 2 at once. Three seconds later,
		// blinking, balloons and pop-up are back, while steam and screen child 0 are off.
		Assert.True(Child(oxygen.OxiScreen, 0).activeSelf && Child(oxygen.OxiScreen, 2).activeSelf);
		Player.Run(3);
		Assert.True(oxygen.EyeBlinking.GetComponent<Animator>().enabled && oxygen.Baloons.activeSelf && oxygen.PopUp.activeSelf);
		Assert.False(oxygen.Steam.activeSelf || Child(oxygen.OxiScreen, 0).activeSelf);
		Player.Run(1);
		// One more second destroys the mask and the screen, which Object's overloaded == reports
		// as null.
		Assert.True(oxygen.OxiMask == null && oxygen.OxiScreen == null);
	}

	[Fact]
	public void PillToolTreatsEachPimpleThenHandsOverToTheNextTool()
	{
		var ant = Tool<AntDragScript>(-1.65f, -4.33f);
		// DoctorScaleTo is added to the pill tool, and a disabled one to the next tool, whose
		// collider is also off. The last assertion expects both to be switched on once the pill
		// tool is done.
		ant.gameObject.AddComponent<DoctorScaleTo>();
		ant.NextTTool.AddComponent<DoctorScaleTo>().enabled = false;
		ant.NextTTool.GetComponent<BoxCollider>().enabled = false;
		ant.PillPosition = Make("PillPosition").transform;
		Place(ant.pimpleCollider, -1.65f, -4.33f, ant.gameObject);
		ant.pimples = Make("pimples", 2);
		Place(Child(ant.pimples, 0), 1, 1, ant.pimples);
		Place(Child(ant.pimples, 1), 2, -1, ant.pimples);
		Off(ant.StarPart, ant.NextTToolPointer);
		// Each pimple takes one drag and three seconds. The pill shows and the character plays
		// DoctorPillAni, then the pimple and the pill are hidden.
		for (int i = 0; i < 2; i++)
		{
			Drag(ant, Child(ant.pimples, i));
			Assert.True(ant.Pill.activeSelf);
			Assert.Equal("DoctorPillAni", ant.Character.GetComponent<Animator>().state);
			Player.Run(3);
			Assert.False(Child(ant.pimples, i).activeSelf || ant.Pill.activeSelf);
		}
		// ant == null uses Object's overloaded ==, which is true once the pill tool is destroyed.
		// Its fields stay readable because the C# object itself still exists.
		Assert.True(ant == null && ant.StarPart.activeSelf && ant.NextTToolPointer.activeSelf);
		Assert.True(ant.NextTTool.GetComponent<BoxCollider>().enabled && ant.NextTTool.GetComponent<DoctorScaleTo>().enabled);
	}

	/// <summary>
	/// Each row gives a tool script and a world point to DroppedElsewhere. For CheckUpLeaf and
	/// AntDragScript, the point differs from the start those tools get in their own tests above.
	/// </summary>
	[Theory]
	[InlineData(typeof(CheckUpLeaf), -3.988f, -0.06f)]
	[InlineData(typeof(DragThermometer), -4.11f, 0.15f)]
	[InlineData(typeof(StethoScript), -4.14f, -2.95f)]
	[InlineData(typeof(DragBpMachine), -3.92f, -0.03f)]
	[InlineData(typeof(DragSpray), -4.09f, -0.03f)]
	[InlineData(typeof(DragTissue), -4.16f, -1.93f)]
	[InlineData(typeof(DragInjection), -4.08f, 0.14f)]
	[InlineData(typeof(DragMask), -4.01f, -2.98f)]
	[InlineData(typeof(AntDragScript), 2.65f, 1.15f)]
	public void ToolDroppedElsewhereGoesBack(System.Type type, float x, float y) => DroppedElsewhere(type, x, y);
}
