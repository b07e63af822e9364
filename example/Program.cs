/*
 * Drives the scripts through one session and prints what each step leaves behind: level-select
 * buttons, the loading wheel's angle, the marker counters, finish position, results, saved prefs,
 * spawned cars and the main menu's buttons. Each scene is built by Scenes or Race.Load, which
 * empty the previous scene's objects and coroutines, and is then advanced with Engine.Frame or
 * Engine.Run. PlayerPrefs, Globals and Time.time persist across scenes, so the order of steps
 * matters.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

/// <summary>
/// Plays Unity's part: loads each scene, runs its frames and plays the player's actions.
/// </summary>
public static class Program {

	public static void Main()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 4);
		ParkingMenu menu = Scenes.LevelSelect();
		Engine.Frame();
		// Scenes.LevelSelect creates every button not interactable, so any name listed here was
		// switched on during that first frame.
		Console.WriteLine("Level select, 4 unlocked: " + string.Join(" ", Engine.Objects.Select(o => o.GetComponent<Button>()).Where(b => b != null && b.interactable).Select(b => b.gameObject.name)));
		menu.PlayLevel3();
		Console.WriteLine("PlayLevel3 loads level " + Application.loadedLevel);

		RotateLoadingWheel wheel = Scenes.Loading();
		// With 0.1 s frames this is about 20 frames at the wheel's speed of 90.
		Engine.Run(2);
		Console.WriteLine("Loading wheel after 2 s: " + wheel.transform.eulerAngles.z + " degrees");

		Race race = Race.Load("Race1");
		Engine.Frame();
		Console.WriteLine("Race1 spawns " + Scenes.Spawned().name + " at " + Scenes.Spawned().transform.position);
		// Leaves markers 1, 2 and 3 in order, then marker 2 twice, printing the shared counters
		// after each, so the effect of an out-of-turn marker and of leaving it again shows.
		foreach (int marker in new[] { 1, 2, 3, 2, 2 })
		{
			race.Leave(marker, race.Player);
			Console.WriteLine("Leaves marker " + marker + ": NextMarker " + Globals.NextMarker + ", MarkersHit " + Globals.MarkersHit + ", WrongWay " + Globals.WrongWay + ", WrongWayCorrected " + Globals.WrongWayCorrected);
		}
		Globals.RaceStarted = 1;
		// The 3.5 s pass the finish line's 3 s DelayBySeconds set in Race, so the crossings below
		// fall after it.
		Engine.Run(3.5f);
		race.Cross(race.Player);
		race.Cross(race.Rival);
		Console.WriteLine("Finish line: " + race.Finish.Position.text);
		// A 1:05.250 fastest lap, then 160 s of frames for the results scripts to run their
		// course.
		race.End(1, 5);
		Engine.Run(160);
		ResultsManager results = race.Results;
		Console.WriteLine("Results panel shown: " + results.ResultsPanel.activeSelf + ", pause button shown: " + results.PauseButton.activeSelf);
		Console.WriteLine("Medal " + results.MedalAwarded.GetComponent<Image>().sprite.name + ", fastest lap " + results.FastestLapTimeText.text + ", best lap " + results.BestLapTimeText.text + ", prize " + results.PrizeFundText.text + ", total " + results.TotalCash.text);
		Console.WriteLine("Saved: Position " + PlayerPrefs.GetInt("PositionRace1") + ", Medal " + PlayerPrefs.GetString("MedalRace1") + ", LevelCompleted " + PlayerPrefs.GetInt("LevelCompletedRace1") + ", Cash " + PlayerPrefs.GetInt("Cash"));

		Race.Load("ConeRace");
		Engine.Frame();
		Console.WriteLine("ConeRace spawns " + Scenes.Spawned().name + " at " + Scenes.Spawned().transform.position);

		Scenes.TestDrive();
		Engine.Frame();
		Console.WriteLine("Test drive spawns " + Scenes.Spawned().name);

		GameObject buttons = Scenes.MainMenu();
		buttons.GetComponent<RateMe>().RateButton();
		buttons.GetComponent<TweetMe>().Sharetweet();
		// (10, 10) lies inside the 100 by 50 pixelInset set by Scenes.MainMenu; Began and Ended
		// each get their own frame.
		Input.touches = new[] { new Touch(new Vector2(10, 10), TouchPhase.Began) };
		Engine.Frame();
		Console.WriteLine("Share texture shown after press: " + buttons.GetComponent<GUITexture>().enabled);
		Console.Write("Touch released on it: ");
		Input.touches = new[] { new Touch(new Vector2(10, 10), TouchPhase.Ended) };
		Engine.Frame();
		// Cleared so the frames that follow see no touch.
		Input.touches = new Touch[0];
		Console.Write("ShareButton: ");
		buttons.GetComponent<ShareAndRate>().ShareButton();
		Engine.Frame();
	}
}
