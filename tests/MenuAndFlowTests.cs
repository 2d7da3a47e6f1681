/*
 * Walks the game's screens and menu buttons, checking which scene each action loads, what it
 * writes to log and what it leaves in GameManager.Instance. Application.loadedLevelName shows
 * where a button led, and log collects lines such as OpenURL and Application.Quit. Tests whose
 * outcome depends on a GameManager.Instance field set that field first. The sound test expects the
 * mute choice to come back after a scene load and a fresh menu.
 */
using UnityEngine;
using Xunit;

public class MenuAndFlowTests : Play
{
	/// <summary>
	/// Adds a tk2dCamera to the menu's camera object, whose ZoomFactor is read later. Switches off
	/// the exit and rate panels and runs one frame, so callers can check that frame's work, such as
	/// the Scene_1 log line, at once.
	/// </summary>
	static MainMenu Menu()
	{
		var menu = Tool<MainMenu>();
		menu.mycam.AddComponent<tk2dCamera>();
		Off(menu.ExitMenu, menu.RatePopUp);
		Player.Frame();
		return menu;
	}

	static bool Muted(MainMenu menu) => menu.BgSound.GetComponent<AudioSource>().mute;

	[Fact]
	public void MainMenuOpensWithTheCharacterSlidingInAndTheCameraZooming()
	{
		// Both flags start false. The menu is then expected to turn showAd on and, with sound on,
		// show the music button and hide the sound-off button.
		GameManager.Instance.isMute = false;
		GameManager.Instance.showAd = false;
		var menu = Menu();
		Assert.Contains("Scene_1", log.ToString());
		Assert.True(GameManager.Instance.showAd && menu.MusicButton.activeSelf && !Muted(menu));
		Assert.False(menu.SoundOffButton.activeSelf);
		// Two seconds bring the character to x -1.05. Two more leave the zoom near 1.04, and one
		// further frame leaves it unchanged, so the zoom has stopped.
		Player.Run(2);
		Assert.Equal(-1.05f, X(menu.Character));
		Player.Run(2);
		float zoom = menu.mycam.GetComponent<tk2dCamera>().ZoomFactor;
		Assert.InRange(zoom, 1.04f, 1.0402f);
		Player.Frame();
		Assert.Equal(zoom, menu.mycam.GetComponent<tk2dCamera>().ZoomFactor);
	}

	[Fact]
	public void SoundOffIsKeptForTheNextMainMenuAndSoundOnUndoesIt()
	{
		// Sound is turned off on one menu, then scene 0 is loaded and a fresh menu is built. The
		// mute choice is expected to come back through GameManager.Instance, with the background
		// sound muted and the sound-off button shown.
		Menu().Soundoff();
		Application.LoadLevel(0);
		var menu = Menu();
		Assert.True(GameManager.Instance.isMute && Muted(menu) && menu.SoundOffButton.activeSelf);
		Assert.False(menu.MusicButton.activeSelf);
		menu.SoundOn();
		Assert.False(GameManager.Instance.isMute || Muted(menu) || menu.SoundOffButton.activeSelf);
		Assert.True(menu.MusicButton.activeSelf);
	}

	[Fact]
	public void EscapeTogglesTheExitPanelExceptOverTheRatePopUp()
	{
		var menu = Menu();
		// Escape opens and then closes the exit panel, but does nothing while the rate pop-up
		// shows. Each key press gets one frame before the check.
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.True(menu.ExitMenu.activeSelf);
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.False(menu.ExitMenu.activeSelf);
		menu.RatePopUp.SetActive(true);
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.False(menu.ExitMenu.activeSelf);
		menu.ExitMenu.SetActive(true);
		menu.ExitPanel();
		Assert.False(menu.ExitMenu.activeSelf);
		menu.Exit();
		Assert.Contains("Application.Quit", log.ToString());
	}

	[Fact]
	public void LinksOpenTheStoreTheStudioAndFacebook()
	{
		// The expected log lines come from the stub's two URLs. The menu, SplashStory2 and
		// LastScene each have RateUs and MoreFun, so each line must appear exactly three times.
		string store = "OpenURL " + DMAD.Instance.ShowRateUs(), studio = "OpenURL " + DMAD.Instance.ShowMoreFun();
		var menu = Menu();
		var story = Tool<SplashStory2>();
		var last = Tool<LastScene>();
		foreach (System.Action link in new System.Action[] { menu.RateUs, menu.MoreFun, story.RateUs, story.MoreFun, last.RateUs, last.MoreFun })
			link();
		menu.OpenFB();
		// Lines are trimmed before comparing, so a trailing carriage return or space does not
		// break a match.
		string[] opened = log.ToString().Split('\n');
		Assert.Equal(3, System.Array.FindAll(opened, l => l.Trim() == store).Length);
		Assert.Equal(3, System.Array.FindAll(opened, l => l.Trim() == studio).Length);
		Assert.Contains("OpenURL https://www.facebook.com/samplestudio", log.ToString());
	}

