/*
 * Builds the main menu scene by hand: a camera with a tk2dCamera, a background sound, and a
 * MainMenu wired to its buttons, character and popups, with the popups left inactive. It then
 * plays four seconds of frames, prints the character's x, the camera zoom and which sound button
 * shows, and calls LevelSelection to print the scene that follows.
 */
using System;
using UnityEngine;

// The player's start: scene 0, the main menu, made as its scene would make it, played for a few seconds,
// then Play clicked as its button would.
static class Program
{
	static GameObject Make(string name, bool active = true)
	{
		var o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	static void Main()
	{
		// Loaded before anything is made, because loading a level removes every root object that
		// is not kept, so objects made earlier would be gone.
		Application.LoadLevel(0);
		GameObject mycam = Make("mycam");
		mycam.transform.position = new Vector3(0, 0, -10);
		mycam.AddComponent<Camera>();
		mycam.AddComponent<tk2dCamera>();
		GameObject bgSound = Make("BgSound");
		bgSound.AddComponent<AudioSource>();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.mycam = mycam;
		menu.BgSound = bgSound;
		menu.MusicButton = Make("MusicButton");
		menu.SoundOffButton = Make("SoundOffButton");
		menu.ExitMenu = Make("ExitMenu", false);
		menu.Character = Make("Character");
		menu.Character.transform.position = new Vector3(6, -1, 0);
		menu.Loading = Make("Loading", false);
		menu.RatePopUp = Make("RatePopUp", false);

		Console.WriteLine($"Scene {Application.loadedLevel}: {Application.loadedLevelName}");
		Player.Run(4);
		Console.WriteLine($"Character at x={menu.Character.transform.position.x}");
		Console.WriteLine($"Camera zoom {mycam.GetComponent<tk2dCamera>().ZoomFactor:0.###}");
		Console.WriteLine(menu.MusicButton.activeSelf ? "Music button shows (sound on)" : "Sound-off button shows (muted)");

		Console.WriteLine("Play clicked");
		menu.LevelSelection();
		Console.WriteLine($"Scene {Application.loadedLevel}: {Application.loadedLevelName}");
	}
}
