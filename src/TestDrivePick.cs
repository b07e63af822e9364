using UnityEngine;

public class TestDrivePick : MonoBehaviour {
	public GameObject[] TheCars;
	// Use this for initialization
	void Start () 
	{
	
		// Missing TestDrive defaults to 1; the value must index TheCars.
		if(PlayerPrefs.GetInt("TestDrive")==0)
		{
			PlayerPrefs.SetInt("TestDrive",1);
		}
			
		// Spawns at the prefab's own stored position and rotation.
		Instantiate(TheCars[PlayerPrefs.GetInt("TestDrive")],TheCars[PlayerPrefs.GetInt("TestDrive")].transform.position,TheCars[PlayerPrefs.GetInt("TestDrive")].transform.rotation);
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