	[Fact]
	public void PlayLoadsTheStory()
	{
		Menu().LevelSelection();
		Assert.Equal("SplashStory", Application.loadedLevelName);
	}

	[Fact]
	public void StoryZoomsThenShowsNextAndItsButtonsLoadTheNeighbours()
	{
		Application.LoadLevel("SplashStory");
		var story = Tool<SplashStory>();
		story.mycam.AddComponent<tk2dCamera>();
		Off(story.nextButton, story.Loading);
		// The next button is still off at three seconds and on by 3.5, when the zoom is near 1.04.
		// Next then loads CharactersSelection, and Back loads SplashStory.
		Player.Run(3);
		Assert.False(story.nextButton.activeSelf);
		Player.Run(0.5f);
		Assert.True(story.nextButton.activeSelf);
		Assert.InRange(story.mycam.GetComponent<tk2dCamera>().ZoomFactor, 1.04f, 1.0402f);
		story.NextButton();
		Assert.Equal("CharactersSelection", Application.loadedLevelName);
		story.BackButton();
		Assert.Equal("SplashStory", Application.loadedLevelName);
	}

	[Fact]
	public void StoryThreeZoomsThenLoadsTheNextSceneByItself()
	{
		Application.LoadLevel("SplashStory3");
		Tool<SplashStory3>().mycam.AddComponent<tk2dCamera>();
		// Nothing is pressed: between three and 3.5 seconds, the story loads SplashStory2 by
		// itself.
		Player.Run(3);
		Assert.Equal("SplashStory3", Application.loadedLevelName);
		Player.Run(0.5f);
		Assert.Equal("SplashStory2", Application.loadedLevelName);
	}

	[Fact]
	public void StoryTwoNextLoadsTheMainMenuAndBackTheStoryBefore()
	{
		Application.LoadLevel("SplashStory2");
		var story = Tool<SplashStory2>();
		story.NextButton();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// After Next loads MainMenu, the story script is expected to compare equal to null. A new
		// story is therefore built before testing Back.
		Assert.True(story == null);
		Application.LoadLevel("SplashStory2");
		Tool<SplashStory2>().BackButton();
		Assert.Equal("SplashStory3", Application.loadedLevelName);
	}

	[Fact]
	public void PatientChoiceLoadsTheSceneTheButtonNames()
	{
		var selection = Tool<CharacterSelection>();
		Off(selection.Loading);
		Player.Frame();
		// The button is a bare object named CheckUp. The scene loaded is the one its name gives,
		// and Scene_3 is expected in the log.
		selection.onButtonClick(new GameObject("CheckUp"));
		Assert.Equal("CheckUp", Application.loadedLevelName);
		Assert.Contains("Scene_3", log.ToString());
	}

	[Fact]
	public void RateUsPopUpShowsOnEveryThirdStart()
	{
		// The counter starts at 0. The first two scripts show nothing, the third shows the dialog,
		// matching the stub's frequency of 3, and the counter is back at 0.
		GameManager.Instance.RateUsCounter = 0;
		var first = Tool<RateUsScript>();
		var second = Tool<RateUsScript>();
		Player.Frame();
		Assert.False(first.rateUsDialog.activeSelf || second.rateUsDialog.activeSelf);
		var third = Tool<RateUsScript>();
		Player.Frame();
		Assert.True(third.rateUsDialog.activeSelf);
		Assert.Equal(0, GameManager.Instance.RateUsCounter);
		// rateUs hides the dialog and logs the store URL. ClosePopUp hides it as well.
		third.rateUs();
		Assert.False(third.rateUsDialog.activeSelf);
		Assert.Contains("OpenURL " + DMAD.Instance.ShowRateUs(), log.ToString());
		third.rateUsDialog.SetActive(true);
		third.ClosePopUp();
		Assert.False(third.rateUsDialog.activeSelf);
	}

	[Fact]
	public void LoadingScreenFillsItsBarInThreeSecondsThenHides()
	{
		var loading = Tool<LoadingScreen>();
		GameObject bar = Child(loading.gameObject, 0);
		// The bar's x scale starts at 0 and fills over three seconds. It is 0.5 at 1.5 seconds
		// (0.45 to 0.55 allowed) and exactly 1 at 3.05 seconds, when the loading screen has also
		// hidden itself.
		bar.transform.localScale = new Vector3(0, 1, 1);
		Player.Run(1.5f);
		Assert.InRange(bar.transform.localScale.x, 0.45f, 0.55f);
		Assert.True(loading.gameObject.activeSelf);
		Player.Run(1.55f);
		Assert.Equal(1, bar.transform.localScale.x);
		Assert.False(loading.gameObject.activeSelf);
	}

