/*
 * Spawns the saved car choice from TheCars. An unset or zero choice becomes 1, so index 0 is never
 * picked.
 */
using UnityEngine;

public class SpawnChosenCar : MonoBehaviour {
	public GameObject[] TheCars;
	public GameObject SpawnCarHere;
	// Use this for initialization
	void Start () 
	{
	
		if(PlayerPrefs.GetInt("CarSelected")==0)
		{
			PlayerPrefs.SetInt("CarSelected",1);
		}
		
		// In ConeRace the car keeps its prefab's own position and rotation instead of using
		// SpawnCarHere.
		if(Application.loadedLevelName=="ConeRace")
		{
			Instantiate(TheCars[PlayerPrefs.GetInt("CarSelected")],TheCars[PlayerPrefs.GetInt("CarSelected")].transform.position,TheCars[PlayerPrefs.GetInt("CarSelected")].transform.rotation);
		}
		else
			
		{
			Instantiate(TheCars[PlayerPrefs.GetInt("CarSelected")],SpawnCarHere.transform.position,SpawnCarHere.transform.rotation);
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
