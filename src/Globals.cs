using UnityEngine;
using System;

/// <summary>
/// Race state shared by the scripts: RaceStarted is 0 before the race, 1 while racing and 2 once
/// finished; NextMarker is the lap marker expected next.
/// </summary>
public class Globals {

	public static int RaceStarted;
	public static int NextMarker=1;
	public static int WrongWay;
	public static int WrongWayCorrected;
	public static int MarkersHit;
	public static TimeSpan FastestLap;
}
