/*
 * xUnit tests that run the scripts through Engine's frames and check their effects on Globals,
 * PlayerPrefs, scene objects, Application and the Android call log. Parallel runs are switched off
 * because Engine, Time, PlayerPrefs, Input and Globals are static and shared by every test. Prefs
 * and touches are wiped before each test, and each scene builder or Race.Load clears the scene,
 * while Time.time keeps running, so tests measure only time elapsed since their own start.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scripts in src/ through the stand-in's frame loop, each test from a clean scene,
/// clean prefs and fresh race state.
/// </summary>
public class GameTests {

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// 3.5 s of racing passes the finish line's 3 s DelayBySeconds before the chosen car crosses
	/// first.
	/// </summary>
	static Race RaceWonBy(string levelName, Func<Race, Collider> firstAcross)
	{
		Race race = Race.Load(levelName);
		Globals.RaceStarted = 1;
		Engine.Run(3.5f);
		race.Cross(firstAcross(race));
		return race;
	}

	/// <summary>
	/// y 10 is inside the share texture's 0 to 50 height, so x alone decides whether the touch hits
	/// it; one frame lets the scripts see the touch.
	/// </summary>
	static void Touch(TouchPhase phase, float x)
	{
		Input.touches = new[] { new Touch(new Vector2(x, 10), phase) };
		Engine.Frame();
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsAndLoadsTheChosenOne()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		ParkingMenu menu = Scenes.LevelSelect();
		Engine.Frame();
		// Five unlocked levels: Level5 is expected open, Level6 and Level12 still closed.
		Assert.True(menu.Level5.interactable);
		Assert.False(menu.Level6.interactable);
		Assert.False(menu.Level12.interactable);
		menu.PlayLevel7();
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void LoadingWheelTurnsClockwiseAtSpeed()
	{
		RotateLoadingWheel wheel = Scenes.Loading();
		Engine.Run(2);
		// At speed 90 for 2 s the expected angle is -180, since Transform.Rotate adds without
		// wrapping; precision 2 absorbs float drift in Run's frame count.
		Assert.Equal(-2 * wheel.speed, wheel.transform.eulerAngles.z, 2);
	}

	[Fact]
	public void MarkersLeftInOrderAdvance()
	{
		// Leaving 1 then 2 in order is expected to make 3 the next marker, with two hits and no
		// wrong way.
		Race race = Race.Load("Race1");
		race.Leave(1, race.Player);
		race.Leave(2, race.Player);
		Assert.Equal(3, Globals.NextMarker);
		Assert.Equal(2, Globals.MarkersHit);
		Assert.Equal(0, Globals.WrongWay);
	}

	[Fact]
	public void MarkerOutOfTurnRaisesWrongWayUntilLeftAgain_AndOnlyThePlayerCounts()
	{
		Race race = Race.Load("Race1");
		// The rival leaving marker 1 is expected to leave NextMarker at 1, since only the player
		// counts.
		race.Leave(1, race.Rival);
		Assert.Equal(1, Globals.NextMarker);
		// Leaving 2 while 1 is expected raises WrongWay; leaving 2 again clears it and sets
		// WrongWayCorrected; leaving 1 then advances to 2 and clears WrongWayCorrected.
		race.Leave(2, race.Player);
		Assert.Equal(1, Globals.WrongWay);
		Assert.Equal(1, Globals.NextMarker);
		race.Leave(2, race.Player);
		Assert.Equal(0, Globals.WrongWay);
		Assert.Equal(1, Globals.WrongWayCorrected);
		race.Leave(1, race.Player);
		Assert.Equal(2, Globals.NextMarker);
		Assert.Equal(0, Globals.WrongWayCorrected);
	}

	[Fact]
	public void PlayerFirstAcrossTheFinishIsFirst()
	{
		Race race = RaceWonBy("Race1", r => r.Player);
		Assert.Equal("1st", race.Finish.Position.text);
		race.End(1, 5);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("PositionRace1"));
	}

	[Fact]
	public void OnlyTheFirstCrossingAfterTheDelayCounts()
	{
		// A crossing at 2 s, inside the 3 s delay, is expected to set no position; after 1.5 s
		// more the rival crosses first, so the player's later crossing reads 2nd.
		Race race = Race.Load("Race1");
		Globals.RaceStarted = 1;
		Engine.Run(2);
		race.Cross(race.Player);
		Assert.Equal("", race.Finish.Position.text);
		Engine.Run(1.5f);
		race.Cross(race.Rival);
		race.Cross(race.Player);
		Assert.Equal("2nd", race.Finish.Position.text);
	}

	[Fact]
	public void SavedPositionIsNeverLoweredAndAnUnfinishedLevelIsSecond()
	{
		// A saved 1st on Race2 must survive a rival win, and Race3, ended without any crossing, is
		// expected to save 2.
		PlayerPrefs.SetInt("PositionRace2", 1);
		Race race = RaceWonBy("Race2", r => r.Rival);
		race.End(1, 5);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("PositionRace2"));
		Race.Load("Race3").End(1, 5);
		Engine.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("PositionRace3"));
	}

	[Fact]
	public void ResultsShowTheMedalAndCountThePrizeIntoCash()
	{
		// From 200 cash, gold at 0:55 is expected to save 1200 at once while TotalCash text counts
		// up: $236 after 15 s, $1200 after 300 s more.
		PlayerPrefs.SetInt("Cash", 200);
		Race race = RaceWonBy("Race1", r => r.Player);
		race.End(0, 55);
		Engine.Run(15);
		Assert.True(race.Results.ResultsPanel.activeSelf);
		Assert.False(race.Results.PauseButton.activeSelf);
		Assert.Equal("Gold", PlayerPrefs.GetString("MedalRace1"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelCompletedRace1"));
		Assert.Equal(1200, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("= $236", race.Results.TotalCash.text);
		Engine.Run(300);
		Assert.Equal("= $1200", race.Results.TotalCash.text);
	}

	[Theory]
	[InlineData(0, 59, "Gold", 1000)]
	[InlineData(1, 2, "Silver", 500)]
	[InlineData(1, 10, "Bronze", 200)]
	public void MedalBandsDeductFromThePrize(int minutes, int seconds, string medal, int cash)
	{
		Race race = RaceWonBy("Race1", r => r.Player);
		race.End(minutes, seconds);
		Engine.Run(2);
		Assert.Equal(medal, PlayerPrefs.GetString("MedalRace1"));
		Assert.Equal(medal, race.Results.MedalAwarded.GetComponent<Image>().sprite.name);
		Assert.Equal(cash, PlayerPrefs.GetInt("Cash"));
	}

	[Theory]
	[InlineData("Race7", 0, 700)]
	[InlineData("Race8", 0, 1000)]
	[InlineData("Race1", 1, 0)]
	public void SecondPlaceCostsOnceOnTheFirstSevenRaces(string levelName, int minutes, int cash)
	{
		Race race = RaceWonBy(levelName, r => r.Rival);
		race.End(minutes, 55);
		Engine.Run(2);
		Assert.Equal(cash, PlayerPrefs.GetInt("Cash"));
	}

	[Fact]
	public void ClearPrefsWipesThemAtStart()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		// ClearPrefs is set before the first frame, so the results script sees it at its Start.
		Race.Load("Race1").Results.ClearPrefs = true;
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void TouchOnTheShareTextureSendsTheText()
	{
		GameObject buttons = Scenes.MainMenu();
		// Calls build up on the shared currentActivity across tests, so counts are taken relative
		// to its size at the start.
		int calls = AndroidJavaObject.currentActivity.calls.Count;
		Touch(TouchPhase.Began, 10);
		Assert.False(buttons.GetComponent<GUITexture>().enabled);
		Touch(TouchPhase.Ended, 10);
		Assert.Equal(calls + 1, AndroidJavaObject.currentActivity.calls.Count);
		Assert.Contains("android.intent.action.SEND", AndroidJavaObject.currentActivity.calls[calls]);
		Assert.Contains("android.intent.extra.TEXT, 'Parking Doctor' is Awesome", AndroidJavaObject.currentActivity.calls[calls]);
	}

	[Fact]
	public void TouchOutsideTheShareTextureDoesNothing_ShareButtonShares()
	{
		GameObject buttons = Scenes.MainMenu();
		int calls = AndroidJavaObject.currentActivity.calls.Count;
		// x 500 lies beyond the inset's 100-pixel width, so neither touch should hide the texture
		// or send anything.
		Touch(TouchPhase.Began, 500);
		Touch(TouchPhase.Ended, 500);
		Assert.True(buttons.GetComponent<GUITexture>().enabled);
		Assert.Equal(calls, AndroidJavaObject.currentActivity.calls.Count);
		buttons.GetComponent<ShareAndRate>().ShareButton();
		Engine.Frame();
		Assert.StartsWith("startActivity(android.content.Intent", AndroidJavaObject.currentActivity.calls[calls]);
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Scenes.MainMenu().GetComponent<RateMe>().RateButton();
		Assert.Equal("market://details?id=com.dralanex.parkingdoctor", Application.openedURL);
	}

	[Fact]
	public void TweetOpensTheTweetWithTheTextEscaped()
	{
		Scenes.MainMenu().GetComponent<TweetMe>().Sharetweet();
		// EscapeURL turns spaces into + and quotes and commas into percent escapes, so no raw
		// space may remain.
		Assert.StartsWith("http://twitter.com/intent/tweet?text=I%27m+Playing+%27Drive+Hard%27+from+the+AppStore%2C", Application.openedURL);
		Assert.DoesNotContain(" ", Application.openedURL);
	}

	[Fact]
	public void ChosenCarSpawnsAtTheSpawnPoint()
	{
		// CarSelected 2 is expected to clone Car2 at SpawnCarHere's pose rather than the car's
		// own.
		PlayerPrefs.SetInt("CarSelected", 2);
		Race race = Race.Load("Race1");
		Engine.Frame();
		Assert.Equal("Car2(Clone)", Scenes.Spawned().name);
		Assert.Equal(race.Spawner.SpawnCarHere.transform.position, Scenes.Spawned().transform.position);
		Assert.Equal(race.Spawner.SpawnCarHere.transform.rotation, Scenes.Spawned().transform.rotation);
	}

	[Fact]
	public void ConeRaceSpawnsCarOneByDefaultAtItsOwnPose()
	{
		// With prefs cleared, CarSelected reads as 0, yet ConeRace is expected to spawn Car1 at
		// Car1's own position and rotation.
		Race race = Race.Load("ConeRace");
		Engine.Frame();
		Assert.Equal("Car1(Clone)", Scenes.Spawned().name);
		Assert.Equal(race.Spawner.TheCars[1].transform.position, Scenes.Spawned().transform.position);
		Assert.Equal(race.Spawner.TheCars[1].transform.rotation, Scenes.Spawned().transform.rotation);
	}

	[Fact]
	public void TestDriveSpawnsTheSavedCarAtItsOwnPose()
	{
		// The TestDrive pref picks the car, and the clone is expected to keep that car's own pose.
		PlayerPrefs.SetInt("TestDrive", 2);
		TestDrivePick pick = Scenes.TestDrive();
		Engine.Frame();
		Assert.Equal("Car2(Clone)", Scenes.Spawned().name);
		Assert.Equal(pick.TheCars[2].transform.position, Scenes.Spawned().transform.position);
		Assert.Equal(pick.TheCars[2].transform.rotation, Scenes.Spawned().transform.rotation);
	}
}
