/*
 * Records where the player finishes a race and keeps the best result for each level. While the
 * race is running, Update starts PrepRecording, which arms the trigger after DelayBySeconds. After
 * that, the first object tagged Body or Racer to enter fixes FinalPosition (1 or 2) and sets the
 * label. When the race is over, Update writes that result to PlayerPrefs under "Position" plus the
 * level name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CheckPosition : MonoBehaviour {
	
	public int PrepareToRecord;
	public float DelayBySeconds;
	public int PositionRecorded=0;
	public int FinalPosition;
	
	public Text Position;
	
	public GameObject RaceManager;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Globals.RaceStarted==1)
		{
			StartCoroutine(PrepRecording());
		}
		
		if(Globals.RaceStarted==2)
		{
			
			// A missing key reads as 0, so it is first seeded with 2. A stored 1 is never written
			// back to 2, because both later writes need the stored value to be 2 or more.
			if(PlayerPrefs.GetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName)==0)
			{
				PlayerPrefs.SetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName,2);
			}
		
			if(FinalPosition==1 && PlayerPrefs.GetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName)>=2)
			{
				PlayerPrefs.SetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName,1);
			}
			
			if(FinalPosition==2 && PlayerPrefs.GetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName)>=2)
			{
				PlayerPrefs.SetInt("Position" + RaceManager.GetComponent<RaceManager>().LevelName,2);
			}
		}
		
	}
	
	IEnumerator PrepRecording()
	{
	yield return new WaitForSeconds(DelayBySeconds);
	PrepareToRecord=1;
	}
	
	void OnTriggerEnter(Collider car)
	{
		// PositionRecorded latches the first entry, so a later arrival cannot overwrite the
		// recorded place.
		if(car.tag=="Body" && Globals.RaceStarted==1 && PositionRecorded==0 && PrepareToRecord==1)
		{
			PositionRecorded=1;
			FinalPosition=1;
			Position.text="1st";
		}
		
		if(car.tag=="Racer" && Globals.RaceStarted==1 && PositionRecorded==0 && PrepareToRecord==1)
		{
			PositionRecorded=1;
			FinalPosition=2;
			Position.text="2nd";
		}
	}
}
