using UnityEngine;

/// <summary>
/// Sits on a race scene's manager object; LevelName keys the level's saved prefs.
/// </summary>
public class RaceManager : MonoBehaviour {

	public string LevelName;
}
