/*
 * Builds each scene's objects by hand and wires their fields before any frame runs, so the
 * scripts' Start and first Update see a complete scene. Each builder first calls Engine.Load,
 * which empties the object list, and every GameObject made afterwards adds itself to it. Race ties
 * a race scene together: its field initialisers create the objects, its constructor wires them,
 * and Leave, Cross and End feed the scripts trigger messages and lap-timer state. Spawned finds
 * the single clone a spawner made.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

/// <summary>
/// Builds each scene's objects as the game's scenes would and wires the public fields as the
/// inspector would. The cars and medal sprites are blank placeholders.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The new GameObject joins the current scene's object list; the caller gets its one component
	/// of type T.
	/// </summary>
	public static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	public static GameObject[] Cars()
	{
		// Car0 to Car2 sit at x equal to their index, all with rotation (0, 1, 0, 0), so a clone's
		// position tells which car's pose it took.
		return Enumerable.Range(0, 3).Select(i => new GameObject("Car" + i) { transform = { position = new Vector3(i, 0, 0), rotation = new Quaternion(0, 1, 0, 0) } }).ToArray();
	}

	public static ParkingMenu LevelSelect()
	{
		Engine.Load("LevelSelect");
		ParkingMenu menu = Add<ParkingMenu>("ParkingMenu");
		// Reflection finds each public Button field of ParkingMenu and gives it its own object
		// named after the field, all starting not interactable.
		foreach (var field in typeof(ParkingMenu).GetFields().Where(f => f.FieldType == typeof(Button)))
		{
			Button button = Add<Button>(field.Name);
			button.interactable = false;
			field.SetValue(menu, button);
		}
		return menu;
	}

	public static RotateLoadingWheel Loading()
	{
		Engine.Load("Loading");
		RotateLoadingWheel wheel = Add<RotateLoadingWheel>("LoadingWheel");
		// Set before the first frame so the wheel's Update sees it.
		wheel.speed = 90;
		return wheel;
	}

	public static GameObject MainMenu()
	{
		Engine.Load("MainMenu");
		GameObject buttons = new GameObject("Buttons");
		buttons.AddComponent<RateMe>();
		buttons.AddComponent<TweetMe>();
		buttons.AddComponent<ShareAndRate>();
		// The inset covers x 0 to 100 and y 0 to 50: a touch at (10, 10) hits it, one at x 500
		// misses.
		buttons.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		return buttons;
	}

	public static TestDrivePick TestDrive()
	{
		Engine.Load("TestDrive");
		TestDrivePick pick = Add<TestDrivePick>("TestDrivePick");
		pick.TheCars = Cars();
		return pick;
	}

	public static GameObject Spawned()
	{
		// Single throws unless exactly one object's name ends in (Clone), the suffix
		// Object.Instantiate adds, so no spawn or a second spawn fails here.
		return Engine.Objects.Single(o => o.name.EndsWith("(Clone)"));
	}
}

/// <summary>
/// A race scene; loading it resets the race state as the race's start does.
/// </summary>
public class Race {

	/// <summary>
	/// These initialisers run only when Load calls the constructor, after Engine.Load has emptied
	/// the scene, so they land in the new scene.
	/// </summary>
	public SpawnChosenCar Spawner = Scenes.Add<SpawnChosenCar>("SpawnChosenCar");
	public LapCheckMarker[] Markers = Enumerable.Range(1, 3).Select(n => Scenes.Add<LapCheckMarker>("LapCheckMarker" + n)).ToArray();
	public CheckPosition Finish = Scenes.Add<CheckPosition>("FinishLine");
	public ResultsManager Results = Scenes.Add<ResultsManager>("ResultsManager");
	/// <summary>
	/// The two cars differ only in tag, Body and Racer, so a script can tell the player from the
	/// rival by tag alone.
	/// </summary>
	public Collider Player = Car("Player", "Body");
	public Collider Rival = Car("Rival", "Racer");

	public static Race Load(string levelName)
	{
		Engine.Load(levelName);
		// Globals are static and survive Engine.Load, so they are reset here so that one race's
		// markers, wrong-way flags or lap time don't carry into the next.
		Globals.RaceStarted = 0;
		Globals.NextMarker = 1;
		Globals.WrongWay = 0;
		Globals.WrongWayCorrected = 0;
		Globals.MarkersHit = 0;
		Globals.FastestLap = TimeSpan.Zero;
		return new Race(levelName);
	}

	Race(string levelName)
	{
		RaceManager manager = Scenes.Add<RaceManager>("RaceManager");
		manager.LevelName = levelName;
		Spawner.TheCars = Scenes.Cars();
		// The spawn point is at (5, 0, 20) with an all-zero rotation, distinct from every car's
		// own pose.
		Spawner.SpawnCarHere = new GameObject("SpawnCarHere") { transform = { position = new Vector3(5, 0, 20) } };
		for (int i = 0; i < Markers.Length; i++)
			Markers[i].MarkerNumber = i + 1;
		Finish.DelayBySeconds = 3;
		Finish.Position = Scenes.Add<Text>("PositionText");
		Finish.RaceManager = manager.gameObject;
		Results.gameObject.AddComponent<AudioSource>();
		Results.RaceManager = manager.gameObject;
		Results.CheckPosition = Finish.gameObject;
		Results.ResultsPanel = new GameObject("ResultsPanel");
		Results.ResultsPanel.SetActive(false);
		Results.PauseButton = new GameObject("PauseButton");
		// Medal limits are gold 1:00, silver 1:05 and bronze 1:10; GoldSeconds is left at 0.
		Results.GoldMinutes = 1;
		Results.SilverMinutes = 1;
		Results.SilverSeconds = 5;
		Results.BronzeMinutes = 1;
		Results.BronzeSeconds = 10;
		Results.GoldMedalImage = new Sprite { name = "Gold" };
		Results.SilverMedalImage = new Sprite { name = "Silver" };
		Results.BronzeMedalImage = new Sprite { name = "Bronze" };
		Results.MedalAwarded = Scenes.Add<Image>("MedalAwarded").gameObject;
		Results.FastestLapTimeText = Scenes.Add<Text>("FastestLapTimeText");
		Results.BestLapTimeText = Scenes.Add<Text>("BestLapTimeText");
		Results.PrizeFundText = Scenes.Add<Text>("PrizeFundText");
		Results.TotalCash = Scenes.Add<Text>("TotalCash");
	}

	static Collider Car(string name, string tag)
	{
		return new GameObject(name) { tag = tag }.AddComponent<Collider>();
	}

	public void Leave(int markerNumber, Collider car)
	{
		// Marker n is Markers[n - 1]; a number outside 1 to 3 throws IndexOutOfRangeException.
		// Every component on the marker receives the collider through OnTriggerExit.
		Markers[markerNumber - 1].gameObject.SendMessage("OnTriggerExit", car);
	}

	public void Cross(Collider car)
	{
		Finish.gameObject.SendMessage("OnTriggerEnter", car);
	}

	/// <summary>Ends the race as the lap timer does.</summary>
	public void End(int minutes, int seconds)
	{
		// TimeSpan(days, hours, minutes, seconds, milliseconds): End(1, 5) gives 1:05.250.
		// RaceStarted 2 marks the race finished.
		Globals.FastestLap = new TimeSpan(0, 0, minutes, seconds, 250);
		Globals.RaceStarted = 2;
	}
}