	[Fact]
	public void MusicSurvivesASceneLoadAndALaterCopyDestroysItself()
	{
		var music = new GameObject("Music").AddComponent<DontDestoryObject>();
		Application.LoadLevel(1);
		var copy = new GameObject("Music").AddComponent<DontDestoryObject>();
		// The first Music survives the load of scene 1, while a second Music made afterwards
		// compares null at once. The survivor is then destroyed so that no kept Music is left
		// over.
		Assert.True(music != null && copy == null);
		Object.Destroy(music.gameObject);
	}

	[Fact]
	public void CheckUpScreenMakesTheMasksUntouchableAndMovesOn()
	{
		Application.LoadLevel("CheckUp");
		var checkUp = Tool<CheckUpScript>();
		Player.Frame();
		// One frame after start, both mask children have no BoxCollider. Next then loads Xray, and
		// Back loads CharactersSelection.
		Assert.Null(Child(checkUp.Masks, 0).GetComponent<BoxCollider>());
		Assert.Null(Child(checkUp.Masks, 1).GetComponent<BoxCollider>());
		checkUp.onNextClick();
		Assert.Equal("Xray", Application.loadedLevelName);
		Application.LoadLevel("CheckUp");
		checkUp.onBackClick();
		Assert.Equal("CharactersSelection", Application.loadedLevelName);
	}

	[Fact]
	public void XrayScreenGoesToOperationOrBackToCheckUp()
	{
		var xray = Tool<XrayScript>();
		Player.Frame();
		// Without loading a scene first, one frame already logs XrayScene.
		Assert.Contains("XrayScene", log.ToString());
		xray.onNextClick();
		Assert.Equal("Operation", Application.loadedLevelName);
		xray.onBackClick();
		Assert.Equal("CheckUp", Application.loadedLevelName);
	}

	[Fact]
	public void OperationScreenGoesToTheNextOrPreviousScene()
	{
		Application.LoadLevel("Operation");
		var operation = Tool<OperationScript>();
		operation.onNextClick();
		Assert.Equal("Stitch", Application.loadedLevelName);
		Application.LoadLevel("Operation");
		operation.onBackClick();
		Assert.Equal("Xray", Application.loadedLevelName);
	}

	[Fact]
	public void StitchSceneClipsComeOffThenTheNeedleComes()
	{
		var stitch = Tool<StitchScene>();
		stitch.Clips = Make("Clips", 4);
		Off(stitch.ToolParticles);
		for (int i = 0; i < 4; i++)
		{
			Child(stitch.Clips, i).GetComponent<tk2dButton>().enabled = false;
			Off(Child(Child(stitch.Clips, i), 0));
		}
		// Clicking clip 0 is expected to pass the touch to clip 3, enabling its button and showing
		// its child, while clip 0's button and child turn off. After all four clicks the particles
		// show. One second later, clip 3 is at x -10 and the needle at x 0.
		stitch.onClipClick(Child(stitch.Clips, 0));
		Assert.True(Child(stitch.Clips, 3).GetComponent<tk2dButton>().enabled && Child(Child(stitch.Clips, 3), 0).activeSelf);
		Assert.False(Child(stitch.Clips, 0).GetComponent<tk2dButton>().enabled || Child(Child(stitch.Clips, 0), 0).activeSelf);
		for (int i = 1; i < 4; i++)
			stitch.onClipClick(Child(stitch.Clips, i));
		Assert.True(stitch.ToolParticles.activeSelf);
		Player.Run(1);
		Assert.Equal(-10f, X(Child(stitch.Clips, 3)));
		Assert.Equal(0f, X(stitch.Needle));
		stitch.onBackClick();
		Assert.Equal("Operation", Application.loadedLevelName);
		stitch.onNextClick();
		Assert.Equal("LastScene", Application.loadedLevelName);
	}

	[Fact]
	public void LastSceneShowsThePatientAndOffersTheNextOne()
	{
		// characterID 2 picks the third child of characters, which one frame shows along with the
		// loading screen. Escape closes the next-patient pop-up, Yes loads CharactersSelection,
		// and Home loads MainMenu.
		GameManager.Instance.characterID = 2;
		var last = Tool<LastScene>();
		Off(Child(last.characters, 2), last.popup, last.Loading);
		Player.Frame();
		Assert.True(Child(last.characters, 2).activeSelf && last.Loading.activeSelf);
		last.NextPatient();
		Assert.True(last.popup.activeSelf);
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.False(last.popup.activeSelf);
		last.onYesClick();
		Assert.Equal("CharactersSelection", Application.loadedLevelName);
		last.Home();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
